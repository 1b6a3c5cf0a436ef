/*
 * Gray-captioned, square-cornered theme named "Default" with a one-pixel border, no shadow, a
 * left-aligned caption, and MDI children activated through messages.
 */
using MGdu.WinFormUI;
using ryControls.Skin.SkinCommon;
using System.Drawing;

namespace FennoNo
{
    public class ThemeForm: MGdu.WinFormUI.ThemeFormBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ThemeForm()
        {
            this.ThemeName = "Default";

            ButtonSkin.BackColor = System.Drawing.Color.MidnightBlue;
            ButtonSkin.ColorGradient = true;

            CaptionBackColorTop = System.Drawing.Color.Gray;
            CaptionBackColorBottom = System.Drawing.Color.SlateGray;

            FormBorderInnerColor = System.Drawing.Color.Gray;
            FormBorderOutterColor = System.Drawing.Color.Gray;
            BorderWidth = 1;
            //窗体控制区域

            IconSize = new System.Drawing.Size(22, 22);
            SideResizeWidth = 4;

            UseDefaultTopRoundingFormRegion = false;
            Mdi_UseMsgToActivateChild = true;
            RoundedStyle = MGdu.WinFormUI.MyGraphics.RoundStyle.None;

            // These override the border colours set above, so the inner border ends up white and
            // the outer gray.
            FormBorderOutterColor = Color.Gray;
            FormBorderInnerColor = Color.White;
            SetClientInset = false;
            ShowShadow = false;
            CaptionTextCenter = false;
        }
    }
}
