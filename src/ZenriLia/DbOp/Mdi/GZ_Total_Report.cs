/*
 * Builds a yearly HTML table of the wage, social insurance and housing fund amounts for each
 * person, month by month, for the year of ReportDt. Two header rows are written first. The person
 * list is then fetched, and each person gets one row: a serial number, name, department name for
 * that year and 36 monthly cells. These come from a separate PersonWage request per person. The
 * final "合计" column is written blank.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using ZenriLia.Config;
using Newtonsoft.Json.Linq;
using ryCommon;

namespace ZenriLia.DbOp.Mdi
{
	/// <summary>
	/// 研发人员工资汇总
	/// </summary>
	public class GZ_Total_Report : IReport
	{
		public string Id { get; } = "GZ_Total_Report";
		public string Name { get; } = "研发人员工资汇总";
		public ReportType Type { get; } = ReportType.Year;
		public DateTime ReportDt { get; set; } = DateTime.Now;

		public string Html
		{
			get
			{
				DateTime dt = new DateTime(ReportDt.Year, 1, 1);

				int w = 70;
				int wTotal = 0;

				string table = "";

				table += "\n"
				+ "\t\t<tr>";
				w = 50;
				table += RyHtml.GetTableTdByRow(w, "序号", 2, Color.Black, Color.White);
				// The running width counts only the first header row: 50 + 100 + 100 + 12 × 180 +
				// 50 = 2460 px. The second row's 60 px cells are not added.
				wTotal += w;
				w = 100;
				table += RyHtml.GetTableTdByRow(w, "姓名", 2, Color.Black, Color.White);
				wTotal += w;
				w = 100;
				table += RyHtml.GetTableTdByRow(w, "部门", 2, Color.Black, Color.White);
				wTotal += w;
				for (int i = 0; i < 12; i++)
				{
					w = 180;
					table += RyHtml.GetTableTdByCol(w, (i + 1) + "月", 3, Color.Black, Color.White);
					wTotal += w;
				}
				w = 50;
				table += RyHtml.GetTableTdByRow(w, "合计", 2, Color.Black, Color.White);
				wTotal += w;
				table += "\n"
				+ "\t\t</tr>";

				table += "\n"
				+ "\t\t<tr>";
				// Each month heading above spans three columns, which these three sub-headings
				// fill, in the same order as the data cells below.
				for (int i = 0; i < 12; i++)
				{
					w = 60;
					table += RyHtml.GetTableTd(w, "工资", Color.Black, Color.White);
					w = 60;
					table += RyHtml.GetTableTd(w, "社保", Color.Black, Color.White);
					w = 60;
					table += RyHtml.GetTableTd(w, "公积金", Color.Black, Color.White);
				}
				table += "\n"
				+ "\t\t</tr>";

				PostResult result = API.PostUser("api=PersonView&model_type=getlist&getall=1");

				if (result.IsOK)
				{
					DataTable personTable = result.List;

					int xh = 0;

					for (int j = 0; j < personTable.Rows.Count; j++)
					{
						DataRow rowD = personTable.Rows[j];
						// Serial numbers run from 1 in the order the person list is returned.
						xh++;
						table += "\n"
						+ "\t\t<tr>";
						table += RyHtml.GetTableTd(0, xh.ToString(), Color.Black, Color.White);
						table += RyHtml.GetTableTd(0, rowD["Name"].ToString(), Color.Black, Color.White);
						table += RyHtml.GetTableTd(0, API.GetDidName(rowD, dt.Year), Color.Black, Color.White);

						// This issues one request per person, so building the table costs one
						// request plus one per person.
						PostResult wageResult = API.PostUser("api=PersonWage&year=" + dt.Year + "&personId=" + rowD["id"].ToInt() + "");
						if (wageResult.IsOK)
						{
							DataTable wageTable = wageResult.List;

							for (int i = 0; i < 12; i++)
							{
								DataRow[] rows = null;
								if (wageTable.Rows.Count > 0)
								{
									// Only the first row matching a month is shown. When the wage
									// table is empty, rows stays null and every month is written
									// blank.
									rows = wageTable.Select("Month=" + (i + 1) + "");
								}

								if (rows != null && rows.Length > 0)
								{
									// Stored values are hundredths, so 500000 becomes 5000.00.
									table += RyHtml.GetTableTd(0, ((decimal)rows[0]["mwage"].ToInt64() / 100).ToNString("0.00"), Color.Black, Color.White);
									table += RyHtml.GetTableTd(0, ((decimal)rows[0]["mshebao"].ToInt64() / 100).ToNString("0.00"), Color.Black, Color.White);
									table += RyHtml.GetTableTd(0, ((decimal)rows[0]["mgjj"].ToInt64() / 100).ToNString("0.00"), Color.Black, Color.White);
								}
								else
								{
									table += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
									table += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
									table += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
								}
							}
						}
						else
						{

							// A failed wage request still writes 36 blank cells so the row keeps
							// its 40-column layout.
							for (int i = 0; i < 12; i++)
							{
								table += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
								table += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
								table += RyHtml.GetTableTd(0, "", Color.Black, Color.White);
							}
						}


						table += RyHtml.GetTableTd(0, "", Color.Black, Color.White);

						table += "\n"
						+ "\t\t</tr>";
					}
				}


				// The column count of 40 is 3 leading columns + 12 months × 3 + 1 total column.
				table = RyHtml.GetTableHead("研发人员工资汇总（" + dt.ToString("yyyy年") + "）", 40, wTotal.ToString() + "px") + "\n" + table;
				table += RyHtml.GetTableFoot();
				return table;
			}
		}
	}
}
