// Stand-in for the MGdu.WinFormUI skin library (a fork of GMFramework): GMForm keeps the native
// window frame, holds a theme (a plain property bag) and, as an MDI parent, draws a plain tab
// strip with one tab per child form.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MGdu.WinFormUI.MyGraphics
{
    public enum RoundStyle
    {
        None,
        All
    }
}

namespace MGdu.WinFormUI
{
    public class ButtonColorTable
    {
        public Color ForeColorNormal { get; set; }
        public Color ForeColorHover { get; set; }
        public Color BackColorHover { get; set; }
        public Color ForeColorPressed { get; set; }
        public Color BackColorPressed { get; set; }
    }

    public class ThemeFormBase
    {
        public string ThemeName { get; protected set; } = "Base";

        // Caption and border
        public int CaptionHeight { get; set; } = 26;
        public Color CaptionBackColorTop { get; set; } = Color.Gray;
        public Color CaptionBackColorBottom { get; set; } = Color.SlateGray;
        public Color CaptionTextColor { get; set; } = Color.White;
        public bool CaptionTextCenter { get; set; }
        public int BorderWidth { get; set; } = 1;
        public Color FormBorderInnerColor { get; set; } = Color.White;
        public Color FormBorderOutterColor { get; set; } = Color.Gray;
        public Color FormBackColor { get; set; } = SystemColors.Control;
        public Size IconSize { get; set; } = new Size(16, 16);
        public int IconLeftMargin { get; set; } = 4;
        public int SideResizeWidth { get; set; } = 4;
        public bool UseDefaultTopRoundingFormRegion { get; set; }
        public MyGraphics.RoundStyle RoundedStyle { get; set; } = MyGraphics.RoundStyle.None;
        public int Radius { get; set; }
        public bool SetClientInset { get; set; }

        // Shadow
        public bool ShowShadow { get; set; }
        public int ShadowWidth { get; set; } = 4;
        public Color ShadowColor { get; set; } = Color.Black;
        public int ShadowAValueDark { get; set; } = 50;
        public int ShadowAValueLight { get; set; }
        public bool UseShadowToResize { get; set; }

        // Control box
        public Size MinBoxSize { get; set; } = new Size(30, 23);
        public Size MaxBoxSize { get; set; } = new Size(30, 23);
        public Size CloseBoxSize { get; set; } = new Size(30, 23);
        public Point ControlBoxOffset { get; set; }
        public int ControlBoxSpace { get; set; }
        public ButtonColorTable CloseBoxColor { get; set; } = new ButtonColorTable();
        public ButtonColorTable MinBoxColor { get; set; } = new ButtonColorTable();
        public ButtonColorTable MaxBoxColor { get; set; } = new ButtonColorTable();

        // MDI tab strip
        public int Mdi_TabHeight { get; set; } = 30;
        public Padding Mdi_BarMargin { get; set; } = Padding.Empty;
        public int Mdi_BarBottomRegionHeight { get; set; }
        public int Mdi_TabMinWidth { get; set; } = 70;
        public int Mdi_TabNormalWidth { get; set; } = 100;
        public int Mdi_TabMaxWidth { get; set; } = 145;
        public Color Mdi_TabActiveBackColorTop { get; set; } = Color.White;
        public Color Mdi_TabActiveBackColorBottom { get; set; } = Color.White;
        public Color Mdi_TabDeactiveBackColorTop { get; set; } = Color.Gainsboro;
        public Color Mdi_TabDeactiveBackColorBottom { get; set; } = Color.Gainsboro;
        public bool Mdi_ShowNewTabBtn { get; set; }
        public bool Mdi_AlwaysShowListAllBtn { get; set; }
        public bool Mdi_ShowTabCloseIcon { get; set; } = true;
        public bool Mdi_TabShowBorder { get; set; }
        /// <summary>
        /// Only stored: tabs here show text alone, while the library draws the child form's icon on
        /// its tab when this is set.
        /// </summary>
        public bool Mdi_ShowTabIcon { get; set; }
        public bool Mdi_UseMsgToActivateChild { get; set; }
    }

    public class ThemeFormVS2013 : ThemeFormBase
    {
        public ThemeFormVS2013()
        {
            ThemeName = "VS2013";
            CaptionBackColorTop = CaptionBackColorBottom = Color.FromArgb(45, 45, 48);
            FormBackColor = Color.FromArgb(239, 239, 242);
        }
    }

    public class GMForm : Form
    {
        private ThemeFormBase theme = new ThemeFormBase();
        private readonly List<Form> tabs = new List<Form>();
        private bool shownOnce;

        public GMForm()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public ThemeFormBase XTheme
        {
            get { return theme; }
            set
            {
                theme = value ?? new ThemeFormBase();
                Invalidate();
            }
        }

        public bool Resizable { get; set; } = true;
        public Point ControlBoxOffset { get; set; }

        public int BorderWidth
        {
            get { return theme.BorderWidth; }
        }

        /// <summary>
        /// Never raised here, because this tab strip has no new-tab button; the library raises it
        /// when that button is clicked.
        /// </summary>
        public event EventHandler MdiNewTabButtonClick;
        public event EventHandler MdiTabCloseButtonClick;
        public event EventHandler MdiBarCreated;

