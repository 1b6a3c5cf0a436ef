/*
 * Dialog for adding or editing one person record. GetInfo loads the record from the "PersonView"
 * API and fills the controls. The department is kept per year in DidJson under keys like "y_2023",
 * so changing NumDidYear swaps the shown department. BtnOK_Click validates the input and posts
 * every field as an escaped query string. isProcUse suppresses the year handler while code itself
 * sets the year.
 */
using ZenriLia.Config;
using ryCommon;
using ryControls;
using RyWeb;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenriLia.DbOp
{
    public partial class FrmAddPerson : FennoNo.SKinForm
    {
        /// <summary>
        /// Maps "y_&lt;year&gt;" to a department id; edited by DtDid_OnSelected and sent whole as
        /// didJson on save.
        /// </summary>
        private Json DidJson { get; set; } = new Json();
        /// <summary>
        /// True while code changes NumDidYear, so NumDidYear_ValueChanged leaves the department
        /// alone.
        /// </summary>
        private bool isProcUse = false;
        public FrmAddPerson()
        {
            InitializeComponent();
            this.CbbSex.SelectedIndex = 0;
            this.isProcUse = true;
            // Raised flag: otherwise the handler would look up the still-empty DidJson and reset
            // the department to "-1"/"未知".
            this.NumDidYear.Value = DateTime.Now.Year;
            this.isProcUse = false;
        }

        public override void GetInfo(string id)
        {
            this.selectId = id;

            // On failure the error is shown and the controls keep their defaults; an empty result
            // also leaves them unchanged.
            var res = API.GetInfo("PersonView", id.ToInt());
            if (res.IsOK == false)
            {
                API.ErrorJson(res);
                return;
            }

            var list = res.List;
            if (list.Rows.Count == 0)
            {
                return;
            }

            var row = list.Rows[0];
            this.TxtName.Text = row["name"].ToString();
            // Indexes 1 and 2 match the item order 未知/男/女; any other stored value falls back to
            // 未知.
            switch (row["sex"].ToString())
            {
                case "男":
                    this.CbbSex.SelectedIndex = 1;
                    break;
                case "女":
                    this.CbbSex.SelectedIndex = 2;
                    break;
                default:
                    this.CbbSex.SelectedIndex = 0;
                    break;
            }

            if (row["education"].ToString().Length == 0)
            {
                this.CbbEducation.Text = "未知";
            }
            else
            {
                this.CbbEducation.Text = row["education"].ToString();
            }
            this.TxtPosition.Text = row["position"].ToString();
            this.CbbZC.Text = row["zc"].ToString();
            this.CbbZY.Text = row["zy"].ToString();
            this.TxtIDCard.Text = row["IDCard"].ToString();
            this.TxtDes.Text = row["Des"].ToString();
            // Times are stored as Int64 and a value of 0 or less means unset, so the checkbox
            // stays unchecked and the picker keeps its default.
            long entryTime = row["EntryTime"].ToInt64();
            this.ChkEntryTime.Checked = entryTime > 0;
            if (entryTime > 0)
            {
                this.DtEntryTime.Value = entryTime.ToDateTime();
            }
            long resignTime = row["ResignTime"].ToInt64();
            this.ChkResign.Checked = resignTime > 0;
            if (resignTime > 0)
            {
                // Save stores the day after the last working day, so one day is subtracted here: a
                // stored 11th shows as the 10th.
                this.DtResignTime.Value = resignTime.ToDateTime().AddDays(-1);
            }

            // The flag stops the handler from resolving the department against the previous
            // DidJson before the new one is loaded below.
            this.isProcUse = true;
            if (this.selectDt > 0)
            {
                this.NumDidYear.Value = this.selectDt.ToDateTime().Year;
            }
            this.isProcUse = false;
            this.DidJson = new Json(row["didJson"].ToString());
            // Looks up the department for the shown year, e.g. key "y_2023". A missing key (-1) or
            // a non-positive id falls back to the row's did column.
            int did = this.DidJson.GetJsonValue("y_" + this.NumDidYear.Value.ToString(), -1);
            if (did <= 0)
            {
                did = row["did"].ToInt();
            }
            this.DtDid.selectId = did.ToString();
            this.DtDid.Text = DidAPI.GetName(did);
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Checks run in order and stop at the first failure. The name may not contain ';', '|'
            // or ','.
            if (this.TxtName.Text.Length == 0)
            {
                FennoNo.Msg.ShowMsg("姓名不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (this.TxtName.Text.IndexOfEx(";") >= 0)
            {
                FennoNo.Msg.ShowMsg("姓名不能包含异常字符。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (this.TxtName.Text.IndexOfEx("|") >= 0)
            {
                FennoNo.Msg.ShowMsg("姓名不能包含异常字符。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (this.TxtName.Text.IndexOfEx(",") >= 0)
            {
                FennoNo.Msg.ShowMsg("姓名不能包含异常字符。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (!this.CbbEducation.Text.Length.IsInRange(0, 9))
            {
                FennoNo.Msg.ShowMsg("学历输入过长。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The department must be set; "-1" is what NumDidYear_ValueChanged writes when a year
            // has no entry.
            if (this.DtDid.selectId.Length == 0 || this.DtDid.selectId == "-1" || this.DtDid.selectId == "0")
            {
                FennoNo.Msg.ShowMsg("请选择部门。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (this.ChkEntryTime.Checked && this.ChkResign.Checked)
            {
                // Only dates are compared, so entry and resignation on the same day pass.
                if (this.DtEntryTime.Value.Date > this.DtResignTime.Value.Date)
                {
                    FennoNo.Msg.ShowMsg("入职时间不能迟于辞职时间。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            // Text values go through WebDecode.Escape; id and isadd are appended unescaped.
            string args = "api=PersonView&model_type=edit&id=" + this.selectId
                + "&isadd=" + this.IsAdd
                + "&name=" + WebDecode.Escape(this.TxtName.Text)
                + "&sex=" + WebDecode.Escape(this.CbbSex.Text)
                + "&education=" + WebDecode.Escape(this.CbbEducation.Text)
                + "&zc=" + WebDecode.Escape(this.CbbZC.Text)
                + "&zy=" + WebDecode.Escape(this.CbbZY.Text)
                + "&IDCard=" + WebDecode.Escape(this.TxtIDCard.Text)
                + "&Des=" + WebDecode.Escape(this.TxtDes.Text)
                + "&didJson=" + WebDecode.Escape(this.DidJson.Text)
                + "&position=" + WebDecode.Escape(this.TxtPosition.Text);
            // Unchecked dates leave their key out of the request entirely.
            if (this.ChkEntryTime.Checked)
            {
                args += "&EntryTime=" + this.DtEntryTime.Value.Date.ToInt64();
            }
            if (this.ChkResign.Checked)
            {
                // Stores the day after the chosen last working day; GetInfo subtracts it back.
                args += "&ResignTime=" + this.DtResignTime.Value.Date.AddDays(1).ToInt64();
            }
            // On success SetPerson is called with the id and the dialog closes with OK; on failure
            // it stays open.
            var result = API.PostUser(args);
            if (result.IsOK)
            {
                API.SetPerson(this.selectId.ToInt());
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                API.ErrorJson(result);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void DtDid_OnSelected(object sender, EventArgs e)
        {
            // Cancel in the picker leaves the department unchanged. OK also records the choice
            // under the current year so switching years restores it.
            FrmDidsView f = new FrmDidsView();
            if (f.ShowDialog() == DialogResult.OK)
            {
                this.DtDid.selectId = f.SelectedDid.Id.ToString();
                this.DtDid.Text = f.SelectedDid.Name;
                this.DidJson.SetValue("y_" + this.NumDidYear.Value.ToString(), f.SelectedDid.Id);
            }
        }

        private void FrmAddPerson_Load(object sender, EventArgs e)
        {
            // New records take their year from selectDt. The flag is not raised, so a change of
            // year runs the handler.
            if (this.selectId.Length == 0 || this.selectId == "-1")
            {
                this.NumDidYear.Value = this.selectDt.ToDateTime().Year;
            }
        }

        private void ChkResign_CheckedChanged(object sender, EventArgs e)
        {
            this.DtResignTime.Enabled = this.ChkResign.Checked;
        }

        private void ChkEntryTime_CheckedChanged(object sender, EventArgs e)
        {
            this.DtEntryTime.Enabled = this.ChkEntryTime.Checked;
        }

        private void NumDidYear_ValueChanged(object sender, EventArgs e)
        {
            // Skips changes made by code (see isProcUse).
            if (this.isProcUse)
            {
                return;
            }
            var did = this.DidJson.GetJsonValue("y_" + this.NumDidYear.Value.ToString(), -1);
            if (did > 0)
            {
                this.DtDid.selectId = did.ToString();
                this.DtDid.Text = DidAPI.GetName(did);
            }
            else
            {
                // A year with no department shows "未知" with id "-1", which BtnOK_Click rejects.
                this.DtDid.selectId = "-1";
                this.DtDid.Text = "未知";
            }
        }
    }
}
