/*
 * Shows subject-conversion records one page at a time from the remote API and lets the user add,
 * copy, edit and delete them through FrmKMConvertAdd. Searching calls LoadDb, which moves the
 * pager to page 1, and the rows are filled in CtlMyPage1_OnPageChange, the pager's page-change
 * handler. After an edit only the changed row is fetched again; after an add or a copy the search
 * is run again; after a delete the row is removed locally once the server agrees. The context-menu
 * items and double-click call PerformClick on the buttons, so each action has a single handler.
 */
using MyPage;
using RyWeb;
using ryCommon;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenriLia.DbOp
{
    public partial class FrmKMConvertView : Form
    {
        public FrmKMConvertView()
        {

            InitializeComponent();

            // Each column reads one property from its row object, so every object in the list must
            // be a KMConvertInfo or the cast throws.
            OlvName.AspectGetter = delegate (object x) { return ((KMConvertInfo)x).Name; };
            OlvTypeName.AspectGetter = delegate (object x) { return ((KMConvertInfo)x).TypeName; };
            OlvDetailName.AspectGetter = delegate (object x) { return ((KMConvertInfo)x).DetailName; };

        }
        
        

        /// <summary>
        /// Used as the window title and as the ending of the dialog and menu captions, for example
        /// "添加" + titleName.
        /// </summary>
        private string titleName = "税法科目转换表";

        private void RySearch1_OnSearch(object sender, EventArgs e)
        {
            LoadDb();
        }

        private void CtlMyPage1_OnPageChange(object sender, EventArgs e)
        {
            // Clearing first means a failed request leaves the list empty rather than showing the
            // previous page's rows.
            LvCbResult.ClearObjects();

            var l = new List<KMConvertInfo>();

            // The search text is escaped so that characters such as & in it cannot start a new
            // parameter in the posted string; the page number comes from the pager.
            var postStr = "api=GetKMConvertList&name=" + RyWeb.WebDecode.Escape(rySearch1.Text) + "&page=" + ctlMyPage1.GetCurrPageIndex();
            var Result = API.PostUser(postStr);

            if (Result.IsOK)
            {
                // The server's total and page size replace the pager's values; a missing key gives
                // 0.
                var Count = Result.Get("Count", 0);
                ctlMyPage1.RecordCount = Count;
                var PageSize = Result.Get("PageSize", 0);
                ctlMyPage1.PageSize = PageSize;
                var Dt = Result.List;
                for (var index = 0; index < Dt.Rows.Count; index++)
                {
                    var Row = Dt.Rows[index];
                    l.Add(new KMConvertInfo()
                    {
                        Id = Row["id"].ToInt(),
                        Name = Row["Name"].ToString(),
                        TypeName = Row["TypeName"].ToString(),
                        DetailName = Row["DetailName"].ToString(),
                        AddTime = Row["AddTime"].ToInt64().ToDateTime()
                    });
                }
            }
            else
            {
                // On failure l stays empty, so the AddObjects call below adds nothing.
                MessageBox.Show(Result.ResultText, "错误代码:" + Result.Result.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


            //加载数据库列表
            LvCbResult.AddObjects(l);

        }

        /// <summary>
        /// Fetches one record by id and copies Name, TypeName and DetailName into the model at list
        /// position index, then redraws only that row. Id and AddTime are not refreshed. If the
        /// server returns no rows, the row is left as it was.
        /// </summary>
        private void GetRow(int id,int index)
        {
            var postStr = "api=GetKMConvert&id=" + id;
            var res = API.PostUser(postStr);
            if (res.IsOK)
            {
                var Dt = res.List;
                if (Dt.Rows.Count > 0)
                {
                    var Row = Dt.Rows[0];

                    KMConvertInfo t = (KMConvertInfo)LvCbResult.GetModelObject(index);
                    t.Name = Row["Name"].ToString();
                    t.TypeName = Row["TypeName"].ToString();
                    t.DetailName = Row["DetailName"].ToString();
                    LvCbResult.UpdateObject(t);
                }
            }
            else
            {
                API.ErrorJson(res);
            }
        }

        //查询数据库
        public void LoadDb()
        {
            ctlMyPage1.RecordCount = 1;
            ctlMyPage1.GotoPageIndex(1);
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // isAdd = 1 opens the dialog in add mode. Saving with OK reruns the search, so the new
            // record shows up in the server's order.
            var frmAdd = new FrmKMConvertAdd
            {
                Text = "添加" + titleName,
                Icon = this.Icon,
                isAdd = 1
            };
            if (frmAdd.ShowDialog() == DialogResult.OK)
            {
                rySearch1.PerformClick();
            }
            frmAdd.Dispose();
        }

        private void BtnEdit_Click(object sender, EventArgs e)
        {
            if (LvCbResult.SelectedObject == null)
            {
                return;
            }
            KMConvertInfo t = (KMConvertInfo)LvCbResult.SelectedObject;
            var id = t.Id;


            var frmEdit = new FrmKMConvertAdd
            {
                Text = "修改" + titleName,
                Icon = this.Icon,
                isAdd = 0
            };

            // The dialog is given the selected record's id before it is shown.
            frmEdit.GetInfo(id.ToString());

            if (frmEdit.ShowDialog() == DialogResult.OK)
            {
                // The selection is read again after the modal dialog closes, and only that row is
                // refreshed.
                GetRow(id, LvCbResult.SelectedIndex);
            }
            frmEdit.Dispose();
        }

        private void BtnDel_Click(object sender, EventArgs e)
        {
            if (LvCbResult.SelectedObject == null)
            {
                MessageBox.Show("请先选择要删除的项。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            KMConvertInfo t = (KMConvertInfo)LvCbResult.SelectedObject;
            // Only No cancels the delete; Yes goes on to the request.
            if (FennoNo.Msg.ShowMsg("确定要删除该项吗？一旦删除将不可恢复。", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
            {
                return;
            }

            var postStr = "api=DelKMConvert&id=" + t.Id;
            var res = API.PostUser(postStr);
            if (res.IsOK)
            {
                // The row is removed locally without a reload, so the pager's record count stays
                // the same until the next search.
                LvCbResult.RemoveObject(t);
            }
            else
            {
                API.ErrorJson(res);
            }
        }
        private void FrmView_Load(object sender, EventArgs e)
        {
            // The menu captions are set from titleName, and the search then loads page 1 for the
            // first time.
            this.Text = titleName;
            添加数据ToolStripMenuItem.Text = "添加" + titleName;
            修改数据ToolStripMenuItem.Text = "修改" + titleName;
            删除数据ToolStripMenuItem.Text = "删除" + titleName;
            rySearch1.PerformClick();
        }

        #region 右击菜单
        private void 添加数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnAdd.PerformClick();
        }
        private void 修改数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnEdit.PerformClick();
        }
        private void 删除数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnDel.PerformClick();
        }
        private void 复制并添加数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (LvCbResult.SelectedObject == null)
            {
                return;
            }
            KMConvertInfo t = (KMConvertInfo)LvCbResult.SelectedObject;
            var id = t.Id;


            // Copy mode: the dialog gets the selected record's id but has isAdd = 1, so saving
            // adds a new record instead of changing the old one.
            var frmEdit = new FrmKMConvertAdd
            {
                Text = "添加" + titleName,
                Icon = this.Icon,
                isAdd = 1
            };

            frmEdit.GetInfo(id.ToString());

            if (frmEdit.ShowDialog() == DialogResult.OK)
            {
                
                rySearch1.PerformClick();
            }
            frmEdit.Dispose();
        }
        #endregion


        private void LvCbResult_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A left double-click goes through the edit menu item to btnEdit, so nothing
                // happens unless a row is selected.
                修改数据ToolStripMenuItem.PerformClick();
            }
        }
    }

    internal class KMConvertInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string TypeName { get; set; }
        public string DetailName { get; set; }
        public DateTime AddTime { get; set; }

        /// <summary>
        /// The pattern gives year-month-day, the full weekday name, then 24-hour time; the weekday
        /// name follows the current culture.
        /// </summary>
        public string AddTimeStr { get { return AddTime.ToString("yyyy-MM-dd dddd HH:mm:ss"); } }
    }
}
