/*
 * A borderless MDI container that shows its child forms as tabs and places the tab bar and MDI
 * client area below the caption, below an optional top panel and to the right of an optional left
 * panel. Only the constructor taking args calls InitMdiSkin; with the parameterless one, the
 * caller must call it before the form loads. InitMdiSkin finds the MdiClient and attaches three
 * handlers. Load applies the theme and centres the form, SizeChanged re-runs the layout, and
 * MdiBarCreated runs the layout and then opens every form in MdiForms as a maximized child on the
 * UI thread.
 */
using MGdu.WinFormUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace FennoNo
{
    public class SkinMdiForm : MGdu.WinFormUI.GMForm
    {
        /// <summary>
        /// 一个至少存在一个子窗口
        /// </summary>
        public bool AleastOneChild { get; set; } = true;

        /// <summary>
        /// Set by InitMdiSkin; while it is null, SetMdiClientLocation does nothing.
        /// </summary>
        private MdiClient _mdiClient;
        /// <summary>
        /// Optional; when set, its height adds to the tab bar's top margin and its left, bottom and
        /// width decide where the MDI client is placed.
        /// </summary>
        [Description("顶部栏")] public Panel TopPanel { get; set; } = null;
        /// <summary>
        /// Optional; its width moves both the tab bar and the MDI client to the right.
        /// </summary>
        [Description("左侧栏")]
        public Panel LeftPanel { get; set; } = null;
        /// <summary>
        /// Opened in list order as children when the tab bar is created; forms added after that are
        /// not opened through this list.
        /// </summary>
        public List<Form> MdiForms { get; set; } = new List<Form>();

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 构造
        /// </summary>
        public SkinMdiForm()
        {
            InitializeComponent();
        }

        public SkinMdiForm(string[] args)
        {
            InitializeComponent();
            //组件初始化
            InitMdiSkin();
        }

        /// <summary>
        /// Each call subscribes the three handlers again, so it belongs once, before Load.
        /// </summary>
        public void InitMdiSkin()
        {
            _mdiClient = FindMdiClient();

            this.SizeChanged += (sender, e) =>
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    // Maximized puts the control box at the border width vertically; otherwise it
                    // is one pixel down.
                    this.ControlBoxOffset = new Point(4, BorderWidth);
                }
                else
                {
                    this.ControlBoxOffset = new Point(4, 1);
                }
                SetFormItemLocation(TopPanel);
            };
            this.Load += (sender, e) =>
            {
                // Replaces the whole theme, then repeats ThemeShadow's tab settings except the
                // close icon, which is turned on here; SetMdiBarLocation later overwrites
                // Mdi_BarMargin.
                this.XTheme = new ThemeShadow();
                this.XTheme.Mdi_TabMinWidth = 70;
                this.XTheme.Mdi_TabNormalWidth = 100;
                this.XTheme.Mdi_TabMaxWidth = 145;

                this.XTheme.Mdi_ShowNewTabBtn = false;
                this.XTheme.Mdi_AlwaysShowListAllBtn = false;
                this.XTheme.Mdi_BarBottomRegionHeight = 0;
                this.XTheme.Mdi_ShowTabCloseIcon = true;
                this.XTheme.Mdi_TabShowBorder = false;
                this.XTheme.Mdi_BarMargin = new Padding(6, 0, 100, 0);

                this.XTheme.Mdi_TabActiveBackColorTop = Color.White;
                this.XTheme.Mdi_ShowTabIcon = false;
                this.XTheme.Mdi_TabActiveBackColorBottom = Color.FromArgb(248, 248, 248);
                this.XTheme.Mdi_TabDeactiveBackColorTop = Color.FromArgb(230, 230, 230);
                this.XTheme.Mdi_TabDeactiveBackColorBottom = Color.FromArgb(230, 230, 230);

                this.MdiNewTabButtonClick += NewFormClick;
                this.MdiTabCloseButtonClick += ChildFormClose;
                // Undocked so SetMdiClientLocation can set its bounds by hand instead of it
                // filling the form.
                if (_mdiClient != null)
                {
                    _mdiClient.Dock = DockStyle.None;
                    _mdiClient.BackColor = Color.White;
                }

                // Centres in the primary working area with integer division; e.g. area 1920x1040
                // at (0,0) and a 1035x719 form gives (442, 160).
                this.Location = new Point(Screen.PrimaryScreen.WorkingArea.X + (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2, Screen.PrimaryScreen.WorkingArea.Y + (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);
            };

            //在init设置TAB会导致标题背景无法填充到TAB右侧(因为加载时命中没有TAB），所以要在Bar创建完成事件中再设置
            //事件执行时机:第一次WindowState Changed after “XTheme”设置
            this.MdiBarCreated += (sender, e) =>
            {
                SetFormItemLocation(TopPanel);
                // Handles pending window messages, such as painting the new bar, before the
                // children are created.
                Application.DoEvents();

                // The worker waits 10 ms and then uses Invoke, which blocks it until the UI thread
                // has created and activated the children.
                Thread t1 = new Thread(() =>
                {
                    Thread.Sleep(10);
                    Invoke(new Action(() =>
                    {
                        // Batches the layout passes of all new children; ResumeLayout(false) does
                        // not force an immediate layout.
                        this.SuspendLayout();
                        for (int i = 0; i < MdiForms.Count; i++)
                        {
                            CreateNewChild(MdiForms[i]);
                        }
                        this.ResumeLayout(false);
                        if (MdiChildren.Length > 0)
                        {
                            ActivateMdiChildForm(MdiChildren[0]);
                        }
                    }));
                });
                t1.Start();
            };
        }

        /// <summary>
        /// 创建新的Form窗体
        /// </summary>
        /// <param name="form">新窗体句柄</param> 
        public  void CreateNewChild(Form form)
        {
            // Maximized children fill the MDI client, so each one shows as a tab.
            form.FormClosed += MdiChildClosed;
            form.VisibleChanged += MdiChildVisibleChange;
            form.MdiParent = this;
            form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;

            form.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            form.WindowState = FormWindowState.Maximized;

            form.Show();
        }

        /// <summary>
        /// The type needs a parameterless constructor, or Activator throws; it must also derive
        /// from Form, or the cast throws InvalidCastException.
        /// </summary>
        private void CreateNewChild(Type form)
        {
            Form newForm = (Form)Activator.CreateInstance(form);
            newForm.FormClosed += MdiChildClosed;
            newForm.VisibleChanged += MdiChildVisibleChange;
            newForm.MdiParent = this;
            newForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;

            newForm.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            newForm.WindowState = FormWindowState.Maximized;

            newForm.Show();
        }

        private int PanelTopHeight => TopPanel == null ? 0 : this.TopPanel.Height;

        private void NewFormClick(object sender, EventArgs e)
        {
        }

        private void ChildFormClose(object sender, EventArgs e)
        {
            // If the sender is not a Form, nothing is closed but the form is still repainted.
            Form tempForm = sender as Form;
            if (tempForm != null)
            {
                if (this.AleastOneChild)
                {
                    //如果窗体列表的数量是一个,那就直接返回了,不能再删除了,删除的话,列表就是个空的了
                    if (GetCurrentMdiChildren().Count == 1)
                        return;
                }
                tempForm.Close();
            }
            Invalidate();
        }

        /// <summary>
        /// 查找MdiClient子控件
        /// </summary>
        private MdiClient FindMdiClient()
        {
            MdiClient cm = null;
            // Only direct child controls are searched, and the first MdiClient found is returned;
            // null means none was found.
            foreach (Control c in Controls)
            {
                if ((cm = c as MdiClient) != null)
                    break;
            }
            return cm;
        }

        private void SetMdiBarLocation()
        {
            Padding p = Padding.Empty;
            int leftWidth = 0;
            if (LeftPanel != null)
            {
                leftWidth = LeftPanel.Width;
            }
            // E.g. border 1, caption 26, no panels gives Padding(1, 27, 1, 0); a 40-pixel top
            // panel makes the top 67.
            p = new Padding(BorderWidth + leftWidth, BorderWidth + XTheme.CaptionHeight + PanelTopHeight, BorderWidth, 0);

            // The margin is assigned and the form repainted only when the padding changed, so
            // repeated resizes with the same padding cause no redraw.
            if (XTheme.Mdi_BarMargin != p)
            {
                XTheme.Mdi_BarMargin = p;
                Invalidate();
            }
        }

        private void SetPanelTopLocation(Panel PnlTop)
        {
        }

        private void SetFormItemLocation(Panel PnlTop)
        {
            if (this.DesignMode) return;
            // Order: the tab bar margin first, then the top panel, then the client area placed
            // under both.
            SetMdiBarLocation();
            SetPanelTopLocation(PnlTop);
            SetMdiClientLocation(PnlTop);
        }


        /// <summary>
        /// 设置MdiClient的坐标和大小
        /// </summary>
        private void SetMdiClientLocation(Panel PnlTop)
        {
            if (_mdiClient == null) return;

            int leftWidth = 0;
            if (LeftPanel != null)
            {
                leftWidth = LeftPanel.Width;
            }

            // Without a top or left panel: e.g. client 1035x719, border 1, caption 26, tab height 30
            // gives location (1, 56) and size 1033x662; a left panel moves it right by its width.
            Point location = new Point(BorderWidth + leftWidth, XTheme.CaptionHeight + XTheme.Mdi_TabHeight);
            Size size = new Size(ClientRectangle.Width - BorderWidth - BorderWidth - leftWidth,  ClientRectangle.Height - XTheme.CaptionHeight - XTheme.Mdi_TabHeight - BorderWidth);

            if (PnlTop != null)
            {
                // E.g. panel left 1, bottom 67, tab height 30 and no left panel gives location (1,
                // 97).
                location = new Point(PnlTop.Left + leftWidth, PnlTop.Bottom + XTheme.Mdi_TabHeight);
                // Once the location is unchanged, the size is left to the four-side anchor set
                // below, which stretches the client as the form resizes.
                if (_mdiClient.Location == location) return;
                // Uses the whole form height; e.g. Height 719 with Y 97 and border 1 gives 719 -
                // 97 - 2 = 620.
                int height = this.Height - location.Y - BorderWidth - BorderWidth;
                size = new Size(PnlTop.Width - leftWidth, height);
            }

            // Anchoring is cleared while the bounds are set so they are applied exactly, then
            // restored on all four sides so the client follows the form's size.
            _mdiClient.Anchor = AnchorStyles.None;
            _mdiClient.Location = location;
            _mdiClient.Size = size;
            _mdiClient.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        private void SkinMdiForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1035, 719);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.IsMdiContainer = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SkinMdiForm";
            this.Text = "SkinMdiForm";
            this.Load += new System.EventHandler(this.SkinMdiForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
