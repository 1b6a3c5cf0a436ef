/*
 * Builds the monthly wage and welfare allocation table as an HTML string for the month of
 * ReportDt. The Html getter fetches that month's wage rows and the full person list, then looks up
 * each wage row's person. It uses the department type for the year to add the person's wage,
 * social insurance and housing fund into one of four expense buckets. It then appends one row per
 * nonzero bucket, one row per entry returned by GetYFMoney and a grand total, all through
 * AddDwRow. Finally it wraps the rows in the table head and foot.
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
	/// 工资及福利分配表
	/// </summary>
	public class GZFL_Report : IReport
	{
		public string Id { get; } = "GZFL_Report";
		public string Name { get; } = "工资及福利分配表";
		public ReportType Type { get; } = ReportType.Month;
		public DateTime ReportDt { get; set; } = DateTime.Now;
		public string Html
		{
			get
			{
				// Only year and month matter; the day is pinned to 1 so the caption and both API
				// queries refer to the whole month.
				DateTime dt = new DateTime(ReportDt.Year, ReportDt.Month, 1);

				PostResult wageResult = API.PostUser("api=WageView&model_type=getlist&getall=1&year=" + dt.Year + "&month=" + dt.Month + "");
				PostResult personResult = API.PostUser("api=PersonView&model_type=getlist&getall=1");
				// rdList maps an entry's "sn" to a display name for the GetYFMoney rows below; an
				// sn with no mapping is shown as it stands.
				var rdList = API.GetRDList();

				int w = 70;
				int wTotal = 0;

				string table = "";

				table += "\n"
+ "\t\t<tr>";
				table += RyHtml.GetTableTdByCol(0, "所属日期:" + dt.ToString("yyyy年MM月"), 2, Color.Black, Color.White);
				table += RyHtml.GetTableTdByCol(0, "", 1, Color.Black, Color.White);
				table += RyHtml.GetTableTdByCol(0, "", 1, Color.Black, Color.White);
				table += RyHtml.GetTableTdByCol(0, "", 1, Color.Black, Color.White);
				table += RyHtml.GetTableTdByRow(0, "单位:元", 1, Color.Black, Color.White);
				table += "\n"
+ "\t\t</tr>";

				table += "\n"
+ "\t\t<tr>";
				// wTotal sums only these four header widths, 200 + 210 + 110 + 110 = 630, which
				// becomes the table width passed to GetTableHead.
				w = 200;
				table += RyHtml.GetTableTdByRow(w, "应借科目", 2, Color.Black, Color.White);
				wTotal += w;

				w = 210;
				table += RyHtml.GetTableTdByCol(w, "工资", 3, Color.Black, Color.White);
				wTotal += w;

				w = 110;
				table += RyHtml.GetTableTdByRow(w, "提取职工福利(14%)", 2, Color.Black, Color.White);
				wTotal += w;

				w = 110;
				table += RyHtml.GetTableTdByRow(w, "工资及福利费合计", 2, Color.Black, Color.White);
				wTotal += w;

				table += "\n"
+ "\t\t</tr>";

				table += "\n"
+ "\t\t<tr>";
				table += RyHtml.GetTableTdByRow(0, "分配项目", 1, Color.Black, Color.White);
				table += RyHtml.GetTableTdByRow(0, "分配率", 1, Color.Black, Color.White);
				table += RyHtml.GetTableTdByRow(0, "分配金额", 1, Color.Black, Color.White);
				table += "\n"
+ "\t\t</tr>";

				// If either request fails, no data rows or total row are written and the table
				// holds only the three header rows.
				if (wageResult.IsOK && personResult.IsOK)
				{
					DataTable personTable = personResult.List;
					decimal glTotal = 0;
					decimal xsTotal = 0;
					decimal scTotal = 0;
					decimal zzTotal = 0;

					DataTable wageTable = wageResult.List;
					for (int i = 0; i < wageTable.Rows.Count; i++)
					{
						DataRow row = wageTable.Rows[i];
						// The nested loop is a linear scan of the person list for each wage row,
						// matching on person id.
						int personId = row["personid"].ToInt();
						// 查询对应的ID
						for (int j = 0; j < personTable.Rows.Count; j++)
						{
							DataRow rowD = personTable.Rows[j];
							if (rowD["id"].ToInt() == personId)
							{
								// 得到的DID比较
								var did = DidAPI.GetInfo(API.GetDid(rowD, dt.Year));
								string didType = did.DidType;

								// A wage row is counted only when its person's department type is
								// one of these four; any other type, or no matching person, leaves
								// it out of every bucket and of the total.
								if (didType == "管理")
								{
									// Amounts are stored as integers in hundredths and divided by
									// 100 as decimals, so 123456 + 20000 + 5000 becomes 1234.56 +
									// 200.00 + 50.00 = 1484.56 with no rounding.
									glTotal += (decimal)row["mwage"].ToInt64() / 100 + (decimal)row["mshebao"].ToInt64() / 100 + (decimal)row["mgjj"].ToInt64() / 100;
								}
								else if (didType == "销售")
								{
									xsTotal += (decimal)row["mwage"].ToInt64() / 100 + (decimal)row["mshebao"].ToInt64() / 100 + (decimal)row["mgjj"].ToInt64() / 100;
								}
								else if (didType == "生产")
								{
									scTotal += (decimal)row["mwage"].ToInt64() / 100 + (decimal)row["mshebao"].ToInt64() / 100 + (decimal)row["mgjj"].ToInt64() / 100;
								}
								else if (didType == "制造")
								{
									zzTotal += (decimal)row["mwage"].ToInt64() / 100 + (decimal)row["mshebao"].ToInt64() / 100 + (decimal)row["mgjj"].ToInt64() / 100;
								}
							}
						}
					}

					// Welfare is passed as 0, so each row's last column equals its allocated
					// amount.
					if (glTotal > 0) AddDwRow("管理费用", "工资", "", glTotal, 0, ref table);
					if (xsTotal > 0) AddDwRow("销售费用", "工资", "", xsTotal, 0, ref table);
					if (scTotal > 0) AddDwRow("生产成本", "工资", "", scTotal, 0, ref table);
					if (zzTotal > 0) AddDwRow("制造费用", "工资", "", zzTotal, 0, ref table);


					decimal yfTotal = 0;
					PostResult yfResult = API.PostUser("api=GetYFMoney&year=" + dt.Year + "&month=" + dt.Month + "");
					// If this request fails, yfTotal stays 0 and the total row covers only the
					// four buckets.
					if (yfResult.IsOK)
					{
						JArray array = JArray.Parse(yfResult.Get("datas", ""));
						for (int i = 0; i < array.Count; i++)
						{
							JToken token = array[i];
							yfTotal += token["money"].ToDecimal();
							var sn = token["sn"].ToString();
							if (rdList.ContainsKey(sn))
							{
								sn = rdList[sn];
							}
							AddDwRow(sn, "工资", "", token["money"].ToDecimal(), 0, ref table);
						}
					}


					// The grand total is the four department buckets plus every GetYFMoney amount,
					// including amounts whose rows were never written.
					AddDwRow("合计", "", "", glTotal + xsTotal + scTotal + zzTotal + yfTotal, 0, ref table);
				}



				table = RyHtml.GetTableHead("工资及福利分配表", 6, wTotal.ToString() + "px") + "\n" + table;
				table += RyHtml.GetTableFoot();
				return table;
			}
		}

		/// <summary>
		/// Appends one six-cell row: account, item, rate, amount, welfare and amount plus welfare,
		/// with money formatted to two decimals. table is passed by ref so each call extends the
		/// caller's string.
		/// </summary>
		private static void AddDwRow(string kmname, string fpname, string fp_percent, decimal fp_money, decimal fl_money, ref string table)
		{
			table += "\n"
				+ "\t\t<tr>";
			table += RyHtml.GetTableTdByRow(0, kmname, 1, Color.Black, Color.White);
			table += RyHtml.GetTableTdByRow(0, fpname, 1, Color.Black, Color.White);
			table += RyHtml.GetTableTdByRow(0, fp_percent, 1, Color.Black, Color.White);
			table += RyHtml.GetTableTdByRow(0, fp_money.ToNString("0.00"), 1, Color.Black, Color.White);
			table += RyHtml.GetTableTdByRow(0, fl_money.ToNString("0.00"), 1, Color.Black, Color.White);
			table += RyHtml.GetTableTdByRow(0, (fp_money + fl_money).ToNString("0.00"), 1, Color.Black, Color.White);
			table += "\n"
				+ "\t\t</tr>";
		}
	}
}
