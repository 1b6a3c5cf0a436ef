/*
 * Builds a monthly HTML table that splits each person's R&D hours and wage cost across the R&D
 * projects active in the report month. The Html getter does all the work: it fetches projects,
 * attendance and wage rows through API.PostUser, then emits three header rows, one row per person
 * and a totals row. The project codes kept in rds fix both the number and the order of the
 * per-project columns in every row. Per-project hour and money sums build up across the person
 * rows and feed the totals row. The table head is prepended last and the foot appended, so the
 * returned string is a complete table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using ZenriLia.Config;
using ZenriLia.OTools;
using Newtonsoft.Json.Linq;
using ryCommon;

// ReSharper disable once CheckNamespace
namespace ZenriLia.DbOp.Mdi
{
	public class GZFP_Report : IReport
	{
		public string      Id            { get; } = nameof(GZFP_Report);
		public string      Name          { get; } = "工资分配表";
		public ReportType  Type          { get; } = ReportType.Month;
		public DateTime    ReportDt      { get; set; } = DateTime.Now;

		public string Html
		{
			get
			{
				// The report covers the month holding ReportDt, from its start up to the start of
				// the next month.
				DateTime sttm = ryCommon.RyDate.GetMonthStart(ReportDt); 
				DateTime endtm = sttm.AddMonths(1);
				int w1 = 70;

				PostResult rt = API.PostUser("api=RDView&model_type=getlist&name=&getall=1");
				List<string> rds = new List<string>();
				List<string> rdNames = new List<string>();

				// This runs before any rows are built, ahead of the API.GetPerson lookups made for
				// each attendance row.
				API.GetAllPersons();

				if (rt.IsOK)
				{
					DataTable dt = rt.List;
					for (int i = 0; i < dt.Rows.Count; i++)
					{
						DataRow dr = dt.Rows[i];
						DateTime rdStart = dr["starttime"].ToInt64().ToDateTime();
						DateTime rdEnd = dr["endtime"].ToInt64().ToDateTime().AddDays(1);
						// Only projects that API.IsIn places within the month become columns. rds
						// and rdNames stay index-aligned, so the code, name and column order always
						// match.
						if (API.IsIn(sttm, endtm, rdStart, rdEnd))
						{
							rds.Add(dr["SN"].ToString());
							rdNames.Add(dr["Name"].ToString());
						}
					}
				}

				int tableWidth = 0;
				// The count matches the cells in each data row: 5 identity cells, 4 hour cells,
				// rds.Count project hours, 4 money cells, rds.Count project money and a remark.
				// With 3 projects that is 20 columns.
				int colCount = 7 + 7 + rds.Count * 2;
				// Each header cell's width is added to tableWidth, so with n projects the table is
				// 1585 + 140n px wide; for n = 3 that is 2005 px.
				int wid = 0;

				string html = "";
				html += "\n		<tr>";
				wid = 55;
				html += RyHtml.GetTableTdByRow(wid, "序号", 3, Color.Black, Color.White);
				tableWidth += wid;
				wid = 100;
				html += RyHtml.GetTableTdByRow(wid, "姓名", 3, Color.Black, Color.White);
				tableWidth += wid;
				wid = 250;
				html += RyHtml.GetTableTdByRow(wid, "身份证号码", 3, Color.Black, Color.White);
				tableWidth += wid;
				wid = 100;
				html += RyHtml.GetTableTdByRow(wid, "岗位", 3, Color.Black, Color.White);
				tableWidth += wid;
				wid = 100;
				html += RyHtml.GetTableTdByRow(wid, "出勤天数", 3, Color.Black, Color.White);
				tableWidth += wid;
				wid = 440 + rds.Count * w1;
				// The 4 + rds.Count passed here equals the cells under this heading in the next
				// row: actual hours, a two-cell first-level block, R&D hours and rds.Count
				// second-level cells.
				html += RyHtml.GetTableTdByCol(wid, "工时分配", 4 + rds.Count, Color.Black, Color.White);
				tableWidth += wid;
				wid = 440 + rds.Count * w1;
				html += RyHtml.GetTableTdByCol(wid, "费用分配", 4 + rds.Count, Color.Black, Color.White);
				tableWidth += wid;
				wid = 100;
				html += RyHtml.GetTableTdByRow(100, "备注", 3, Color.Black, Color.White);
				tableWidth += wid;
				html += "\n		</tr>";
				html += "\n		<tr>";
				html += RyHtml.GetTableTdByRow(120, "本月实际工时", 2, Color.Black, Color.White);
				html += RyHtml.GetTableTdByCol(200, "一级分配", 2, Color.Black, Color.White);
				html += RyHtml.GetTableTdByRow(120, "本月研发工时", 2, Color.Black, Color.White);
				html += RyHtml.GetTableTdByCol(0, "二级分配", rds.Count, Color.Black, Color.White);
				html += RyHtml.GetTableTdByRow(120, "本月实际费用", 2, Color.Black, Color.White);
				html += RyHtml.GetTableTdByCol(200, "一级分配", 2, Color.Black, Color.White);
				html += RyHtml.GetTableTdByRow(120, "本月研发费用", 2, Color.Black, Color.White);
				html += RyHtml.GetTableTdByCol(0, "二级分配", rds.Count, Color.Black, Color.White);
				html += "\n		</tr>";
				html += "\n		<tr>";
				html += RyHtml.GetTableTd(120, "研发活动", Color.Black, Color.White);
				html += RyHtml.GetTableTd(80, "比例", Color.Black, Color.White);
				// Project names come out in rds order, so they line up with the value cells
				// written later in each person row.
				for (int i = 0; i < rdNames.Count; i++)
				{
					html += RyHtml.GetTableTd(w1, rdNames[i], Color.Black, Color.White);
				}
				html += RyHtml.GetTableTd(120, "研发活动", Color.Black, Color.White);
				html += RyHtml.GetTableTd(80, "比例", Color.Black, Color.White);
				for (int i = 0; i < rdNames.Count; i++)
				{
					html += RyHtml.GetTableTd(w1, rdNames[i], Color.Black, Color.White);
				}
				html += "\n		</tr>";

				PostResult kqrt = API.PostUser("api=KqView&model_type=getlist&name=&getall=1&year="+sttm.Year+"&month="+sttm.Month);
				PostResult gzrt = API.PostUser("api=WageView&model_type=getlist&getall=1&year=" + sttm.Year + "&month=" + sttm.Month);

				// If either request fails, the table has only its headers, with no person or
				// totals rows.
				if (kqrt.IsOK && gzrt.IsOK)
				{
					DataTable dtgz = gzrt.List;
					Dictionary<int, GZInfo> gzs = new Dictionary<int, GZInfo>();
					for (int i = 0; i < dtgz.Rows.Count; i++)
					{
						DataRow dr = dtgz.Rows[i];
						// Rows are keyed by personid, so a later wage row for the same person
						// replaces an earlier one.
						gzs[dr["personid"].ToInt()] = new GZInfo()
						{
							Id = dr["id"].ToInt(),
							mwage = dr["mwage"].ToInt64(),
							mshebao = dr["mshebao"].ToInt64(),
							mgjj = dr["mgjj"].ToInt64()
						};
					}

					int xh = 0;
					DataTable dtkq = kqrt.List;
					Dictionary<string, decimal> rdHours = new Dictionary<string, decimal>();
					Dictionary<string, decimal> rdMoney = new Dictionary<string, decimal>();
					decimal totalWorkHours = 0;
					decimal totalYfHours = 0;
					for (int i = 0; i < dtkq.Rows.Count; i++)
					{
						DataRow dr = dtkq.Rows[i];
						int personId = dr["personId"].ToInt();
						PersonInfo person = API.GetPerson(personId);
						decimal workHours = dr["work_hours"].ToDecimal();
						decimal yfHours = dr["yf_hours"].ToDecimal();
						// People with no R&D hours get no row, no sequence number, and add nothing
						// to the totals.
						if (yfHours == 0)
						{
							continue;
						}
						xh++;
						totalWorkHours += workHours;
						totalYfHours += yfHours;
						// A zero workHours gives a ratio of 0 instead of dividing by zero. With
						// 160 work hours and 120 R&D hours the ratio is 0.75 and shows as 75.00%.
						decimal ratio = workHours == 0 ? 0 : yfHours / workHours;
						html += "\n		<tr>";
						html += RyHtml.GetTableTd(0, xh.ToString(), Color.Black, Color.White);
						// A person that API.GetPerson returns without a name is shown with a
						// placeholder text.
						html += RyHtml.GetTableTd(0, person.Name == null ? "人员已删除" : person.Name, Color.Black, Color.White);
						html += RyHtml.GetTableTd(0, person.IDCard, Color.Black, Color.White);
						html += RyHtml.GetTableTd(0, person.Position, Color.Black, Color.White);
						html += RyHtml.GetTableTd(0, dr["work_days"].ToString(), Color.Black, Color.White);
						html += RyHtml.GetTableTd(0, workHours.ToNString("0.00"), Color.Black, Color.White);
						html += RyHtml.GetTableTd(0, yfHours.ToNString("0.00"), Color.Black, Color.White);
						html += RyHtml.GetTableTd(0, (ratio * 100).ToNString("0.00") + "%", Color.Black, Color.White);
						html += RyHtml.GetTableTd(0, workHours.ToNString("0.00"), Color.Black, Color.White);

						// rd_json holds objects with rdsn and hours. If a code repeats, the last
						// entry wins. Codes not in rds are parsed but never shown.
						JArray rdJson = JArray.Parse(dr["rd_json"].ToString());
						Dictionary<string, decimal> personRdHours = new Dictionary<string, decimal>();
						for (int j = 0; j < rdJson.Count; j++)
						{
							personRdHours[rdJson[j]["rdsn"].ToString()] = rdJson[j]["hours"].ToDecimal();
						}
						// Every project in rds gets a cell, with "0" where the person logged no
						// hours, so the row width stays fixed.
						for (int j = 0; j < rds.Count; j++)
						{
							string sn = rds[j];
							if (personRdHours.ContainsKey(sn))
							{
								if (!rdHours.ContainsKey(sn))
								{
									rdHours[sn] = personRdHours[sn];
								}
								else
								{
									rdHours[sn] += personRdHours[sn];
								}
								html += RyHtml.GetTableTd(0, personRdHours[sn].ToNString("0.00"), Color.Black, Color.White);
							}
							else
							{
								html += RyHtml.GetTableTd(0, "0", Color.Black, Color.White);
							}
						}

						// A person with no wage row falls back to a fresh GZInfo, so their amounts
						// come from its defaults.
						GZInfo gz = new GZInfo();
						if (gzs.ContainsKey(personId))
						{
							gz = gzs[personId];
						}
						html += RyHtml.GetTableTd(0, gz.mwage_money.ToNString("0.00"), Color.Black, Color.White);
						html += RyHtml.GetTableTd(0, (ratio * gz.mwage_money).ToNString("0.00"), Color.Black, Color.White);
						html += RyHtml.GetTableTd(0, (ratio * 100).ToNString("0.00") + "%", Color.Black, Color.White);
						html += RyHtml.GetTableTd(0, (ratio * gz.mwage_money).ToNString("0.00"), Color.Black, Color.White);
						for (int j = 0; j < rds.Count; j++)
						{
							string sn = rds[j];
							if (personRdHours.ContainsKey(sn))
							{
								decimal hours = personRdHours[sn];
								// Money is split in proportion to each project's share of the
								// person's R&D hours. With 6000 wage money, 30 project hours and
								// 120 R&D hours, the project gets 1500. yfHours is nonzero here
								// because zero rows were skipped above.
								decimal money = gz.mwage_money * hours / yfHours;
								if (!rdMoney.ContainsKey(sn))
								{
									rdMoney[sn] = money;
								}
								else
								{
									rdMoney[sn] += money;
								}
								html += RyHtml.GetTableTd(0, yfHours == 0 ? "0" : money.ToNString("0.00"), Color.Black, Color.White);
							}
							else
							{
								html += RyHtml.GetTableTd(0, "0", Color.Black, Color.White);
							}
						}
						html += RyHtml.GetTableTd(0, dr["Des"].ToString(), Color.Black, Color.White);
						html += "\n		</tr>";
					}

					// The totals row keeps the same 14 + 2n cell layout as the data rows. Blank
					// cells stand where no sum is shown.
					html += "\n		<tr>";
					html += RyHtml.GetTableTd(0, "合计", Color.Black, Color.White);
					html += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
					html += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
					html += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
					html += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
					html += RyHtml.GetTableTd(0, totalWorkHours.ToString(), Color.Black, Color.White);
					html += RyHtml.GetTableTd(0, totalYfHours.ToString(), Color.Black, Color.White);
					html += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
					html += RyHtml.GetTableTd(0, totalWorkHours.ToString(), Color.Black, Color.White);
					for (int i = 0; i < rds.Count; i++)
					{
						string sn = rds[i];
						// A project that no person logged hours on shows 0.00 instead of failing
						// the dictionary lookup.
						decimal hours = rdHours.ContainsKey(sn) ? rdHours[sn] : 0;
						html += RyHtml.GetTableTd(0, hours.ToNString("0.00"), Color.Black, Color.White);
					}
					html += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
					html += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
					html += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
					html += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
					for (int i = 0; i < rds.Count; i++)
					{
						string sn = rds[i];
						decimal money = rdMoney.ContainsKey(sn) ? rdMoney[sn] : 0;
						html += RyHtml.GetTableTd(0, money.ToNString("0.00"), Color.Black, Color.White);
					}
					html += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
					html += "\n		</tr>";
				}

				// The title carries the report month, and the column count and pixel width come
				// from the header built above.
				html = RyHtml.GetTableHead("研发部门工时汇总登记工资费用分配表（" + sttm.ToString("yyyy年MM月") + "）", colCount, tableWidth + "px") + "\n" + html;
				html += RyHtml.GetTableFoot();

				return html;
			}
		}
	}
}
