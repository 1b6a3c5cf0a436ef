/*
 * Builds a monthly HTML report of R&D expense allocation vouchers from server data. Reading Html
 * takes the month of ReportDt and posts several API calls, rebuilding the string on each read. It
 * fetches the month's account book entries and the month's R&D personnel list, then emits one
 * table per entry. Each table splits the entry's amount across the entry's R&D projects in
 * proportion to each project's value returned by GetYFHour.
 */
using ZenriLia.Config;
using ryCommon;
using RyWeb;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZenriLia.DbOp.Mdi
{
    /// <summary>
    /// A report of type Month whose only output is the Html string; ReportDt selects the month and
    /// can be set before reading Html.
    /// </summary>
    public class AccountBookFP_Report : IReport
    {
        public string Id { get; } = "AccountBookFP_Report";
        public string Name { get; } = "记账分配表";
        public ReportType Type { get; } = ReportType.Month;

        public DateTime ReportDt { get; set; } = DateTime.Now;

        public string Html
        {
            get
            {
                // The range is half-open from the first instant of the month to the first instant
                // of the next month, and both ends are sent as Int64 values.
                DateTime st = ReportDt.GetMonthStart();
                DateTime end = st.AddMonths(1);
                string str = "";
                int labelColCount = 4;
                List<string> ry_list = new List<string>();
                PostResult pr = API.PostUser("api=AccountBook&model_type=getlist&getall=1&starttime="+st.ToInt64().ToString()+"&endtime="+end.ToInt64().ToString());
                // If the entry list call fails, no tables are built and an empty string is
                // returned.
                if (pr.IsOK)
                {
                    // The first column of every row from UseRDList is joined with "、" into one
                    // string, which is shown in each table's project cell. If that call fails,
                    // names stays empty but the tables are still built.
                    string names = "";
                    PostResult pr1 = API.PostUser("api=UseRDList&year="+st.Year.ToString()+"&month="+st.Month.ToString());
                    if (pr1.IsOK)
                    {
                        DataTable dt1 = pr1.List;
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            DataRow dr = dt1.Rows[i];
                            if(names.Length>0)
                            {
                                names += "、";
                            }
                            names += dr[0].ToString();
                            ry_list.Add(dr[0].ToString());
                        }
                    }
                    DataTable dt = pr.List;
                    //研发
                    Dictionary<string, string> rd_list = API.GetRDList();
                    // Each account book row produces its own voucher block, which is appended to
                    // str in row order.
                    for (int i=0;i< dt.Rows.Count;i++)
                    {
                        // w_td100 adds up the widths of the first three header cells (250 + 250 +
                        // 100 = 600). The 150 width of the last cell is not added, and the table
                        // head is sized to w_td100 + 100, which is 700px.
                        int w_td100 = 0;
                        int w = 0;
                        DataRow dr = dt.Rows[i];
                        string mid_str = "\n\t\t<tr>";
                        w = 250;
                        mid_str += RyHtml.GetTableTdByCol(w, "分配部门：研发部", 2);
                        w_td100 += w;
                        w = 250;
                        mid_str += RyHtml.GetTableTdByCol(w, "日期："+ dr["UseTime"].ToInt64().ToDateTime().ToString("yyyy年MM月dd日"), 3);
                        w_td100 += w;
                        w = 100;
                        mid_str += RyHtml.GetTableTd(w, "");
                        w_td100 += w;
                        w = 150;
                        mid_str += RyHtml.GetTableTd(w, "单据及附件     页");
                        mid_str += "\n\t\t</tr>";
                        // The serial is the month as yyyyMM followed by the 1-based row index
                        // padded to three digits, so the third entry of a month ends in "003".
                        str += "<br/>\t凭证号:"+dr["SN"].ToString()+"<br/><p>" + RyHtml.GetTableHead((w_td100+100).ToString()+"px") + "\n\t\t<tr>"+RyHtml.GetTableTdByCol(w_td100, "研 发 费 用 专 项 报 账 分 配 表", 6)+ RyHtml.GetTableTd("70px", "NO."+st.ToString("yyyyMM")+(i+1).ToString("000")) + "\n\t\t</tr>" + mid_str;
                        str += "\n\t\t<tr>";
                        str += RyHtml.GetTableTdByCol(0, "栏    目", 2);
                        str += RyHtml.GetTableTdByCol(0, "金    额", 2);
                        // These two cells span two rows, so the next row needs only four cells to
                        // fill the table's seven columns (2 + 3 + 1 + 1 in the header).
                        str += RyHtml.GetTableTdByRow(0, "费用种类", 2);
                        str += RyHtml.GetTableTdByRowCol("", "【其他费用】", 2, 2);
                        str += "\n\t\t</tr>";
                        str += "\n\t\t<tr style=\"height:30px\">";
                        str += RyHtml.GetTableTdByCol(0, dr["aType"].ToString(), 2);
                        // Money is read as an integer in hundredths and its sign is dropped, so
                        // -12345 becomes 123.45.
                        decimal mon1 = (decimal)Math.Abs(dr["Money"].ToInt64())/100;
                        str += RyHtml.GetTableTdByCol(0, mon1.ToNString("0.00"), 2);
                        str += "\n\t\t</tr>";
                        // Three filler rows follow. The project label and the names cell span rows
                        // k=1 and k=2, which is why k=2 adds no label cells. The approval cells
                        // added at k=3 span two rows and so also cover the total row below.
                        for (int k=1;k<4;k++)
                        {
                            str += "\n\t\t<tr style=\"height:30px\">";
                            str += RyHtml.GetTableTdByCol(0, "   ", 2);
                            str += RyHtml.GetTableTdByCol(0, "   ", 2);
                            if(k==1)
                            {
                                str += RyHtml.GetTableTdByRow(0, "相关项目", labelColCount - 2);
                                str += RyHtml.GetTableTdByRowCol("", names, labelColCount - 2, 2);
                            }
                            else if(k==3)
                            {
                                str += RyHtml.GetTableTdByRow(0, "领导审批", 2);
                                str += RyHtml.GetTableTdByRowCol("", "", 2, 2);
                            }
                            str += "\n\t\t</tr>";
                        }
                        str += "\n\t\t<tr>";
                        str += RyHtml.GetTableTdByCol(0, "合计", 2);
                        str += RyHtml.GetTableTdByCol(0, mon1.ToNString("0.00"), 2);
                        str += "\n\t\t</tr>";
                        str += "\n\t\t<tr>";
                        str += RyHtml.GetTableTdByCol(0, "待分摊金额大写："+ API.CmycurD(mon1), 5);
                        str += RyHtml.GetTableTdByCol(0, "待分摊金额小写：" + mon1.ToNString("0.00"), 2);
                        str += "\n\t\t</tr>";
                        str += "\n\t\t<tr>";
                        str += RyHtml.GetTableTd(0, "");
                        str += RyHtml.GetTableTdByCol(0, "研发专项费用-分配过程", 5);
                        str += RyHtml.GetTableTd(0, "单位：元");
                        str += "\n\t\t</tr>";
                        str += "\n\t\t<tr>";
                        str += RyHtml.GetTableTd(0, "研究开发项目");
                        str += RyHtml.GetTableTdByCol(0, "相关项目总工时", 2);
                        str += RyHtml.GetTableTdByCol(0, "项目工时占比", 2);
                        str += RyHtml.GetTableTd(0, "二级费用分配金额");
                        str += RyHtml.GetTableTd(0, "备注");
                        str += "\n\t\t</tr>";
                        Dictionary<string, decimal> nameMoney = new Dictionary<string, decimal>();
                        decimal sum = 0;
                        //研发项目
                        string[] rds = dr["RD_list"].ToString().Split(';');
                        for(int j=0;j< rds.Length;j++)
                        {
                            string sn = rds[j];
                            if (sn.Length <= 0)
                                continue;
                            PostResult pr2 = API.PostUser("api=GetYFHour&rd_sn=" + WebDecode.UrlEncode(sn) + "&year=" + st.Year.ToString() + "&month=" + st.Month.ToString());
                            decimal mon = 0;
                            if (pr2.IsOK)
                            {
                                mon = pr2.Get("datas", "0").ToDecimal();
                            }
                            sum += mon;
                            nameMoney[sn] = mon;
                        }
                        // When a serial is missing from API.GetRDList, the serial itself is used
                        // as the display name.
                        List<CLMXQK_Report.RDMoney> ls = new List<CLMXQK_Report.RDMoney>();
                        foreach (var kv in nameMoney)
                        {
                            ls.Add(new CLMXQK_Report.RDMoney()
                            {
                                SN = kv.Key,
                                Name = rd_list.ContainsKey(kv.Key) ? rd_list[kv.Key] : kv.Key,
                                Money = kv.Value

                            });
                        }
                        // Rows are sorted by serial, so their order does not depend on the order
                        // in RD_list.
                        ls = ls.OrderBy(a=>a.SN).ToList();
                        for (int j = 0; j < ls.Count; j++)
                        {
                            CLMXQK_Report.RDMoney rdmon = ls[j];
                            str += "\n\t\t<tr>";
                            str += RyHtml.GetTableTd(0, rdmon.Name);
                            str += RyHtml.GetTableTdByCol(0, rdmon.Money.ToNString("0.00"), 2);
                            // Each project's share is its value divided by the total, or 0 when
                            // the total is 0. For example, values 30 and 10 give shares of 75% and
                            // 25%, so an amount of 100.00 allocates 75.00 and 25.00.
                            decimal p = sum == 0 ? 0 : rdmon.Money/sum;
                            str += RyHtml.GetTableTdByCol(0, (p*100).ToNString("0.00") + '%', 2);
                            str += RyHtml.GetTableTd(0, (mon1 * p).ToNString("0.00"));
                            str += RyHtml.GetTableTd(0, "");
                            str += "\n\t\t</tr>";
                        }
                        // The total row prints the summed values and the full amount with a fixed
                        // "100%". It does not add up the rounded per-row figures.
                        str += "\n\t\t<tr>";
                        str += RyHtml.GetTableTd(0, "合计");
                        str += RyHtml.GetTableTdByCol(0, sum.ToNString("0.00"), 2);
                        str += RyHtml.GetTableTdByCol(0, "100%", 2);
                        str += RyHtml.GetTableTd(0, mon1.ToNString("0.00"));
                        str += RyHtml.GetTableTd(0, "");
                        str += "\n\t\t</tr>";
                        str += "\n\t\t<tr>";
                        str += RyHtml.GetTableTd("", "会计主管：");
                        str += RyHtml.GetTableTdByCol(0, "复核人：", 2);
                        str += RyHtml.GetTableTdByCol(0, "出纳：", 2);
                        str += RyHtml.GetTableTd(0, "");
                        str += RyHtml.GetTableTd("", "会计：");
                        str += "\n\t\t</tr>";
                        str += RyHtml.GetTableFoot() +"</p>";
                    }
                }
                return str;
            }
        }
    }
}
