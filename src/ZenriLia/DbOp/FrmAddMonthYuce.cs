/*
 * Lets the user enter a predicted amount for each RD in one month and saves all of them as a
 * single JSON record. GetInfo loads the RD list and that month's saved record from the API, builds
 * one MonthYuce_Info2 row for each RD that falls in the chosen month, and fills the list.
 * UpdateTime adds the rows up and writes the total to the label and to the static
 * MonthYuce_Info.TotalMoney. Editing a Money cell updates that row and the total, and changing the
 * month reloads everything with the same selectId. BtnOK_Click turns the rows into JSON through
 * GetJson and posts them with IsAdd; amounts travel as whole hundredths and are shown as decimals.
 */
using BrightIdeasSoftware;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RyWeb;
using FennoNo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ryCommon;

namespace ZenriLia.DbOp
{
    public partial class FrmAddMonthYuce : SKinForm
    {
        public FrmAddMonthYuce()
        {
            InitializeComponent();

            // Each getter casts the row to MonthYuce_Info2, so the list must only hold objects of
            // that type.
            OlvRDSN.AspectGetter = delegate (object x)
            {
                return ((MonthYuce_Info2)x).RDSN;
            };

            OlvRDName.AspectGetter = delegate (object x)
            {
                MonthYuce_Info2 info = (MonthYuce_Info2)x;
                return info.RDName;
            };
            OlvMoney.AspectGetter = delegate (object x)
            {
                MonthYuce_Info2 info = (MonthYuce_Info2)x;
                return info.Money;
            };
            // This handler grays the name column, and it only fires because the designer sets
            // UseCellFormatEvents to true.
            LvView.FormatCell += (LvView_FormatCell);
        }

        public string APIName { get; set; } = "MonthYuce";

        private void LvView_FormatCell(object sender, FormatCellEventArgs e)
        {
            if (e.Column == OlvRDName)
            {
                e.SubItem.ForeColor = System.Drawing.Color.Gray;
            }
        }

        public override void GetInfo(string id)
        {
            GetInfo(dateTimePicker1.Value, id);
        }

        private void GetInfo(DateTime dt, string id)
        {
            // The id is kept so that the month picker and BtnOK_Click reuse it.
            this.selectId = id;
            LvView.ClearObjects();
            string args = "api=RDView&model_type=getlist&getall=1";
            var result = API.PostUser(args);
            // If the RD list cannot be loaded, the list stays empty and no saved amounts are read.
            if (result.IsOK == false)
            {
                MessageBox.Show(result.ResultText, "错误代码:" + result.Result.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            args = "api=MonthYuce&model_type=getlist&getall=1&year=" + dt.Year.ToString() + "&month=" + dt.Month.ToString();
            Json json = new Json();
            var saved = API.PostUser(args);
            // A failed or empty lookup leaves json empty, so every amount falls back to 0.
            if (saved.IsOK)
            {
                DataTable savedTable = saved.List;
                if (savedTable.Rows.Count > 0)
                {
                    json = new Json(savedTable.Rows[0]["Json"].ToString());
                }
            }
            DataTable rdTable = result.List;
            List<MonthYuce_Info2> listInfo = new List<MonthYuce_Info2>();
            for (int i = 0; i < rdTable.Rows.Count; i++)
            {
                DataRow dr = rdTable.Rows[i];
                DateTime d1 = dr["starttime"].ToInt64().ToDateTime();
                DateTime d2 = dr["endtime"].ToInt64().ToDateTime();
                // Adding one day makes the whole end day count when the dates are tested against
                // the month.
                d2 = d2.AddDays(1);
                // Passes the month's span, from its first instant to one millisecond before the
                // next month, together with the RD's start and extended end, to API.IsIn.
                if (API.IsIn(ryCommon.RyDate.GetMonthStart(dt), ryCommon.RyDate.GetMonthStart(dt).AddMonths(1).AddMilliseconds(-1), d1, d2))
                {
                    MonthYuce_Info2 info = new MonthYuce_Info2();
                    info.RDSN = dr["SN"].ToString();
                    info.RDName = dr["Name"].ToString();
                    // Stored values are in hundredths, so 1234 under "money_A1" shows as 12.34.
                    info.Money = (decimal)json.GetJsonValue("money_" + dr["SN"].ToString(), 0L) / 100;
                    info.Year = dt.Year;
                    info.Month = dt.Month;
                    listInfo.Add(info);
                }
            }

            LvView.AddObjects(listInfo);
            UpdateTime();
        }
        void UpdateTime()
        {
            IList rows = LvView.ObjectsList;
            decimal moneys = 0;
            for (int i = 0; i < rows.Count; i++)
            {
                MonthYuce_Info2 info = (MonthYuce_Info2)rows[i];
                moneys += info.Money;
            }
            // The total is static, so other code can see it, and it is overwritten on every
            // recount.
            MonthYuce_Info.TotalMoney = moneys;
            LblTotalMoney.Text = moneys.ToNString("0.00") + "元";
            // Redraws the rows so that edited amounts appear.
            LvView.RefreshObjects(rows);
        }


        private void LvView_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            MonthYuce_Info2 p = ((MonthYuce_Info2)e.RowObject);
            // A cancelled edit (Escape) keeps the amount.
            if (p == null || e.Cancel)
            {
                return;
            }

            // The edited text is converted to a decimal, and then the total is recounted.
            p.Money = e.NewValue.ToDecimal();
            UpdateTime();
        }

        string GetJson()
        {
            Newtonsoft.Json.Linq.JObject jo = new Newtonsoft.Json.Linq.JObject();
            IList rows = LvView.ObjectsList;
            string rdList = "";
            for (int i = 0; i < rows.Count; i++)
            {
                MonthYuce_Info2 info = (MonthYuce_Info2)rows[i];
                rdList += info.RDSN + "|";
                // This reverses the load step, so 12.34 is stored as 1234. rd_list joins the SNs
                // with a "|" after each one, for example "A1|B2|".
                jo.Add("money_" + info.RDSN, (info.Money * 100).ToInt64());
            }
            jo.Add("rd_list", rdList);
            return jo.ToString();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Json and Des are escaped so their characters survive inside the form-encoded
            // argument string.
            string args = "api=" + APIName + "&model_type=edit&id=" + selectId + "&isadd=" + IsAdd.ToString()
            + "&Year=" + dateTimePicker1.Value.Year.ToString()
            + "&Month=" + dateTimePicker1.Value.Month.ToString()
            + "&Json=" + WebDecode.Escape(GetJson()) + "&Des=" + WebDecode.Escape(TxtDes.Text);

            var result = API.PostUser(args);
            if (result.IsOK == false)
            {
                // On failure the dialog stays open, so the user can try again.
                API.ErrorJson(result);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void FrmAddMonthYuce_Load(object sender, EventArgs e)
        {

        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            // Rebuilds the rows for the new month, which drops any edits that were not saved.
            GetInfo(dateTimePicker1.Value, selectId);
        }
    }
    /// <summary>
    /// One list row: an RD, its amount in currency units, and the year and month it belongs to.
    /// </summary>
    public class MonthYuce_Info2
    {
        public string RDSN { get; set; } = "";
        public string RDName { get; set; } = "";
        decimal money = 0;

        public decimal Money { get => money; set => money = value; }
        public int Year { get; set; } = 0;
        public int Month { get; set; } = 0;
    }
}
