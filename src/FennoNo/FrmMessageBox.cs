/*
 * A fixed-size prompt dialog with a message label and two buttons. Setting ResultDg passes each
 * button's text and DialogResult to SetButtons. InitializeComponent makes the two buttons the
 * form's AcceptButton and CancelButton, so Enter and Esc close the dialog with the same results as
 * clicking them. MsgLabel.UpdateInfo makes the label, and the form that holds it, taller so
 * wrapped text fits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FennoNo
{
    /// <summary>
    /// Msg 使用的提示框:提示文字,确定(是)与取消(否)按钮,按钮的返回值由 ResultDg 决定
    /// </summary>
    public class FrmMessageBox : Form
    {
        public MsgLabel lblMsg;
        public ryControls.ButtonEx btnYes;
        public ryControls.ButtonEx btnCancel;

        public FrmMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示的按钮组合,设置按钮文字及返回值
        /// </summary>
        public MessageBoxButtons ResultDg
        {
            set
            {
                // ResultDg can only be set. Any value without its own case, such as
                // MessageBoxButtons.OK or YesNoCancel, falls back to the same OK/Cancel pair.
                switch (value)
                {
                    case MessageBoxButtons.YesNo:
                        SetButtons("是", DialogResult.Yes, "否", DialogResult.No);
                        break;
                    case MessageBoxButtons.OKCancel:
                        SetButtons("确定", DialogResult.OK, "取消", DialogResult.Cancel);
                        break;
                    case MessageBoxButtons.RetryCancel:
                        SetButtons("重试", DialogResult.Retry, "取消", DialogResult.Cancel);
                        break;
                    default:
                        SetButtons("确定", DialogResult.OK, "取消", DialogResult.Cancel);
                        break;
                }
            }
        }

        private void SetButtons(string yesText, DialogResult yes, string cancelText, DialogResult cancel)
        {
            btnYes.Text = yesText;
            btnYes.DialogResult = yes;
            btnCancel.Text = cancelText;
            btnCancel.DialogResult = cancel;
        }

        private void InitializeComponent()
        {
            this.lblMsg = new FennoNo.MsgLabel();
            this.btnYes = new ryControls.ButtonEx();
            this.btnCancel = new ryControls.ButtonEx();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.Location = new System.Drawing.Point(20, 20);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(320, 60);
            this.lblMsg.TabIndex = 0;
            // 
            // btnYes
            // 
            this.btnYes.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(65, 27);
            this.btnYes.TabIndex = 1;
            this.btnYes.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 27);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            // 
            // FrmMessageBox
            // 
            this.AcceptButton = this.btnYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 130);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "提示";
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// 提示文字,UpdateInfo 按文字调整提示框的高度
    /// </summary>
    public class MsgLabel : Label
    {
        public void UpdateInfo()
        {
            // Measures at the label's current width with unlimited height. WordBreak makes the
            // measured height match the wrapped lines.
            Size size = TextRenderer.MeasureText(Text, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak);
            // The label only grows, never shrinks. For example, text needing 96 px on a 60 px
            // label gives grow = 36. Text that fits gives 0.
            int grow = Math.Max(0, size.Height - Height);
            Height += grow;
            // The parent grows by the same amount, so controls below the label keep their spacing.
            // With no parent, only the label grows.
            if (Parent != null)
            {
                Parent.Height += grow;
            }
        }
    }
}
