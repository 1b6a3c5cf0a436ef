/*
 * Shows the research projects that are active on a given day and that a person leads or belongs
 * to, and lets the user pick among them. LoadInfo fetches every project, filters them, lists them,
 * and pre-checks those whose SN appears in a semicolon-separated list. BtnOK turns the checked
 * rows into SelectedSNList, SelectedWeightList and SelectedTotalWeight. The other two buttons
 * clear only SelectedSNList and set DialogResult to OK or No.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ryCommon;

namespace ZenriLia.DbOp
{
    public partial class FrmGZ_Setting : FennoNo.SKinForm
    {
        public FrmGZ_Setting()
        {
            InitializeComponent();

            //基本栏目显示
            OlvRD_Id.AspectGetter = delegate (object x) { return ((OTools.RDInfo)x).Id; };
            OlvRD_SN.AspectGetter = delegate (object x) { return ((OTools.RDInfo)x).SN; };
            OlvRD_Name.AspectGetter = delegate (object x) { return ((OTools.RDInfo)x).Name; };
            OlvRD_starttime.AspectGetter = delegate (object x) { return ((OTools.RDInfo)x).starttime.ToDateTime().ToDateWeekStr(); };
            OlvRD_endtime.AspectGetter = delegate (object x) { return ((OTools.RDInfo)x).endtime.ToDateTime().ToDateWeekStr(); };
            OlvRD_dform.AspectGetter = delegate (object x) { return ((OTools.RDInfo)x).dform; };
        }
        /// <summary>
        /// 加载指定时间的相关研发清单
        /// </summary>
        /// <param name="dt"></param>
        public void LoadInfo(DateTime dt, int PersonId, string sn_list)
        {
            // Clearing first makes a repeated call replace the earlier list; if the request fails,
            // the list stays empty.
            LvView.ClearObjects();

            //查询研发内容
            string sPost = "api=RDView&model_type=getlist&getall=1";
            var ret = API.PostUser(sPost);
            if (ret.IsOK)
            {
                var dx = ret.List;
                var lst = new List<OTools.RDInfo>();
                var lstSelect = new List<OTools.RDInfo>();

                for (int i = 0; i < dx.Rows.Count; i++)
                {
                    var irow = dx.Rows[i];

                    //判定是否为当前工作日的项目范围
                    var st1 = irow["starttime"].ToInt64().ToDateTime();
                    // Adding one day makes the end day inclusive. If endtime converts to midnight
                    // on the 5th, st2 is midnight on the 6th, so a dt of 14:00 on the 5th still
                    // passes.
                    var st2 = irow["endtime"].ToInt64().ToDateTime().AddDays(1);
                    if (dt < st1 || dt >= st2)
                        continue;

                    //是否是自己管理的项目
                    if (irow["lead"].ToInt() != PersonId && irow["personlist"].ToString().IndexOfEx(";" + PersonId.ToString() + ";") < 0)
                        continue;

                    //转换
                    var st = new OTools.RDInfo()
                    {
                        Id = irow["id"].ToInt(),
                        SN = irow["SN"].ToString(),
                        Weight = irow["weight"].ToDouble(),
                        Name = irow["Name"].ToString(),
                        starttime = irow["starttime"].ToInt64(),
                        endtime = irow["endtime"].ToInt64(),
                        dform = irow["dform"].ToString(),

                        lead = irow["lead"].ToInt(),
                        personlist = irow["personlist"].ToString(),
                        Des = irow["Des"].ToString(),
                    };
                    // Wrapping sn_list in semicolons lets its first and last entries match too:
                    // "A1;B2" becomes ";A1;B2;", which contains ";B2;".
                    if ((";" + sn_list + ";").IndexOfEx(";" + st.SN + ";") >= 0)
                    {
                        lstSelect.Add(st);
                    }
                    lst.Add(st);
                }
                LvView.AddObjects(lst);    //执行数据的更新
                LvView.CheckedObjects = lstSelect;
            }
            else
            {
                MessageBox.Show(ret.ResultText, "错误代码:" + ret.Result.ToString(),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void FrmGZ_Setting_Load(object sender, EventArgs e)
        {

        }
        //确定选择
        private void BtnOK_Click(object sender, EventArgs e)
        {
            var rds = LvView.CheckedObjects;
            // With nothing to read, DialogResult is left unset and the dialog stays open.
            if (rds == null)
            {
                return;
            }

            string snlist = "";
            string snWeightList = "";
            double SelectedTotalWeight = 0;
            for (int i = 0; i < rds.Count; i++)
            {
                var rd = (OTools.RDInfo)rds[i];
                // A separator goes before every entry except the first, so SNs A1 and B2 give
                // "A1;B2". Both lists are built in the same order, so the i-th weight belongs to
                // the i-th SN.
                if (snlist.Length > 0)
                {
                    snlist += ";";
                    snWeightList += ";";
                }
                snlist += rd.SN;
                snWeightList += rd.Weight.ToNString("0.00");
                SelectedTotalWeight += rd.Weight;
            }
            this.SelectedTotalWeight = SelectedTotalWeight;
            this.SelectedSNList = snlist;
            this.SelectedWeightList = snWeightList;
            this.DialogResult = DialogResult.OK;
        }
        //普通工作
        private void BtnNormalWork_Click(object sender, EventArgs e)
        {
            // The weight properties keep whatever values they already had.
            SelectedSNList = "";
            this.DialogResult = DialogResult.OK;
        }
        //非日常上班
        private void BtnNoWork_Click(object sender, EventArgs e)
        {
            SelectedSNList = "";
            this.DialogResult = DialogResult.No;
        }
        public string SelectedSNList { get; set; } = "";
        public string SelectedWeightList { get; set; } = "";
        public double SelectedTotalWeight { get; set; } = 0;
    }
}