        public void ActivateMdiChildForm(Form form)
        {
            if (form != null && !form.IsDisposed && form.MdiParent == this)
            {
                ActivateMdiChild(form);
                form.Activate();
            }
            Invalidate();
        }

        // The open, visible children in tab order (the order they were first seen).
        public List<Form> GetCurrentMdiChildren()
        {
            foreach (Form child in MdiChildren)
            {
                AddTab(child);
            }
            tabs.RemoveAll(f => f.IsDisposed || f.MdiParent != this);
            return tabs.FindAll(f => f.Visible);
        }

        protected void MdiChildClosed(object sender, FormClosedEventArgs e)
        {
            tabs.Remove(sender as Form);
            Invalidate();
        }

        protected void MdiChildVisibleChange(object sender, EventArgs e)
        {
            Form child = sender as Form;
            if (child != null && child.Visible)
            {
                AddTab(child);
            }
            Invalidate();
        }

        private void AddTab(Form child)
        {
            if (!tabs.Contains(child) && !child.IsDisposed)
            {
                tabs.Add(child);
                child.TextChanged += (s, e) => Invalidate();
            }
        }

        // A frameless form gets a normal window frame before it is first shown.
        protected override void OnLoad(EventArgs e)
        {
            if (FormBorderStyle == FormBorderStyle.None)
            {
                FormBorderStyle = Resizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
            }
            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (!shownOnce)
            {
                shownOnce = true;
                MdiBarCreated?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnMdiChildActivate(EventArgs e)
        {
            base.OnMdiChildActivate(e);
            if (ActiveMdiChild != null)
            {
                AddTab(ActiveMdiChild);
            }
            Invalidate();
        }

        // Tab strip layout: the bar rectangle, then one rectangle per tab.
        private Rectangle BarBounds
        {
            get
            {
                Padding m = theme.Mdi_BarMargin;
                return new Rectangle(m.Left, m.Top, Math.Max(0, ClientSize.Width - m.Left - m.Right), theme.Mdi_TabHeight);
            }
        }

        private List<Rectangle> TabBounds(int count)
        {
            Rectangle bar = BarBounds;
            int width = theme.Mdi_TabNormalWidth;
            if (count > 0 && count * width > bar.Width)
            {
                width = bar.Width / count;
            }
            width = Math.Max(theme.Mdi_TabMinWidth, Math.Min(theme.Mdi_TabMaxWidth, width));
            List<Rectangle> list = new List<Rectangle>();
            for (int i = 0; i < count; i++)
            {
                list.Add(new Rectangle(bar.Left + i * width, bar.Top + 2, width - 2, bar.Height - 2));
            }
            return list;
        }

        private static Rectangle CloseMarkBounds(Rectangle tab)
        {
            return new Rectangle(tab.Right - 18, tab.Top + (tab.Height - 16) / 2, 16, 16);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!IsMdiContainer)
            {
                return;
            }
            List<Form> children = GetCurrentMdiChildren();
            List<Rectangle> rects = TabBounds(children.Count);
            Graphics g = e.Graphics;
            g.SetClip(BarBounds);
            for (int i = 0; i < children.Count; i++)
            {
                Rectangle r = rects[i];
                bool active = children[i] == ActiveMdiChild;
                // Only the Top colour is used, so tabs are filled flat, while the library blends
                // the Top and Bottom colours.
                using (Brush b = new SolidBrush(active ? theme.Mdi_TabActiveBackColorTop : theme.Mdi_TabDeactiveBackColorTop))
                {
                    g.FillRectangle(b, r);
                }
                if (theme.Mdi_TabShowBorder)
                {
                    g.DrawRectangle(Pens.Silver, r.X, r.Y, r.Width - 1, r.Height - 1);
                }
                Rectangle textRect = new Rectangle(r.X + 6, r.Y, r.Width - 8 - (theme.Mdi_ShowTabCloseIcon ? 18 : 0), r.Height);
                TextRenderer.DrawText(g, children[i].Text, Font, textRect, ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                if (theme.Mdi_ShowTabCloseIcon)
                {
                    TextRenderer.DrawText(g, "×", Font, CloseMarkBounds(r), Color.DimGray,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                }
            }
            g.ResetClip();
        }

        // A click on a tab activates its child; a click on its close mark asks to close it.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!IsMdiContainer || e.Button != MouseButtons.Left || !BarBounds.Contains(e.Location))
            {
                return;
            }
            List<Form> children = GetCurrentMdiChildren();
            List<Rectangle> rects = TabBounds(children.Count);
            for (int i = 0; i < children.Count; i++)
            {
                if (!rects[i].Contains(e.Location))
                {
                    continue;
                }
                if (theme.Mdi_ShowTabCloseIcon && CloseMarkBounds(rects[i]).Contains(e.Location))
                {
                    MdiTabCloseButtonClick?.Invoke(children[i], EventArgs.Empty);
                }
                else
                {
                    ActivateMdiChildForm(children[i]);
                }
                return;
            }
        }
    }
}
