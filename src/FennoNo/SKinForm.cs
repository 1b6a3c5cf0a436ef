/*
 * Provides a borderless skinned base form whose windows centre themselves when first created. The
 * handle-creation hook records the window active at that moment. The later create-control hook
 * then uses StartPosition to centre over that window's form or over the screen, switching to
 * manual placement. Static helpers build forms from a Type through reflection, and ShowFormOne
 * reuses an already open form of that exact type instead of creating another.
 */
using MGdu.WinFormUI;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FennoNo
{
    [ComVisible(true)]
    public class SKinForm : GMForm
    {
        /// <summary>
        /// 编辑时为0,新增修改为1
        /// </summary>
        public int IsAdd { get; set; } = 1;

        /// <summary>
        /// 当前选中
        /// </summary>
        public virtual void GetInfo(string id) { }

        /// <summary>
        /// 当前选中的
        /// </summary>
        public string selectId { get; set; } = "-1";

        public long selectDt { get; set; } = 0;

        private System.ComponentModel.IContainer components = null;

        public SKinForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Set in OnHandleCreated, which WinForms runs before OnCreateControl, so InitForm can find
        /// the form that was active when this one got its handle.
        /// </summary>
        IntPtr ActiveHandle = IntPtr.Zero;
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // InitForm runs after the base call; a form already set to Manual placement, as
            // ShowFormOne does before showing, is left where it is.
            InitForm();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            ActiveHandle = ryCommon.RyForm.GetActiveWindow();

            base.OnHandleCreated(e);
        }

        public SKinForm(string[] args)
        {
            this.InitializeComponent();
        }

        public SKinForm(string arg)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Centring applies only to top-level forms; ActiveHandle is matched against open forms and
        /// only a match is centred over.
        /// </summary>
        void InitForm()
        {
            // Forms hosted inside another control keep their position.
            if (this.Parent == null)
            {
                if (this.StartPosition == FormStartPosition.CenterParent)
                {
                    var fms = Application.OpenForms;
                    for (int i = 0; i < fms.Count; i++)
                    {
                        if (fms[i].Handle == this.ActiveHandle)
                        {
                            ShowInCenter(fms[i]);
                            // If no open form matches, the CenterParent form is not moved here.
                            break;
                        }
                    }
                }
                else if (this.StartPosition == FormStartPosition.CenterScreen)
                {
                    ShowInCenter(null);
                }
            }
        }

        public void ShowInCenter(Form parent)
        {
            ShowInCenter(this, parent);
        }

        public static void ShowInCenter(Form CurForm, Form parent)
        {
            // Manual placement keeps WinForms from recomputing the Location set below when the
            // form is shown.
            CurForm.StartPosition = FormStartPosition.Manual;
            var screen = Screen.FromControl(CurForm);
            if (parent == null)
            {
                // Centres within the working area of the screen that holds the form, e.g. a
                // 1920x1040 area at (0,0) and a 594x521 form give (663, 259).
                CurForm.Location = new System.Drawing.Point(screen.WorkingArea.X + (screen.WorkingArea.Width - CurForm.Width) / 2,
                                                            screen.WorkingArea.Y + (screen.WorkingArea.Height - CurForm.Height) / 2);
            }
            else
            {

                // Centres on the parent, then pulls the form back only at the right and bottom
                // screen edges: with a working area from 0 to 1920, a parent at x 1500 and 600
                // wide gives left 1503, and since 1503 + 594 passes 1920 it becomes 1326.
                var left = parent.Left + (parent.Width - CurForm.Width) / 2;
                var top = parent.Top + (parent.Height - CurForm.Height) / 2;
                if (left + CurForm.Width > screen.WorkingArea.X + screen.WorkingArea.Width)
                {
                    left = screen.WorkingArea.X + screen.WorkingArea.Width - CurForm.Width;
                }
                if (top + CurForm.Height > screen.WorkingArea.Y + screen.WorkingArea.Height)
                {
                    top = screen.WorkingArea.Y + screen.WorkingArea.Height - CurForm.Height;
                }
                CurForm.Location = new System.Drawing.Point(left, top);
            }

        }

        public void ActiveSkinForm()
        {
            ryCommon.RyForm.BringToTop(this.Handle);
            ryCommon.RyForm.SetActiveWindow(this.Handle);
        }

        public static void ShowForm(Type type)
        {
            // The type must derive from SKinForm and have a parameterless constructor; the string
            // and string[] overloads below need a constructor matching the argument.
            SKinForm skForm = (SKinForm)Activator.CreateInstance(type);
            skForm.Show();
        }

        public static void ShowForm(Type type, string arg)
        {
            SKinForm skForm = (SKinForm)Activator.CreateInstance(type, arg);
            skForm.Show();
        }

        public static void ShowForm(Type type, string[] arg)
        {
            SKinForm skForm = (SKinForm)Activator.CreateInstance(type, arg);
            skForm.Show();
        }

        public static void ShowDialogForm(Type type, string[] arg)
        {
            SKinForm skForm = (SKinForm)Activator.CreateInstance(type, arg);
            // A modal form is not disposed on close, so it is disposed here after ShowDialog
            // returns.
            skForm.ShowDialog();
            skForm.Dispose();
        }

        public static void ShowFormOne(Form parent, Type type)
        {
            ShowFormOne(parent, type, null);
        }

        public static void ShowFormOne(Form parent, Type type, string[] arg)
        {
            FormCollection openForms = Application.OpenForms;
            for (int i = 0; i < openForms.Count; i++)
            {
                // Only the exact type matches; a subclass of it opens a new form.
                if (openForms[i].GetType() == type)
                {
                    if (openForms[i] is SKinForm)
                    {
                        SKinForm tempForm = (SKinForm)openForms[i];
                        // An open SKinForm is recentred over the parent and brought forward before
                        // showing; any other form is only shown.
                        tempForm.ShowInCenter(parent);
                        tempForm.ActiveSkinForm();
                        tempForm.Show();
                        return;
                    }
                    else
                    {
                        openForms[i].Show();
                        return;
                    }

                }
            }

            Form curForm;
            if (arg == null)
            {
                curForm = (Form)Activator.CreateInstance(type);
            }
            else
            {
                curForm = (Form)Activator.CreateInstance(type, arg);
            }

            // Centres on the parent or, when parent is null, on the screen; reading Handle then
            // creates the window so it can be raised and activated before Show.
            ShowInCenter(curForm, parent);
            ryCommon.RyForm.BringToTop(curForm.Handle);
            ryCommon.RyForm.SetActiveWindow(curForm.Handle);


            curForm.Show();
        }

        private void SKinForm_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                // The theme is only set at run time, not in the designer.
                this.XTheme = new ThemeForm();
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 521);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SKinForm";
            this.Text = "SKinForm";
            this.Load += new System.EventHandler(this.SKinForm_Load);
            this.ResumeLayout(false);
        }
    }
}
