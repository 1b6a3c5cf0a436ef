/*
 * MDI tab theme named "RyTao" that SkinMdiForm creates on load. It sets a 26-pixel gray caption
 * with white text and 5-pixel rounded corners on all sides. It gives the window buttons a red
 * close hover and blue min/max hovers, and makes tabs 70 to 145 pixels wide with no new-tab or
 * list-all buttons.
 */
using MGdu.WinFormUI;
using ryControls.Skin.SkinCommon;
using System.Drawing;
using System.Windows.Forms;

namespace FennoNo
{
    public class ThemeShadow : MGdu.WinFormUI.ThemeFormVS2013
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ThemeShadow()
        {
            this.ThemeName = "RyTao";
            ButtonSkin.BackColor = System.Drawing.Color.MidnightBlue;
            ButtonSkin.ColorGradient = true;

            this.IconSize = new System.Drawing.Size(16, 16);
            this.IconLeftMargin = 8;

            //基本颜色
            BorderWidth = 1;
            FormBorderInnerColor = System.Drawing.Color.Gray;
            FormBorderOutterColor = System.Drawing.Color.Gray;
            //窗体标题文本
            CaptionHeight = 26;
            CaptionBackColorTop = System.Drawing.Color.Gray;
            CaptionBackColorBottom = System.Drawing.Color.SlateGray;

            //窗体背景
            FormBackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            //标题栏文本颜色
            CaptionTextColor = System.Drawing.Color.White;
            Mdi_UseMsgToActivateChild = true;
            SideResizeWidth = 3;
            // The shadow is off, so the width, colour and alpha values below only take effect if
            // ShowShadow is later turned on.
            ShowShadow =  false;
            ShadowWidth = 4;
            ShadowColor = Color.Gray;
            ShadowAValueDark = 50;
            ShadowAValueLight = 0;
            UseShadowToResize = true;

            //选项卡颜色
            Mdi_TabActiveBackColorTop = Color.White;
            Mdi_TabActiveBackColorBottom = Color.FromArgb(248, 248, 248);
            Mdi_TabDeactiveBackColorTop = Color.FromArgb(230, 230, 230);
            Mdi_TabDeactiveBackColorBottom = Color.FromArgb(230, 230, 230);

            //窗口按钮大小
            MinBoxSize = MaxBoxSize = CloseBoxSize = new Size(30, 23);
            //控制按钮偏移
            ControlBoxOffset = new Point(0, 0);
            // Window buttons sit flush against each other, each 30x23.
            ControlBoxSpace = 0;

            //圆角
            RoundedStyle = MGdu.WinFormUI.MyGraphics.RoundStyle.All;
            Radius = 5;
            //关闭按钮为红色
            CloseBoxColor = new ButtonColorTable()
            {
                ForeColorNormal = Color.FromArgb(249, 240, 223),
                ForeColorHover = Color.FromArgb(249, 240, 223),
                BackColorHover = Color.FromArgb(217, 71, 71),
                ForeColorPressed = Color.FromArgb(249, 240, 223),
                BackColorPressed = Color.FromArgb(188, 52, 52)
            };

            // Minimize and maximize share one ButtonColorTable instance, so changing a colour on
            // one changes both.
            MinBoxColor = MaxBoxColor = new ButtonColorTable()
            {
                ForeColorNormal = Color.FromArgb(249, 240, 223),
                ForeColorHover = Color.FromArgb(249, 240, 223),
                BackColorHover = Color.FromArgb(67, 139, 221),
                ForeColorPressed = Color.FromArgb(249, 240, 223),
                BackColorPressed = Color.FromArgb(50, 125, 210)
            };


            //MdiTab
            Mdi_TabMinWidth = 70;
            Mdi_TabNormalWidth = 100;
            Mdi_TabMaxWidth = 145;

            Mdi_ShowNewTabBtn = false;
            Mdi_AlwaysShowListAllBtn = false;
            Mdi_BarBottomRegionHeight = 0;
            // Tab close icons are off in this theme; SkinMdiForm's Load turns them on after
            // creating it.
            Mdi_ShowTabCloseIcon = false;
            Mdi_TabShowBorder = false;
            // 6 pixels on the left and 100 on the right around the tab bar; SkinMdiForm replaces
            // this with its computed margin.
            Mdi_BarMargin = new Padding(6, 0, 100, 0);
        }
    }
}
