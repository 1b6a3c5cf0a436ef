/*
 * Drives the forecast and device forms the way a user would. Each test logs in through StandIn,
 * seeds records with StandIn.Save requests, opens a form, sets controls found by name and clicks
 * its buttons. It then reads the stored rows back through API.PostUser, or by opening the form
 * again. Amounts come back in hundredths, so 1000 yuan is stored as 100000. List cells are changed
 * through EditCell, so the form reacts as it would to a typed edit.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Newtonsoft.Json.Linq;
using ryCommon;
using Xunit;
using ZenriLia.Config;
using ZenriLia.DbOp;
using ZenriLia.DbOp.Mdi.Kaoqin;

namespace ZenriLia.Tests
{
    /// <summary>
    /// Yearly and monthly forecasts, device R&amp;D shares and the device attendance run. Each test
    /// uses a year of its own, so their rows do not meet.
    /// </summary>
    public class ForecastAndDeviceTests
    {
        /// <summary>
        /// Starting, filling and finishing the edit sends the value through ObjectListView's own
        /// edit path, so whatever the form does on a finished edit (such as updating its totals)
        /// runs.
        /// </summary>
        private static void EditCell(ObjectListView list, int row, int column, string value)
        {
            list.StartCellEdit(list.Items[row], column);
            list.CellEditor.Text = value;
            list.FinishCellEdit();
        }

        /// <summary>
        /// Posts an RDView add (id -1, isadd 1) with the code as both sn and name, the dates as
        /// ToInt64 values, and the weight that splits device hours between projects. It returns
        /// what Save returns.
        /// </summary>
        private static string AddProject(string sn, DateTime start, DateTime end, int weight)
        {
            return StandIn.Save("api=RDView&model_type=edit&id=-1&isadd=1&sn=" + sn + "&name=" + sn + "&starttime=" + start.ToInt64() + "&endtime=" + end.ToInt64() + "&weight=" + weight);
        }

        [Fact]
        public void YearForecastIsSavedAndReloadedWithMaterialTotals()
        {
            StandIn.Login();
            // Both A (Jan 15) and B (Jan 31, 23:00) fall in January: 12345 + 50000 = 62345, shown
            // as 623.45元. C on Feb 1 falls in February, giving 70000, shown as 700.
            StandIn.Save("api=CLView&model_type=edit&isadd=1&name=A&TotalMoney=12345&UseTime=" + new DateTime(2032, 1, 15).ToInt64());
            StandIn.Save("api=CLView&model_type=edit&isadd=1&name=B&TotalMoney=50000&UseTime=" + new DateTime(2032, 1, 31, 23, 0, 0).ToInt64());
            StandIn.Save("api=CLView&model_type=edit&isadd=1&name=C&TotalMoney=70000&UseTime=" + new DateTime(2032, 2, 1).ToInt64());

            var add = new FrmAddYearYuce() { IsAdd = 1, selectId = "-1" };
            Ui.Find<NumericUpDown>(add, "NumYear").Value = 2032;
            add.Show();
            var list = Ui.Find<ObjectListView>(add, "LvView");
            Assert.Equal(12, list.Items.Count);
            Assert.Equal("623.45元", list.Items[0].SubItems[3].Text);
            EditCell(list, 0, 1, "600");
            EditCell(list, 1, 1, "400");
            // The months entered total 1000 and the forecast is 2000, so January's share is 600 ×
            // 2000 / 1000 = 1200.
            Ui.Find<NumericUpDown>(add, "NumYuceTotalMoney").Value = 2000;
            Assert.Equal("1000.00元", Ui.Find<Label>(add, "LblTotalMoney").Text);
            Assert.Equal("1200.00元", list.Items[0].SubItems[2].Text);
            Ui.Click(add, "BtnOK");
            Assert.Equal(DialogResult.OK, add.DialogResult);
            add.Close();

            DataRow saved = API.PostUser("api=YearYuce&model_type=getlist&getall=1&year=2032").List.Rows[0];
            // The stored forecast 2000 and month total 1000 come back in hundredths: 200000 and
            // 100000.
            Assert.Equal("200000", saved["YuceMoney"].ToString());
            Assert.Equal("100000", saved["TotalMoney"].ToString());
            var edit = new FrmAddYearYuce() { IsAdd = 0 };
            edit.GetInfo(saved["id"].ToString());
            list = Ui.Find<ObjectListView>(edit, "LvView");
            // Editing an existing forecast locks the year, so it can no longer be changed.
            Assert.False(Ui.Find<NumericUpDown>(edit, "NumYear").Enabled);
            Assert.Equal(new[] { 600m, 400m, 0m }, list.ObjectsList.Cast<MonthYuce_Info>().Take(3).Select(m => m.Money));
            Assert.Equal(new[] { 623.45m, 700m }, list.ObjectsList.Cast<MonthYuce_Info>().Take(2).Select(m => m.CLTotalMoney));
            Assert.Equal("1000.00元", Ui.Find<Label>(edit, "LblTotalMoney").Text);
            edit.Dispose();
        }

        [Fact]
        public void MonthForecastListsTheMonthsProjectsAndReloadsSavedAmounts()
        {
            StandIn.Login();
            AddProject("MY-A", new DateTime(2033, 1, 1), new DateTime(2033, 5, 1), 1);
            AddProject("MY-B", new DateTime(2033, 5, 31), new DateTime(2033, 9, 1), 1);
            AddProject("MY-C", new DateTime(2033, 6, 1), new DateTime(2033, 9, 1), 1);

            var add = new FrmAddMonthYuce();
            add.Show();
            // Any date in May selects the month; the second form picks May 20 and finds the same
            // saved amounts.
            Ui.Find<DateTimePicker>(add, "dateTimePicker1").Value = new DateTime(2033, 5, 10);
            var list = Ui.Find<ObjectListView>(add, "LvView");
            Assert.Equal(new[] { "MY-A", "MY-B" }, list.ObjectsList.Cast<MonthYuce_Info2>().Select(m => m.RDSN));
            EditCell(list, 0, 2, "123.45");
            EditCell(list, 1, 2, "100");
            Assert.Equal("223.45元", Ui.Find<Label>(add, "LblTotalMoney").Text);
            Ui.Click(add, "BtnOK");
            Assert.Equal(DialogResult.OK, add.DialogResult);
            add.Close();

            var again = new FrmAddMonthYuce();
            again.Show();
            Ui.Find<DateTimePicker>(again, "dateTimePicker1").Value = new DateTime(2033, 5, 20);
            list = Ui.Find<ObjectListView>(again, "LvView");
            Assert.Equal(new[] { 123.45m, 100m }, list.ObjectsList.Cast<MonthYuce_Info2>().Select(m => m.Money));
            Assert.Equal("223.45元", Ui.Find<Label>(again, "LblTotalMoney").Text);
            // Escape drops the typed amount.
            list.StartCellEdit(list.Items[0], 2);
            list.CellEditor.Text = "999";
            list.CancelCellEdit();
            Assert.Equal(123.45m, ((MonthYuce_Info2)list.ObjectsList[0]).Money);
            Assert.Equal("223.45元", Ui.Find<Label>(again, "LblTotalMoney").Text);
            again.Close();
        }

        [Fact]
        public void DeviceShareIsSavedForTheChosenMonthAndShownAgain()
        {
            StandIn.Login();
            StandIn.Save("api=DevicesView&model_type=edit&isadd=1&name=ZJ-DEV&model=M1");
            // A list page over DevicesView, with FrmEditDevicesZJ as its edit dialog and one name
            // column.
            var page = new FrmDataView("DevicesView", typeof(FrmEditDevicesZJ), new[] { new ColumnInfo { Id = "name", Text = "资产名称" } });
            page.Show();
            // DtMonth picks the year and month the share is saved for, here February 2034.
            Ui.Find<DateTimePicker>(page, "DtMonth").Value = new DateTime(2034, 2, 1);
            Ui.Row(page, "name", "ZJ-DEV").Selected = true;
            decimal shown = -1;
            // WhenShown hands the FrmEditDevicesZJ that the BtnEdit click opens to the callback,
            // which reads the field, sets it and confirms. shown carries the read value out for
            // the checks after the block.
            using (new WhenShown<FrmEditDevicesZJ>(f =>
            {
                shown = Ui.Find<NumericUpDown>(f, "NumSC_Percent").Value;
                Assert.Equal("ZJ-DEV", f.TxtName.Text);
                Ui.Find<NumericUpDown>(f, "NumSC_Percent").Value = 30;
                Ui.Click(f, "BtnOK");
            }))
            {
                Ui.Click(page, "BtnEdit");
            }
            // No share is stored yet for February 2034, so the dialog opens with 0.
            Assert.Equal(0, shown);
            Ui.Row(page, "name", "ZJ-DEV").Selected = true;
            using (new WhenShown<FrmEditDevicesZJ>(f =>
            {
                shown = Ui.Find<NumericUpDown>(f, "NumSC_Percent").Value;
                Ui.Click(f, "BtnCancel");
            }))
            {
                Ui.Click(page, "BtnEdit");
            }
            Assert.Equal(30, shown);
            DataTable zj = API.PostUser("api=DevicesZJ&model_type=getlist&getall=1&year=2034&month=2").List;
            // The dialog's 30 is stored as SC_Percent 70 (100 − 30), and the second opening turns
            // it back into 30.
            Assert.Equal("70", zj.Rows.Cast<DataRow>().Single()["SC_Percent"].ToString());
            page.Close();
        }

        [Fact]
        public void DeviceAttendanceRunSplitsProjectHoursSkipsMonthsBeforePurchaseAndOverwritesOnRequest()
        {
            StandIn.Login();
            const int year = 2031;
            // KQ-EARLY was bought before 2031 and KQ-LATE on March 15 2031. Save's return value is
            // used as the new device's id.
            int early = StandIn.Save("api=DevicesView&model_type=edit&isadd=1&name=KQ-EARLY&buytime=" + new DateTime(2030, 6, 1).ToInt64()).ToInt();
            int late = StandIn.Save("api=DevicesView&model_type=edit&isadd=1&name=KQ-LATE&buytime=" + new DateTime(year, 3, 15).ToInt64()).ToInt();
            // Weights 2 and 1 give KQ-P1 two thirds and KQ-P2 one third of each device's R&D
            // hours.
            AddProject("KQ-P1", new DateTime(year, 1, 1), new DateTime(year, 12, 31), 2);
            AddProject("KQ-P2", new DateTime(year, 1, 1), new DateTime(year, 12, 31), 1);
            // KQ-EARLY gets SC_Percent 25 for January. The first run leaves it unused; the
            // overwrite run applies it.
            StandIn.Save("api=DevicesZJ&model_type=edit&DeviceId=" + early + "&year=" + year + "&month=1&SC_Percent=25");

            var run = new FrmAutoCreateDeviceKQ();
            run.Show();
            Ui.Find<DateTimePicker>(run, "DtTime").Value = new DateTime(year, 1, 1);
            Ui.Find<RadioButton>(run, "Rb1to5").Checked = true;
            // Returns the device's January attendance row, or null when none was created.
            Func<int, DataRow> january = device => API.PostUser("api=DeviceKqView&model_type=getlist&getall=1&year=" + year + "&month=1&DeviceId=" + device).List.Rows.Cast<DataRow>().SingleOrDefault();
            Action create = () =>
            {
                Ui.Click(run, "BtnCreate");
                // The run goes on after the click returns. StandIn.Pump keeps waiting until the
                // button reads 生成 again, with 60000 as its limit.
                StandIn.Pump(() => Ui.Find<Button>(run, "BtnCreate").Text == "生成", 60000);
            };

            // January 2031 has 23 weekdays of 8 hours; with no record yet every hour counts.
            create();
            DataRow row = january(early);
            Assert.Equal("23", row["work_days"].ToString());
            // 23 days × 8 hours = 184.
            Assert.Equal("184", row["work_hours"].ToString());
            Assert.Equal(184, row["yf_hours"].ToDecimal());
            var hours = JArray.Parse(row["rd_json"].ToString()).ToDictionary(x => x["rdsn"].ToString(), x => (double)x["hours"]);
            // 184 × 2/3 ≈ 122.67 for KQ-P1 and 184/3 ≈ 61.33 for KQ-P2, compared to six decimal
            // places.
            Assert.Equal(184 * 2 / 3.0, hours["KQ-P1"], 6);
            Assert.Equal(184 / 3.0, hours["KQ-P2"], 6);
            // kq_json holds one entry per day of January, 31 in all.
            Assert.Equal(31, JArray.Parse(row["kq_json"].ToString()).Count);
            // KQ-LATE, bought in March, has no January row but does have an April row.
            Assert.Null(january(late));
            Assert.NotNull(API.PostUser("api=DeviceKqView&model_type=getlist&getall=1&year=" + year + "&month=4&DeviceId=" + late).List.Rows.Cast<DataRow>().SingleOrDefault());

            // Overwriting takes the month's share (100 - SC_Percent) for a stored record.
            Ui.Find<CheckBox>(run, "ChkCoverDb").Checked = true;
            create();
            row = january(early);
            // 184 × (100 − 25) / 100 = 138, of which KQ-P1 takes 92.
            Assert.Equal(138, row["yf_hours"].ToDecimal());
            Assert.Equal(138 * 2 / 3.0, (double)JArray.Parse(row["rd_json"].ToString()).First(x => x["rdsn"].ToString() == "KQ-P1")["hours"], 6);
            run.Close();
        }
    }
}
