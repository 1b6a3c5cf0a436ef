/*
 * Drives the subject-conversion add dialog and list window after StandIn.Login, then reads rows
 * back through the GetKMConvertList call to check what was stored. Find is the shared lookup that
 * both tests use to locate entries by name, so every name posted here must stay unique. The first
 * test takes the add dialog from its empty-name refusal to a saved row, then reopens that row
 * twice by id to show that an edit persists. The second test seeds 23 rows, pages through them,
 * copies one and deletes one.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using MyPage;
using ryCommon;
using Xunit;
using ZenriLia.DbOp;

namespace ZenriLia.Tests
{
    /// <summary>
    /// The tax-subject conversion table: its edit dialog and its searched, paged list.
    /// </summary>
    public class KMConvertTests
    {
        /// <summary>
        /// Returns the row whose name matches on the first result page, or null when none does;
        /// SingleOrDefault throws if the name matches more than one row.
        /// </summary>
        private static DataRow Find(string name)
        {
            // The name is escaped because it travels inside the query string, and Chinese text
            // would otherwise break the parameters.
            return API.PostUser("api=GetKMConvertList&page=1&name=" + RyWeb.WebDecode.Escape(name)).List.Rows.Cast<DataRow>().SingleOrDefault();
        }

        private static void Fill(FrmKMConvertAdd f, string name, string type, string detail)
        {
            Ui.Find<TextBox>(f, "TxtName").Text = name;
            Ui.Find<TextBox>(f, "TxtTypeName").Text = type;
            Ui.Find<TextBox>(f, "TxtDetailName").Text = detail;
        }

        [Fact]
        public void EntryIsAddedThenEditedAndReadBack()
        {
            StandIn.Login();
            // isAdd 1 opens the dialog for a new row; isAdd 0 together with GetInfo loads an
            // existing row by its id for editing.
            var add = new FrmKMConvertAdd() { isAdd = 1 };
            add.Show();
            using (var boxes = new MessageBoxes())
            {
                // With the name still empty, OK must raise exactly one message, caption and text
                // joined by a bar, and leave the dialog open for the next attempt.
                Ui.Click(add, "BtnOK");
                Assert.Equal("提示|名称不能为空。", boxes.Seen.Single());
            }
            Fill(add, "转换甲", "管理费用", "工资");
            Ui.Click(add, "BtnOK");
            Assert.Equal(DialogResult.OK, add.DialogResult);
            add.Close();

            // The new row's id is read from the list so that the edit dialogs below can load it.
            string id = Find("转换甲")["id"].ToString();
            var edit = new FrmKMConvertAdd() { isAdd = 0 };
            edit.GetInfo(id);
            edit.Show();
            Assert.Equal("管理费用", Ui.Find<TextBox>(edit, "TxtTypeName").Text);
            Ui.Find<TextBox>(edit, "TxtTypeName").Text = "研发费用";
            Ui.Click(edit, "BtnOK");
            Assert.Equal(DialogResult.OK, edit.DialogResult);
            edit.Dispose();

            // A fresh dialog rereads the row, so the changed type and the untouched detail name
            // are checked as stored and not as left on a closed form.
            var again = new FrmKMConvertAdd() { isAdd = 0 };
            again.GetInfo(id);
            Assert.Equal("研发费用", Ui.Find<TextBox>(again, "TxtTypeName").Text);
            Assert.Equal("工资", Ui.Find<TextBox>(again, "TxtDetailName").Text);
            again.Dispose();
        }

        [Fact]
        public void ViewSearchesPagesCopiesAndDeletes()
        {
            StandIn.Login();
            // The two-digit suffix keeps the names in the order the asserts expect: 23 rows at 20
            // per page leave 分页科目21 to 23 on page 2.
            for (int i = 1; i <= 23; i++)
            {
                StandIn.Save("api=AddKMConvert&Name=" + RyWeb.WebDecode.Escape("分页科目" + i.ToString("00")) + "&TypeName=T&DetailName=D");
            }
            var view = new FrmKMConvertView();
            view.Show();
            var list = Ui.Find<ObjectListView>(view, "LvCbResult");
            var pager = Ui.Find<ctlMyPage>(view, "ctlMyPage1");
            // The search text is set on the control first, and PerformClick then runs the query
            // with it.
            Ui.Find<Control>(view, "rySearch1").Text = "分页科目";
            ((ryControls.rySearch)Ui.Find<Control>(view, "rySearch1")).PerformClick();
            Assert.Equal(23, pager.RecordCount);
            Assert.Equal(20, pager.PageSize);
            Assert.Equal(20, list.Items.Count);
            pager.GotoPageIndex(2);
            Assert.Equal(new[] { "分页科目21", "分页科目22", "分页科目23" }, list.Items.Cast<ListViewItem>().Select(x => x.Text));

            // 复制并添加 makes a new entry from the selected one.
            list.SelectedIndex = 0;
            using (new WhenShown<FrmKMConvertAdd>(f =>
            {
                Ui.Find<TextBox>(f, "TxtName").Text = "分页科目24";
                Ui.Click(f, "BtnOK");
            }))
            {
                list.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(x => x.Text == "复制并添加数据").PerformClick();
            }
            // The copy keeps DetailName D from the source row, and the source row 21 is still
            // there afterwards.
            Assert.Equal("D", Find("分页科目24")["DetailName"].ToString());
            Assert.NotNull(Find("分页科目21"));

            // Going to page 2 again shows the rows after the copy, 21 to 24, so deleting the
            // selected first row with the confirmation answered yes leaves three and removes 21
            // from the list call.
            pager.GotoPageIndex(2);
            list.SelectedIndex = 0;
            using (new MessageBoxes(yes: true))
            {
                Ui.Click(view, "btnDel");
            }
            Assert.Equal(3, list.Items.Count);
            Assert.Null(Find("分页科目21"));
            view.Close();
        }
    }
}
