/*
 * Checks the per-day project picker FrmGZ_Setting, and how days set from the person list add up in
 * that person's KqView month record. Setup runs before every test but creates the person and four
 * 2035 projects only once, keeping the id in a static field. Both tests therefore work on the same
 * rows. The first test calls LoadInfo directly. The second goes through BtnWork on FrmPersonView
 * and answers each dialog with a WhenShown handler. It then reads the month back and parses
 * rd_json and kq_json.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Newtonsoft.Json.Linq;
using ryCommon;
using Xunit;
using ZenriLia.DbOp;
using ZenriLia.OTools;

namespace ZenriLia.Tests
{
    /// <summary>
    /// A person's working day: FrmGZ_Setting opened from 人员管理 and the KqView month it saves.
    /// The projects live in 2035, which no other test uses.
    /// </summary>
    public class WorkingDayTests
    {
        /// <summary>
        /// Zero until the first Setup; a nonzero value means the person and projects already exist.
        /// </summary>
        private static int person;

        /// <summary>
        /// WD-A led by the person (weight 2), WD-B with the person as member (weight 1), WD-C
        /// without the person, WD-D led by the person but over before March.
        /// </summary>
        private static int Setup()
        {
            // Login runs on every call, before the early return, so each test has a session even
            // when the rows already exist.
            StandIn.Login();
            if (person > 0)
            {
                return person;
            }
            person = StandIn.Save("api=PersonView&model_type=edit&isadd=1&name=" + RyWeb.WebDecode.Escape("工时人员") + "&did=5").ToInt();
            // lead is a person id, or 0 for none. personlist is a semicolon-delimited id list with
            // leading and trailing semicolons, and a lone semicolon means no members.
            Action<string, string, string, int, DateTime> project = (sn, lead, members, weight, end) =>
                StandIn.Save("api=RDView&model_type=edit&isadd=1&sn=" + sn + "&name=" + sn + "&lead=" + lead + "&personlist=" + RyWeb.WebDecode.Escape(members)
                    + "&weight=" + weight + "&starttime=" + new DateTime(2035, 1, 1).ToInt64() + "&endtime=" + end.ToInt64());
            project("WD-A", person.ToString(), ";", 2, new DateTime(2035, 12, 31));
            project("WD-B", "0", ";9999;" + person + ";", 1, new DateTime(2035, 12, 31));
            project("WD-C", "0", ";9999;", 1, new DateTime(2035, 12, 31));
            project("WD-D", person.ToString(), ";", 1, new DateTime(2035, 2, 28));
            return person;
        }

        private static string[] Listed(FrmGZ_Setting f)
        {
            // The SNs of the listed rows, in list order.
            return Ui.Find<ObjectListView>(f, "LvView").ObjectsList.Cast<RDInfo>().Select(x => x.SN).ToArray();
        }

        [Fact]
        public void LoadInfoListsTheDaysProjectsOfThePersonAndTicksTheGivenOnes()
        {
            int id = Setup();
            var setting = new FrmGZ_Setting();
            setting.Show();
            // On 5 March only WD-A, which the person leads, and WD-B, which the person belongs to,
            // qualify. WD-C lacks the person and WD-D ended in February. The last argument names
            // the SNs ticked at load.
            setting.LoadInfo(new DateTime(2035, 3, 5, 10, 0, 0), id, "WD-B");
            var list = Ui.Find<ObjectListView>(setting, "LvView");
            Assert.Equal(new[] { "WD-A", "WD-B" }, Listed(setting));
            Assert.Equal(new[] { "WD-B" }, list.CheckedObjects.Cast<RDInfo>().Select(x => x.SN));
            // Ticking the first row adds WD-A. OK then reports the SNs and weights in list order
            // along with their sum, 2 + 1 = 3.
            list.Items[0].Checked = true;
            Ui.Click(setting, "BtnOK");
            Assert.Equal(DialogResult.OK, setting.DialogResult);
            Assert.Equal("WD-A;WD-B", setting.SelectedSNList);
            Assert.Equal("2.00;1.00", setting.SelectedWeightList);
            Assert.Equal(3, setting.SelectedTotalWeight);
            setting.Close();
        }

        [Fact]
        public void WorkingDaysAreSavedIntoThePersonsMonth()
        {
            int id = Setup();
            var page = new FrmPersonView();
            page.Show();
            Ui.Row(page, "id", id.ToString()).Selected = true;
            // Each call sets the day on the page, then expects exactly one FrmGZ_Setting from
            // BtnWork, which the given handler answers.
            Action<int, Action<FrmGZ_Setting>> setDay = (day, answer) =>
            {
                Ui.Find<DateTimePicker>(page, "DtDay").Value = new DateTime(2035, 3, day);
                using (var shown = new WhenShown<FrmGZ_Setting>(answer))
                {
                    Ui.Click(page, "BtnWork");
                    Assert.Equal(1, shown.Count);
                }
            };
            Action<FrmGZ_Setting> tickAll = f =>
            {
                foreach (ListViewItem item in Ui.Find<ObjectListView>(f, "LvView").Items)
                {
                    item.Checked = true;
                }
                Ui.Click(f, "BtnOK");
            };
            setDay(5, tickAll);
            setDay(6, f => Ui.Click(f, "BtnNormalWork"));
            setDay(7, tickAll);
            // Reopening day 7 shows the projects saved for it as ticked, and BtnNoWork then clears
            // that day.
            string[] ticked = null;
            setDay(7, f =>
            {
                ticked = Ui.Find<ObjectListView>(f, "LvView").CheckedObjects.Cast<RDInfo>().Select(x => x.SN).ToArray();
                Ui.Click(f, "BtnNoWork");
            });
            Assert.Equal(new[] { "WD-A", "WD-B" }, ticked);
            page.Close();

            DataRow month = API.PostUser("api=KqView&model_type=getlist&getall=1&personId=" + id + "&year=2035&month=3").List.Rows.Cast<DataRow>().Single();
            // Days 5 and 6 count as work days at 8 hours each, giving 2 days and 16 hours. Only
            // day 5 has projects, so there is one research day of 8 hours. Those 8 hours split by
            // weight 2:1, giving 16/3 to WD-A and 8/3 to WD-B.
            Assert.Equal("2", month["work_days"].ToString());
            Assert.Equal("16", month["work_hours"].ToString());
            Assert.Equal("1", month["yf_days"].ToString());
            Assert.Equal(8, month["yf_hours"].ToDecimal());
            var hours = JArray.Parse(month["rd_json"].ToString()).ToDictionary(x => x["rdsn"].ToString(), x => (double)x["hours"]);
            Assert.Equal(16 / 3.0, hours["WD-A"], 6);
            Assert.Equal(8 / 3.0, hours["WD-B"], 6);
            JArray days = JArray.Parse(month["kq_json"].ToString());
            // kq_json holds one entry per day of March, with index 0 for the 1st, so index 4 is
            // day 5, index 5 is day 6 and index 6 is day 7.
            Assert.Equal(31, days.Count);
            Assert.Equal("WD-A;WD-B", days[4]["gz2_rd"].ToString());
            // Day 6 is plain work with no projects, and the cleared day 7 records zero hours.
            Assert.Equal("普通上班", days[5]["gz1"].ToString());
            Assert.Equal("", days[5]["gz1_rd"].ToString());
            Assert.Equal(0, (int)days[6]["gz1_hours"]);
        }
    }
}
