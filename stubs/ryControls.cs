// Stand-in for the ryControls library: small extensions of the WinForms controls (text box,
// button, combo box, date picker, pick box, search box, tile view) and the shared button skin.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ryControls.Skin.SkinCommon
{
    // Theme settings for buttons.
    public static class ButtonSkin
    {
        public static Color BackColor { get; set; }
        public static bool ColorGradient { get; set; }
    }
}

namespace ryControls
{
    public class TextBoxEx2 : TextBox
    {
        private ToolTip toolTip;
        private string toolTipText = "";

        // Only digits, '.', '-' and control keys may be typed.
        public bool OnlyNumeric { get; set; }

        // Cue text for an empty box (kept, not drawn).
        public string EmptyText { get; set; } = "";

        public string ToolTip
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value ?? "";
                if (toolTip == null && toolTipText.Length > 0)
                {
                    toolTip = new ToolTip();
                }
                toolTip?.SetToolTip(this, toolTipText);
            }
        }

        public event EventHandler TextChanged2;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (OnlyNumeric && !char.IsControl(c) && !(c >= '0' && c <= '9') && c != '.' && c != '-')
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            TextChanged2?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip?.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class ButtonEx : Button
    {
        private Color baseColor;

        // Background colour, with white text. The button turns flat, which shows its BackColor
        // whatever UseVisualStyleBackColor says.
        public Color BaseColor
        {
            get { return baseColor; }
            set
            {
                baseColor = value;
                FlatStyle = FlatStyle.Flat;
                BackColor = value;
                ForeColor = Color.White;
            }
        }

        public bool ColorGradient { get; set; }
    }

    public class RyComboBox : ComboBox
    {
        // The designer turns owner drawing on: each item is drawn as plain text.
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public class DateTimePickerEX : DateTimePicker
    {
    }

    // Read-only text with a "…" button that asks the form to pick a value.
    public class DoubleText : UserControl
    {
        private readonly TextBox textBox = new TextBox();
        private readonly Button button = new Button();

        public DoubleText()
        {
            textBox.ReadOnly = true;
            textBox.BackColor = SystemColors.Window;
            textBox.Dock = DockStyle.Fill;
            button.Text = "…";
            button.Width = 26;
            button.Dock = DockStyle.Right;
            button.Click += (s, e) => OnSelected?.Invoke(this, EventArgs.Empty);
            Controls.Add(textBox);
            Controls.Add(button);
            textBox.BringToFront();
        }

        public event EventHandler OnSelected;

        public string selectId { get; set; } = "";
        public string SelectName { get; set; } = "";

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }
    }

    // A text box with a search button; the button, Enter and PerformClick raise OnSearch.
    public class rySearch : UserControl
    {
        private readonly TextBox textBox = new TextBox();
        private readonly Button button = new Button();

        public rySearch()
        {
            textBox.Dock = DockStyle.Fill;
            textBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.SuppressKeyPress = true;
                    PerformClick();
                }
            };
            button.Text = "搜索";
            button.Width = 60;
            button.Dock = DockStyle.Right;
            button.Click += (s, e) => PerformClick();
            Controls.Add(textBox);
            Controls.Add(button);
            textBox.BringToFront();
        }

        public event EventHandler OnSearch;

        public string EmptyText { get; set; } = "";
        public Color ButtonRoundBackColor { get; set; }

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public void PerformClick()
        {
            OnSearch?.Invoke(this, EventArgs.Empty);
        }
    }

    // A tile view that draws each item itself: icon on top, text below, selection as a gradient.
    public class IconViewEx : ListView
    {
        public IconViewEx()
        {
            DoubleBuffered = true;
        }

        public List<Image> BadgeListImage { get; set; }
        public Image Icon { get; set; }
        public int IconSize { get; set; } = 48;
        public bool IsDrawGridLines { get; set; }
        public bool IsDrawIcon { get; set; } = true;
        public Color SelectedBorderColor { get; set; } = Color.SteelBlue;
        public Color SelectedEndBackColor { get; set; } = Color.LightSteelBlue;
        public Color SelectedForeColor { get; set; } = Color.Black;
        public Color SelectedStartBackColor { get; set; } = Color.AliceBlue;
        public int TextHeight { get; set; } = 20;

        // Without visual styles Mono lays tiles out as large icons sized by the image list: a blank
        // list of nearly the tile's size gives each item the whole tile to be drawn in and clicked.
        protected override void OnHandleCreated(EventArgs e)
        {
            if (LargeImageList == null)
            {
                LargeImageList = new ImageList
                {
                    ImageSize = new Size(Math.Min(256, TileSize.Width - 4), Math.Min(256, Math.Max(1, TileSize.Height - TextHeight - 4)))
                };
            }
            base.OnHandleCreated(e);
        }

        // The whole view is repainted, so a tile never keeps an old selection colour.
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            Invalidate();
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            base.OnDrawItem(e);
            Graphics g = e.Graphics;
            // Mono gives the text's bounds here; the tile is TileSize at that place.
            Rectangle r = View == View.Tile ? new Rectangle(e.Bounds.Location, TileSize) : e.Bounds;
            if (r.Width <= 0 || r.Height <= 0)
            {
                return;
            }
            bool selected = e.Item.Selected;
            if (selected)
            {
                using (LinearGradientBrush b = new LinearGradientBrush(r, SelectedStartBackColor, SelectedEndBackColor, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(b, r);
                }
                using (Pen p = new Pen(SelectedBorderColor))
                {
                    g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
                }
            }
            else
            {
                using (Brush b = new SolidBrush(BackColor))
                {
                    g.FillRectangle(b, r);
                }
                if (IsDrawGridLines)
                {
                    g.DrawRectangle(Pens.Gainsboro, r.X, r.Y, r.Width - 1, r.Height - 1);
                }
            }

            Image image = null;
            if (IsDrawIcon && LargeImageList != null)
            {
                int index = e.Item.ImageIndex;
                if (index < 0 && !string.IsNullOrEmpty(e.Item.ImageKey))
                {
                    index = LargeImageList.Images.IndexOfKey(e.Item.ImageKey);
                }
                if (index >= 0 && index < LargeImageList.Images.Count)
                {
                    image = LargeImageList.Images[index];
                }
            }

            Color textColor = selected ? SelectedForeColor : ForeColor;
            if (image != null)
            {
                int top = r.Y + Math.Max(2, (r.Height - IconSize - TextHeight) / 2);
                g.DrawImage(image, new Rectangle(r.X + (r.Width - IconSize) / 2, top, IconSize, IconSize));
                Rectangle textRect = new Rectangle(r.X, top + IconSize, r.Width, TextHeight);
                TextRenderer.DrawText(g, e.Item.Text, Font, textRect, textColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
            else
            {
                TextRenderer.DrawText(g, e.Item.Text, Font, r, textColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }
    }
}
