/*
 * Covers the person dialog, the department and person pickers, R&D projects and the person-name
 * cache in API. Persons are posted with StandIn.Save where a test only needs an id, and through
 * FrmAddPerson where the dialog itself is under test. Pickers open as separate windows and are
 * answered by WhenShown handlers. Each using block must wrap the action that opens its picker, or
 * no handler is active when the picker appears. Departments are kept per year: a row's didJson
 * maps y_year keys to department ids, with did as the fallback, which the last test checks
 * directly.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ryCommon;
using ryControls;
using Xunit;
using ZenriLia.Config;
using ZenriLia.DbOp;

namespace ZenriLia.Tests
{
    /// <summary>
    /// People with their departments, the person pickers and R&amp;D projects, against the stand-in.
    /// </summary>
    public class PeopleAndProjectsTests
    {
        /// <summary>
        /// Posts a new person with id -1, isadd 1 and department 1, and returns the id that the
        /// save reports.
        /// </summary>
        private static int AddPerson(string name)
        {
            return StandIn.Save("api=PersonView&model_type=edit&id=-1&isadd=1&name=" + RyWeb.WebDecode.Escape(name) + "&did=1").ToInt();
        }

        /// <summary>
        /// Ticks both date boxes and puts the entry date before the resignation date, the order the
        /// dialog accepts.
        /// </summary>
        private static void FillPerson(FrmAddPerson add, string name)
        {
            Ui.Find<TextBox>(add, "TxtName").Text = name;
            Ui.Find<CheckBox>(add, "ChkEntryTime").Checked = true;
            Ui.Find<DateTimePicker>(add, "DtEntryTime").Value = new DateTime(2023, 1, 3);
            Ui.Find<CheckBox>(add, "ChkResign").Checked = true;
            Ui.Find<DateTimePicker>(add, "DtResignTime").Value = new DateTime(2023, 6, 30);
        }

        [Fact]
        public void NewPersonKeepsTheDepartmentOfTheYearAndTheDates()
        {
            StandIn.Login();
            // A selectDt in May 2023 makes the department picked below belong to the year 2023.
            var add = new FrmAddPerson() { IsAdd = 1, selectId = "-1", selectDt = new DateTime(2023, 5, 1).ToInt64() };
            add.Show();
            FillPerson(add, "测试新人");
            // The handler answers the department picker opened from DtDid by selecting 研发部 and
            // confirming.
            using (new WhenShown<FrmDidsView>(f =>
            {
                Ui.Row(f, "name", "研发部").Selected = true;
                Ui.Click(f, "BtnOK");
            }))
            {
                Ui.Pick(add, "DtDid");
            }
            Ui.Click(add, "BtnOK");
            Assert.Equal(DialogResult.OK, add.DialogResult);
            add.Close();

            string id = API.PostUser("api=PersonView&model_type=getlist&getall=1&name=测试新人").List.Rows[0]["id"].ToString();
            // Reading back with a date in August of the same year still finds the 2023 department,
            // and both ticked dates.
            var edit = new FrmAddPerson() { IsAdd = 0, selectDt = new DateTime(2023, 8, 1).ToInt64() };
            edit.GetInfo(id);
            Assert.Equal("测试新人", Ui.Find<TextBox>(edit, "TxtName").Text);
            Assert.Equal("研发部", Ui.Find<DoubleText>(edit, "DtDid").Text);
            Assert.Equal(new DateTime(2023, 1, 3), Ui.Find<DateTimePicker>(edit, "DtEntryTime").Value.Date);
            Assert.True(Ui.Find<CheckBox>(edit, "ChkResign").Checked);
            Assert.Equal(new DateTime(2023, 6, 30), Ui.Find<DateTimePicker>(edit, "DtResignTime").Value.Date);
            // Another year has no department of its own.
            Ui.Find<NumericUpDown>(edit, "NumDidYear").Value = 2024;
            Assert.Equal("-1", Ui.Find<DoubleText>(edit, "DtDid").selectId);
            edit.Dispose();
        }

        [Fact]
        public void PersonDialogRefusesInvalidInputWithItsMessages()
        {
            StandIn.Login();
            var add = new FrmAddPerson() { IsAdd = 1, selectId = "-1", selectDt = DateTime.Now.ToInt64() };
            add.Show();
            // Each OK press fixes the previous problem and reaches the next check, so the five
            // presses must yield exactly these five messages in order. They are an empty name, a
            // name with a bar, a ten-character education, the department still at -1, and an entry
            // date of 1 July after a resignation on 30 June.
            using (var boxes = new MessageBoxes())
            {
                Ui.Click(add, "BtnOK");
                Ui.Find<TextBox>(add, "TxtName").Text = "a|b";
                Ui.Click(add, "BtnOK");
                Ui.Find<TextBox>(add, "TxtName").Text = "赵六";
                Ui.Find<ComboBox>(add, "CbbEducation").Text = "0123456789";
                Ui.Click(add, "BtnOK");
                Ui.Find<ComboBox>(add, "CbbEducation").Text = "本科";
                Ui.Click(add, "BtnOK");
                // Setting selectId to 5 passes the department check without opening the picker.
                Ui.Find<DoubleText>(add, "DtDid").selectId = "5";
                FillPerson(add, "赵六");
                Ui.Find<DateTimePicker>(add, "DtEntryTime").Value = new DateTime(2023, 7, 1);
                Ui.Click(add, "BtnOK");
                Assert.Equal(new[] { "提示|姓名不能为空。", "提示|姓名不能包含异常字符。", "提示|学历输入过长。", "提示|请选择部门。", "提示|入职时间不能迟于辞职时间。" }, boxes.Seen);
            }
            Assert.NotEqual(DialogResult.OK, add.DialogResult);
            add.Close();
        }

        [Fact]
        public void ProjectPageAddsAProjectWithLeadAndMembersShowsItAgainAndDeletesIt()
        {
            StandIn.Login();
            int lead = AddPerson("项目负责人甲");
            AddPerson("组员乙");
            AddPerson("组员丙");
            // The generic data page is built for RDView with FrmAddRD as its edit form and a
            // single SN column, under which the new project is later found.
            var page = new FrmDataView("RDView", typeof(FrmAddRD), new[] { new ColumnInfo { Id = "SN", Text = "项目编号" } });
            page.Show();
            // Both person pickers come through this one handler: mode 1 is answered by selecting
            // the lead, any other mode by ticking both members.
            using (new WhenShown<FrmPersonView>(f =>
            {
                if (f.SelectedMode == 1)
                {
                    Ui.Row(f, "name", "项目负责人甲").Selected = true;
                }
                else
                {
                    Ui.Row(f, "name", "组员乙").Checked = true;
                    Ui.Row(f, "name", "组员丙").Checked = true;
                }
                Ui.Click(f, "BtnOK");
            }))
            using (new WhenShown<FrmAddRD>(f =>
            {
                Ui.Find<TextBox>(f, "TxtRdNum").Text = "RD-T01";
                Ui.Find<TextBox>(f, "TxtName").Text = "测试项目";
                Ui.Find<DateTimePicker>(f, "dateTimePickerEX1").Value = new DateTime(2024, 1, 1);
                Ui.Find<DateTimePicker>(f, "dateTimePickerEX2").Value = new DateTime(2024, 12, 31);
                Ui.Find<NumericUpDown>(f, "NumWeight").Value = 2;
                Ui.Pick(f, "DtLead");
                Ui.Pick(f, "DtPersonlist");
                Ui.Click(f, "BtnOK");
            }))
            {
                // Pressing Add opens FrmAddRD, whose handler fills in the project and opens both
                // pickers before confirming. The nesting keeps both handlers active for the whole
                // of that chain.
                Ui.Click(page, "BtnAdd");
            }
            ListViewItem item = Ui.Row(page, "SN", "RD-T01");
            var row = (DataRow)item.Tag;
            // The stored lead is the person id, while the dialog below shows the person's name.
            Assert.Equal(lead.ToString(), row["lead"].ToString());

            var edit = new FrmAddRD() { IsAdd = 0 };
            edit.GetInfo(row["id"].ToString());
            Assert.Equal("项目负责人甲", Ui.Find<DoubleText>(edit, "DtLead").Text);
            // Members read back as their names joined by semicolons.
            Assert.Equal("组员乙;组员丙", Ui.Find<DoubleText>(edit, "DtPersonlist").Text);
            Assert.Equal(new DateTime(2024, 12, 31), Ui.Find<DateTimePicker>(edit, "dateTimePickerEX2").Value.Date);
            edit.Dispose();

            item.Selected = true;
            using (new MessageBoxes(yes: true))
            {
                Ui.Click(page, "BtnDel");
            }
            // After the confirmed delete, the row lookup by SN returns null.
            Assert.Null(Ui.Row(page, "SN", "RD-T01"));
            page.Close();
        }

        [Fact]
        public void PersonCacheKeepsNamesUntilSetPersonAndListsKnownNames()
        {
            StandIn.Login();
            int a = AddPerson("缓存甲");
            int b = AddPerson("缓存乙");
            // An unknown id still yields an object, only with a null Name.
            Assert.Null(API.GetPerson(987654).Name);
            // The id list is semicolon-delimited with leading and trailing semicolons. The unknown
            // 987654 is dropped, and the two known names are joined by a single semicolon.
            Assert.Equal("缓存甲;缓存乙", API.GetPersonNameList(";" + a + ";987654;" + b + ";"));
            StandIn.Save("api=PersonView&model_type=edit&isadd=0&id=" + a + "&name=" + RyWeb.WebDecode.Escape("缓存丁"));
            // Renaming the person on the server does not reach the cached entry; the new name
            // appears only after SetPerson refreshes it.
            Assert.Equal("缓存甲", API.GetPerson(a).Name);
            API.SetPerson(a);
            Assert.Equal("缓存丁", API.GetPerson(a).Name);
        }

        [Fact]
        public void DepartmentOfAYearComesFromDidJsonElseFromDid()
        {
            StandIn.Login();
            var table = new DataTable();
            table.Columns.Add("didJson");
            table.Columns.Add("did");
            DataRow row = table.Rows.Add("{\"y_2023\":5}", "2");
            // 2023 has a key in didJson, which gives 5; 2024 has none, so did 2 is used. The name
            // lookup for 2023 follows the same choice.
            Assert.Equal(5, API.GetDid(row, 2023));
            Assert.Equal(2, API.GetDid(row, 2024));
            Assert.Equal("研发部", API.GetDidName(row, 2023));
        }
    }
}
