/*
 * Person list on the PersonView API, with FrmAddPerson as its edit form and an extra column
 * showing each person's department for the current year. In manage mode, a day picker and a hours
 * button edit one day of a person's monthly attendance. The button handler loads the month from
 * KqView, expands it into day items, lets FrmGZ_Setting change the chosen day, and posts the whole
 * month back. In select modes, the confirmed rows become PersonInfo through API.ToPerson.
 */
using ryCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ZenriLia.Config;
using ZenriLia.DbOp.Mdi.Kaoqin;

namespace ZenriLia.DbOp
{
    /// <summary>
    /// 人员管理,也用于选择人员(SelectedMode 1 单选,2 多选)
    /// </summary>
    public class FrmPersonView : FrmDataView
    {
        private DateTimePicker DtDay;
        private ryControls.ButtonEx BtnWork;

        public FrmPersonView() : base("PersonView", typeof(FrmAddPerson), new[]
        {
            new ColumnInfo { Id = "name", Text = "姓名", Width = 100 },
            new ColumnInfo { Id = "sex", Text = "性别", Width = 60 },
            new ColumnInfo { Id = "position", Text = "职位", Width = 120 },
        })
        {
            // This runs after the base constructor, so PnlTop already exists when the two extra
            // controls are added to it.
            InitializeComponent();
            // 当年所在部门
            AddColumn(new ColumnInfo { Text = "部门", Width = 120 }).AspectGetter = x => API.GetDidName((DataRow)x, DateTime.Now.Year);
        }

        /// <summary>
        /// Returns null when no row was confirmed.
        /// </summary>
        public PersonInfo SelectedItem => SelectedList.FirstOrDefault();

        public List<PersonInfo> SelectedList => SelectedRows.Select(API.ToPerson).ToList();

        protected override void OnLoad(EventArgs e)
        {
            // These are set before base.OnLoad raises Load, which sets the base buttons and loads
            // the list.
            this.DtDay.Visible = this.SelectedMode == 0;
            this.BtnWork.Visible = this.SelectedMode == 0;
            base.OnLoad(e);
        }

        /// <summary>
        /// 设置所选人员某一天的工时,保存到该人员当月的考勤
        /// </summary>
        private void BtnWork_Click(object sender, EventArgs e)
        {
            DataRow person = LvView.SelectedObject as DataRow;
            if (person == null)
            {
                return;
            }
            DateTime day = this.DtDay.Value.Date;
            int personId = person["id"].ToInt();
            // The same person, year and month keys are used for both the read and the write, so
            // the save replaces the record that was loaded.
            string monthKeys = "&personId=" + personId + "&year=" + day.Year + "&month=" + day.Month;
            PostResult result = API.PostUser("api=KqView&model_type=getlist&getall=1" + monthKeys);
            if (!result.IsOK)
            {
                API.ErrorJson(result);
                return;
            }
            // The string is empty when the month has no record yet. LoadDays receives the month's
            // day count and 1.
            string kq_json = result.List.Rows.Count > 0 ? result.List.Rows[0]["kq_json"].ToString() : "";
            // 人员的工时全部计入研发占比
            List<DeviceKQ_Item_Info> days = FrmAutoCreateDeviceKQ.LoadDays(kq_json, DateTime.DaysInMonth(day.Year, day.Month), 1);
            // Days are 1-based, so day 15 reads index 14.
            DeviceKQ_Item_Info item = days[day.Day - 1];

            FrmGZ_Setting frm = new FrmGZ_Setting();
            frm.LoadInfo(day, personId, item.GZ1_RD);
            DialogResult dr = frm.ShowDialog();
            if (dr == DialogResult.OK)
            {
                // 确定为所选项目的普通上班,普通工作为不带项目的普通上班
                item.GZ1 = item.GZ2 = "普通上班";
                item.GZ1_RD = item.GZ2_RD = frm.SelectedSNList;
                item.GZ1_RD_Weight = item.GZ2_RD_Weight = frm.SelectedWeightList;
                item.GZ1_RD_TotalWeight = item.GZ2_RD_TotalWeight = frm.SelectedTotalWeight;
                item.GZ1_Hours = Public_Config.GZ1_Hours;
                item.GZ2_Hours = Public_Config.GZ2_Hours;
            }
            else if (dr == DialogResult.No)
            {
                // 非日常上班
                days[day.Day - 1] = new DeviceKQ_Item_Info() { Day = day.Day, GZ1_Hours = 0, GZ2_Hours = 0, YF_Percent = 1 };
            }
            frm.Dispose();
            // Any other result, such as Cancel, saves nothing.
            if (dr != DialogResult.OK && dr != DialogResult.No)
            {
                return;
            }
            // The whole month is posted again from days, with Des sent empty.
            result = API.PostUser("api=KqView&model_type=edit" + monthKeys + FrmAutoCreateDeviceKQ.GetKqArgs(days) + "&Des=");
            if (!result.IsOK)
            {
                API.ErrorJson(result);
            }
        }

        private void InitializeComponent()
        {
            this.DtDay = new System.Windows.Forms.DateTimePicker();
            this.BtnWork = new ryControls.ButtonEx();
            this.PnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // DtDay
            // 
            this.DtDay.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DtDay.Location = new System.Drawing.Point(232, 10);
            this.DtDay.Name = "DtDay";
            this.DtDay.Size = new System.Drawing.Size(110, 21);
            this.DtDay.TabIndex = 6;
            // 
            // BtnWork
            // 
            this.BtnWork.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnWork.Location = new System.Drawing.Point(348, 7);
            this.BtnWork.Name = "BtnWork";
            this.BtnWork.Size = new System.Drawing.Size(65, 27);
            this.BtnWork.TabIndex = 7;
            this.BtnWork.Text = "工时";
            this.BtnWork.Click += new System.EventHandler(this.BtnWork_Click);
            // 
            // FrmPersonView
            // 
            this.PnlTop.Controls.Add(this.BtnWork);
            this.PnlTop.Controls.Add(this.DtDay);
            this.Name = "FrmPersonView";
            this.Text = "人员管理";
            this.PnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
