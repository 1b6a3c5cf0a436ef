/*
 * Builds a month's stock-out report as HTML, with fresh server data fetched on every read of Html.
 * For the month that contains ReportDt, it requests the RDView list and the CLView stock-out rows
 * from the first of that month up to the first of the next. For each calendar day it then emits
 * sheets of at most five item rows. The day's first sheets list each record's quantity and money
 * minus the parts its JSON splits out. Further sheets list those parts, grouped by the RDView row
 * whose SN they carry. GetTableHeader and GetTableFooter wrap every sheet, and one page counter
 * shared across the whole month numbers the sheets.
 */
using ryCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Schema;

namespace ZenriLia.DbOp.Mdi
{
    /// <summary>
    /// Report exposed through Config.IReport. Its only settable state is ReportDt, so Html depends
    /// on that date and on whatever the server returns at the moment it is read.
    /// </summary>
    public class CHUKU_Report : Config.IReport
    {
        public string Id { get; } = "CHUKU_Report";

        public string Name { get; } = "出库单2";

        /// <summary>
        /// Matches how Html works: it ignores ReportDt's day and time of day and always covers the
        /// whole calendar month.
        /// </summary>
        public Config.ReportType Type { get;  } = Config.ReportType.Month;

        public string Html
        {
            get
            {
                // start is midnight on the 1st and end is the 1st of the next month, used as an
                // exclusive bound. AddMonths moves December to January of the following year.
                DateTime start = new DateTime(ReportDt.Year, ReportDt.Month, 1);
                DateTime end = start.AddMonths(1);
                // Every GetTableHeader call fills both of these. Only total_width is read
                // afterwards, to set each sheet's pixel width (always 610).
                int total_width = 0;
                string html = "";
                int this_col_width = 0;
                {
                    // The RDView rows supply the SN values and the starttime/endtime windows that
                    // drive the second pass of each day.
                    PostResult posts = API.PostUser("api=RDView&model_type=getlist&name=&getall=1");
                    PostResult ycs = API.PostUser("api=YearYuce&model_type=getlist&name=&year=" + start.Year);
                    Json ycj = null;
                    if (ycs.IsOK)
                    {
                        DataTable dt = ycs.List;
                        if (dt.Rows.Count > 0)
                        {
                            ycj = new Json(dt.Rows[0]["Json"].ToString());
                        }
                    }
                    if (ycj == null)
                    {
                        ycj = new Json();
                    }
                    // Both bounds use ryCommon's DateTime ToInt64, and UseTime is read back with
                    // ToDateTime. Rows are therefore matched to days by calendar date, not by the
                    // raw number.
                    PostResult res = API.PostUser("api=CLView&model_type=getlist&starttime=" + start.ToInt64() + "&endtime=" + end.ToInt64() + "&getall=1");
                    // If either request fails, the property returns an empty string instead of a
                    // partial report.
                    if (posts.IsOK && res.IsOK)
                    {
                        DataTable list = posts.List;
                        DataTable ckdt = res.List;
                        // page is never reset between days, so sheet numbers keep counting up
                        // through the month while the date prefix changes. For example, if earlier
                        // days produced three sheets, the next day's first sheet ends in "0004".
                        int page = 0;
                        // zj is the money subtotal of the sheet being built. It is cleared after
                        // each 合计 row so that no sheet carries another sheet's total.
                        decimal zj = 0;

                        //单据
                        for (int day = 0; day < end.AddDays(-1).Day; day++)
                        {
                            // end.AddDays(-1).Day is the month's length, so day runs from 0 to
                            // length-1 and now visits every date of the month once.
                            DateTime now = start.AddDays(day);
                            string detail = "";
                            // zs is both the row number shown in the 序号 column and the count that
                            // triggers a sheet break at five.
                            int zs = 0;
                            for (int j = 0; j < ckdt.Rows.Count; j++)
                            {
                                DataRow rd = ckdt.Rows[j];
                                // Each day scans all stock-out rows and skips those whose UseTime
                                // falls on another date, so every row is listed only on its own
                                // day.
                                if (rd["UseTime"].ToInt64().ToDateTime().Date != now.Date)
                                {
                                    continue;
                                }
                                zs++;
                                // TotalMoney is stored in hundredths and Count in ten-thousandths,
                                // which is why money is divided by 100 and quantities by 10000
                                // everywhere below.
                                decimal totalm = rd["TotalMoney"].ToInt64() / 100m;

                                // dj is the unit price in hundredths. Example: TotalMoney 12345
                                // gives 123.45, and Count 50000 is 5 units; 123.45*10000/50000 =
                                // 24.69, and times 100 gives dj = 2469.
                                long dj = ((totalm * 10000 / rd["Count"].ToInt64()) * 100).ToInt64();
                                // A non-empty json column holds an array of split parts, each with
                                // a Count in ten-thousandths and an SN. Those parts are priced at
                                // dj and taken out of this row's figures.
                                if (rd["json"].ToString().Length > 0)
                                {
                                    var jarr = Newtonsoft.Json.Linq.JArray.Parse(rd["json"].ToString());
                                    long sjc = 0;
                                    decimal zj2 = 0;
                                    for (int childi = 0; childi < jarr.Count; childi++)
                                    {
                                        var childrd = jarr[childi];
                                        sjc += childrd.GetValue("Count", 0L);
                                        // Continuing the example, a part with Count 20000 adds
                                        // 20000 to sjc and 2 × 24.69 = 49.38 to zj2.
                                        zj2 += childrd.GetValue("Count", 0L) / 10000m * (dj / 100m);
                                    }
                                    // Only the remainder goes into this sheet's subtotal. Money
                                    // assigned to parts is counted later, on the SN sheets of the
                                    // second pass.
                                    zj += rd["TotalMoney"].ToInt64() / 100m - zj2;
                                    detail += "\n\t\t<tr>";
                                    detail += Config.RyHtml.GetTableTdByRow(0, zs.ToString(), 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, rd["name"].ToString(), 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, rd["Unit"].ToString(), 1, Color.Black, Color.White);
                                    // Shows the quantity left after the parts. In the example this
                                    // is (50000-20000)/10000 = 3.00, and the money column shows
                                    // 123.45-49.38 = 74.07.
                                    detail += Config.RyHtml.GetTableTdByRow(0, ((rd["Count"].ToInt64() - sjc) / 10000m).ToNString("0.00"), 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, (rd["TotalMoney"].ToInt64() / 100m - zj2).ToNString("0.00"), 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                    detail += "\n\t\t</tr>";
                                }
                                else
                                {
                                    // A row without parts contributes its whole quantity and money
                                    // to this sheet.
                                    zj += rd["TotalMoney"].ToInt64() / 100m;
                                    detail += "\n\t\t<tr>";
                                    detail += Config.RyHtml.GetTableTdByRow(0, zs.ToString(), 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, rd["name"].ToString(), 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, rd["Unit"].ToString(), 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, (rd["Count"].ToInt64() / 10000m).ToNString("0.00"), 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, (rd["TotalMoney"].ToInt64() / 100m).ToNString("0.00"), 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                    detail += "\n\t\t</tr>";
                                }
                                // The fifth item row closes the sheet. It adds a 合计 row with zj,
                                // then the footer, and only then puts the title, the header and
                                // these rows into html.
                                if (zs == 5)
                                {
                                    zs = 0;
                                    page++;
                                    detail += "\n\t\t<tr>";
                                    detail += Config.RyHtml.GetTableTdByRow(0, "合计", 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, zj.ToNString("0.00"), 1, Color.Black, Color.White);
                                    detail += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                    detail += "\n\t\t</tr>";
                                    zj = 0;
                                    // GetTableFooter ends with GetTableFoot, so each sheet is a
                                    // finished table followed by a line break. The title and
                                    // header are added to html before detail so they appear on
                                    // top.
                                    detail += GetTableFooter() + "<br/>";
                                    // The sheet number is the day as yyyyMMdd followed by page
                                    // padded to four digits; page 12 becomes "0012". The second
                                    // header cell shows the fixed text 生产车间.
                                    string table_head = GetTableHeader(Public_Config.CompanyName, "生产车间", now.ToString("yyyy-MM-dd"), now.ToString("yyyyMMdd") + page.ToString("0000"), out total_width, ref this_col_width);
                                    html += Config.RyHtml.GetTableHead(Public_Config.CompanyName + "出库单", 6, total_width + "px");
                                    html += table_head;
                                    html += detail;
                                    detail = "";
                                }
                            }
                            // Closes the day's last, partly filled sheet. A day with no matching
                            // rows produces nothing in this pass.
                            if (zs > 0)
                            {
                                page++;
                                detail += "\n\t\t<tr>";
                                detail += Config.RyHtml.GetTableTdByRow(0, "合计", 1, Color.Black, Color.White);
                                detail += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                detail += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                detail += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                detail += Config.RyHtml.GetTableTdByRow(0, zj.ToNString("0.00"), 1, Color.Black, Color.White);
                                detail += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                detail += "\n\t\t</tr>";
                                zj = 0;
                                detail += GetTableFooter() + "<br/>";
                                string table_head = GetTableHeader(Public_Config.CompanyName, "生产车间", now.ToString("yyyy-MM-dd"), now.ToString("yyyyMMdd") + page.ToString("0000"), out total_width, ref this_col_width);
                                html += Config.RyHtml.GetTableHead(Public_Config.CompanyName + "出库单", 6, total_width + "px");
                                html += table_head;
                                html += detail;
                            }
                            // Starts the SN sheets with an empty subtotal.
                            zj = 0;

                            //生产
                            for (int i = 0; i < list.Rows.Count; i++)
                            {
                                // Second pass: for each RDView row, list the day's split parts
                                // whose SN equals that row's SN, on sheets headed with that SN.
                                DataRow cpck = list.Rows[i];
                                string detailx = "";
                                DateTime d1 = cpck["starttime"].ToInt64().ToDateTime();
                                // The window's end is moved one day past endtime, so the last date
                                // is covered in full when the window is handed to API.IsIn.
                                DateTime d2 = cpck["endtime"].ToInt64().ToDateTime().AddDays(1);

                                // ccr is local to each RDView row. Its sheets are numbered from 1
                                // and break at five independently of the first pass.
                                int ccr = 0;
                                // The day's rows are searched only for RDView rows that API.IsIn
                                // accepts for the month's start and end against this window. Other
                                // RDView rows produce no sheet.
                                if (API.IsIn(start, end, d1, d2))
                                {
                                    for (int j = 0; j < ckdt.Rows.Count; j++)
                                    {
                                        DataRow rd = ckdt.Rows[j];
                                        if (rd["UseTime"].ToInt64().ToDateTime().Date != now.Date)
                                        {
                                            continue;
                                        }
                                        // Rows without json have no parts, and the first pass
                                        // already listed them in full.
                                        if (rd["json"].ToString().Length > 0)
                                        {
                                            var jarr = Newtonsoft.Json.Linq.JArray.Parse(rd["json"].ToString());
                                            for (int childi = 0; childi < jarr.Count; childi++)
                                            {
                                                var childrd = jarr[childi];
                                                string sn = childrd.GetValue("SN", "");
                                                // Parts carrying another SN are skipped here. They
                                                // appear on the sheet of each RDView row that has
                                                // their SN and passes the window check.
                                                if (sn != cpck["SN"].ToString())
                                                {
                                                    continue;
                                                }
                                                ccr++;

                                                decimal totalm = rd["TotalMoney"].ToInt64() / 100m;

                                                // This is the same unit price as the first pass, so
                                                // a part's money here equals what was subtracted
                                                // there: 2 × 24.69 = 49.38 in the earlier example.
                                                long dj = ((totalm * 10000 / rd["Count"].ToInt64()) * 100).ToInt64();

                                                zj += childrd.GetValue("Count", 0L) / 10000m * (dj / 100m);
                                                detailx += "\n\t\t<tr>";
                                                detailx += Config.RyHtml.GetTableTdByRow(0, ccr.ToString(), 1, Color.Black, Color.White);
                                                detailx += Config.RyHtml.GetTableTdByRow(0, rd["name"].ToString(), 1, Color.Black, Color.White);
                                                detailx += Config.RyHtml.GetTableTdByRow(0, rd["Unit"].ToString(), 1, Color.Black, Color.White);
                                                detailx += Config.RyHtml.GetTableTdByRow(0, (childrd.GetValue("Count", 0L) / 10000m).ToNString("0.00"), 1, Color.Black, Color.White);
                                                detailx += Config.RyHtml.GetTableTdByRow(0, (childrd.GetValue("Count", 0L) / 10000m * (dj / 100m)).ToNString("0.00"), 1, Color.Black, Color.White);
                                                detailx += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                                detailx += "\n\t\t</tr>";
                                                // Same five-row paging as the first pass. The
                                                // difference is that the header's second cell shows
                                                // the SN instead of 生产车间.
                                                if (ccr == 5)
                                                {
                                                    ccr = 0;
                                                    detailx += "\n\t\t<tr>";
                                                    detailx += Config.RyHtml.GetTableTdByRow(0, "合计", 1, Color.Black, Color.White);
                                                    detailx += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                                    detailx += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                                    detailx += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                                    detailx += Config.RyHtml.GetTableTdByRow(0, zj.ToNString("0.00"), 1, Color.Black, Color.White);
                                                    detailx += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                                    detailx += "\n\t\t</tr>";
                                                    zj = 0;
                                                    detailx += GetTableFooter() + "<br/>";
                                                    page++;
                                                    string table_head = GetTableHeader(Public_Config.CompanyName, cpck["SN"].ToString(), now.ToString("yyyy-MM-dd"), now.ToString("yyyyMMdd") + page.ToString("0000"), out total_width, ref this_col_width);
                                                    html += Config.RyHtml.GetTableHead(Public_Config.CompanyName + "出库单", 6, total_width + "px");
                                                    html += table_head;
                                                    html += detailx;
                                                    detailx = "";
                                                }
                                            }
                                        }
                                    }
                                }
                                // Closes this SN's remaining partial sheet. page keeps counting on
                                // the shared counter, so the numbers follow those of the first
                                // pass.
                                if (ccr > 0)
                                {
                                    page++;
                                    detailx += "\n\t\t<tr>";
                                    detailx += Config.RyHtml.GetTableTdByRow(0, "合计", 1, Color.Black, Color.White);
                                    detailx += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                    detailx += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                    detailx += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                    detailx += Config.RyHtml.GetTableTdByRow(0, zj.ToNString("0.00"), 1, Color.Black, Color.White);
                                    detailx += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
                                    detailx += "\n\t\t</tr>";
                                    zj = 0;
                                    detailx += GetTableFooter() + "<br/>";
                                    string table_head = GetTableHeader(Public_Config.CompanyName, cpck["SN"].ToString(), now.ToString("yyyy-MM-dd"), now.ToString("yyyyMMdd") + page.ToString("0000"), out total_width, ref this_col_width);
                                    html += Config.RyHtml.GetTableHead(Public_Config.CompanyName + "出库单", 6, total_width + "px");
                                    html += table_head;
                                    html += detailx;
                                }
                            }
                        }
                    }
                    return html;
                }
            }
        }

        /// <summary>
        /// Defaults to the current time. Set it before reading Html to report a different month.
        /// </summary>
        public DateTime ReportDt { get; set; } = DateTime.Now;

        /// <summary>
        /// Builds the three header rows of a sheet. The first row holds the date, given a span of 4
        /// through GetTableTdByCol, then a blank cell and 单号 with the number. The second holds six
        /// cells of fixed widths. The third holds the column titles. total_width returns
        /// 60+150+60+150+70+120 = 610, which the caller uses as the table width in px.
        /// this_col_width ends at 120.
        /// </summary>
        static string GetTableHeader(string title, string RDName,string time, string num, out int total_width, ref int this_col_width)
        {
            total_width = 0;
            string html = "\n\t\t<tr>";
            html += Config.RyHtml.GetTableTdByCol(0, time, 4, Color.Black, Color.White);
            html += Config.RyHtml.GetTableTdByCol(0, "", 1, Color.Black, Color.White);
            html += Config.RyHtml.GetTableTdByCol(0, "单号:"+num, 1, Color.Black, Color.White);
            html += "\n\t\t</tr>";
            html += "\n\t\t<tr>";
            // These widths are set only on the label row; the other rows pass 0 and follow its
            // column widths.
            this_col_width = 60;
            html += Config.RyHtml.GetTableTdByRow(this_col_width, "项目", 1, Color.Black, Color.White);
            total_width += this_col_width;
            this_col_width = 150;
            html += Config.RyHtml.GetTableTdByRow(this_col_width, RDName, 1, Color.Black, Color.White);
            total_width += this_col_width;
            this_col_width = 60;
            html += Config.RyHtml.GetTableTdByRow(this_col_width, "", 1, Color.Black, Color.White);
            total_width += this_col_width;
            this_col_width = 150;
            html += Config.RyHtml.GetTableTdByRow(this_col_width, "", 1, Color.Black, Color.White);
            total_width += this_col_width;
            this_col_width = 70;
            html += Config.RyHtml.GetTableTdByRow(this_col_width, "", 1, Color.Black, Color.White);
            total_width += this_col_width;
            this_col_width = 120;
            html += Config.RyHtml.GetTableTdByRow(this_col_width, "仓库：材料仓库", 1, Color.Black, Color.White);
            total_width += this_col_width;
            html += "\n\t\t</tr>";

            html += "\n\t\t<tr>";
            html += Config.RyHtml.GetTableTdByRow(0, "序号", 1, Color.Black, Color.White);
            html += Config.RyHtml.GetTableTdByRow(0, "名称", 1, Color.Black, Color.White);
            html += Config.RyHtml.GetTableTdByRow(0, "单位", 1, Color.Black, Color.White);
            html += Config.RyHtml.GetTableTdByRow(0, "数量", 1, Color.Black, Color.White);
            html += Config.RyHtml.GetTableTdByRow(0, "金额", 1, Color.Black, Color.White);
            html += Config.RyHtml.GetTableTdByRow(0, "备注", 1, Color.Black, Color.White);
            html += "\n\t\t</tr>";
            return html;
        }

        /// <summary>
        /// Builds the signature row for the person in charge, the warehouse keeper and the handler,
        /// then appends GetTableFoot. Html depends on this to finish each sheet before the next one
        /// begins.
        /// </summary>
        internal static string GetTableFooter()
        {
            string html = "\n\t\t<tr>";
            html += Config.RyHtml.GetTableTdByRow(0, "负责人： ", 1, Color.Black, Color.White);
            html += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
            html += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
            html += Config.RyHtml.GetTableTdByRow(0, " 仓管： ", 1, Color.Black, Color.White);
            html += Config.RyHtml.GetTableTdByRow(0, "", 1, Color.Black, Color.White);
            html += Config.RyHtml.GetTableTdByRow(0, " 经办人： ", 1, Color.Black, Color.White);
            html += "\n\t\t</tr>";
            html += Config.RyHtml.GetTableFoot();
            return html;
        }
    }
}
