/*
 * Shows every record of one server API in an ObjectListView, with each DataRow used directly as a
 * list item. The constructor adds the columns. Load sets which buttons show from SelectedMode,
 * EditForm and ByMonth, then calls LoadList. Add and Edit build EditForm by reflection, show it as
 * a dialog and reload the list on OK. In select modes, OK fills SelectedRows and closes the form,
 * and subclasses read those rows afterwards. SelectedMode must be set before the form loads.
 */
using BrightIdeasSoftware;
using FennoNo;
using ryCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZenriLia.Config;

namespace ZenriLia.DbOp
{
    /// <summary>
    /// 数据列表页:列出接口的全部记录,新增、修改用编辑窗口,删除前确认;也可用于选择记录
    /// </summary>
    public class FrmDataView : Form
    {
        private ryControls.ButtonEx BtnAdd;
        private ryControls.ButtonEx BtnEdit;
        private ryControls.ButtonEx BtnDel;
        private ryControls.ButtonEx BtnOK;
        private ryControls.ButtonEx BtnCancel;
        protected DateTimePicker DtMonth;
        protected Panel PnlTop;
        protected ObjectListView LvView;
        private System.ComponentModel.IContainer components = null;

        public FrmDataView()
        {
            InitializeComponent();
        }

        /// <param name="apiName">接口名</param>
        /// <param name="editForm">编辑窗口(SKinForm),为 null 时不能新增、修改、删除</param>
        /// <param name="columns">显示的列</param>
        public FrmDataView(string apiName, Type editForm, ColumnInfo[] columns) : this()
        {
            APIName = apiName;
            EditForm = editForm;
            // 设备研发占比按月设置,设备本身不在这里增删
            ByMonth = editForm == typeof(FrmEditDevicesZJ);
            foreach (ColumnInfo c in columns)
            {
                AddColumn(c);
            }
        }

        public string APIName { get; set; } = "";

        public Type EditForm { get; set; }

        public bool ByMonth { get; set; }

        /// <summary>
        /// 0 管理,1 单选,2 多选
        /// </summary>
        public int SelectedMode { get; set; } = 0;

        /// <summary>
        /// 确定时选中(单选)或勾选(多选)的记录
        /// </summary>
        protected List<DataRow> SelectedRows { get; } = new List<DataRow>();

        protected OLVColumn AddColumn(ColumnInfo c)
        {
            string id = c.Id;
            OLVColumn column = new OLVColumn() { Text = c.Text, Width = c.Width };
            // The column id is captured for this getter. A row whose table lacks the column shows
            // "" instead of throwing.
            column.AspectGetter = x => ((DataRow)x).Table.Columns.Contains(id) ? ((DataRow)x)[id] : "";
            // The column is added to both AllColumns and Columns so ObjectListView knows about it
            // and also shows it.
            LvView.AllColumns.Add(column);
            LvView.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// 重新读取列表
        /// </summary>
        public void LoadList()
        {
            // getall=1 asks for the whole list. On failure the error is shown and the current list
            // is kept.
            PostResult result = API.PostUser("api=" + APIName + "&model_type=getlist&getall=1");
            if (!result.IsOK)
            {
                API.ErrorJson(result);
                return;
            }
            var rows = new List<DataRow>();
            // The rows themselves become the list items, so the getters, the delete code and
            // SelectedRows can all cast items back to DataRow.
            foreach (DataRow row in result.List.Rows)
            {
                rows.Add(row);
            }
            LvView.SetObjects(rows);
        }

        private void FrmDataView_Load(object sender, EventArgs e)
        {
            // Management needs mode 0 and an edit form. For example, FrmDidsView passes no edit
            // form and sets mode 1, so only OK and Cancel show.
            bool manage = SelectedMode == 0 && EditForm != null;
            BtnAdd.Visible = manage && !ByMonth;
            BtnEdit.Visible = manage;
            BtnDel.Visible = manage && !ByMonth;
            BtnOK.Visible = SelectedMode > 0;
            BtnCancel.Visible = SelectedMode > 0;
            DtMonth.Visible = ByMonth;
            // Checkboxes appear only for multi-select, because BtnOK_Click reads CheckedObjects in
            // that mode.
            LvView.CheckBoxes = SelectedMode == 2;
            LoadList();
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // EditForm must derive from SKinForm and have a parameterless constructor. A selectId
            // of "-1" marks a new record.
            SKinForm frm = (SKinForm)Activator.CreateInstance(EditForm);
            frm.IsAdd = 1;
            frm.selectId = "-1";
            frm.selectDt = DateTime.Now.ToInt64();
            ShowEdit(frm);
        }

        private void BtnEdit_Click(object sender, EventArgs e)
        {
            DataRow row = LvView.SelectedObject as DataRow;
            if (row == null)
            {
                return;
            }
            SKinForm frm = (SKinForm)Activator.CreateInstance(EditForm);
            frm.IsAdd = 0;
            frm.selectDt = DateTime.Now.ToInt64();
            if (ByMonth)
            {
                // Here the row is a device, and the dialog edits that device's month record, not
                // the row's own id.
                SetDeviceMonth((FrmEditDevicesZJ)frm, row);
            }
            else
            {
                frm.GetInfo(row["id"].ToString());
            }
            ShowEdit(frm);
        }

        /// <summary>
        /// 设备在所选月份的研发占比:没有记录时为新记录 "-1"
        /// </summary>
        private void SetDeviceMonth(FrmEditDevicesZJ frm, DataRow row)
        {
            frm.DeviceId = row["id"].ToInt();
            frm.Year = DtMonth.Value.Year;
            frm.Month = DtMonth.Value.Month;
            frm.TxtName.Text = row["name"].ToString();
            frm.TxtModel.Text = row["model"].ToString();
            // "-1" stays when the server has no record for this device and month, so the dialog
            // creates one. When records exist, the first row is used.
            string zjId = "-1";
            // The query uses the edit form's APIName, not this list's, with the device and month
            // as filters.
            PostResult result = API.PostUser("api=" + frm.APIName + "&model_type=getlist&getall=1&DeviceId=" + frm.DeviceId + "&year=" + frm.Year + "&month=" + frm.Month);
            if (result.IsOK && result.List.Rows.Count > 0)
            {
                zjId = result.List.Rows[0]["id"].ToString();
            }
            frm.GetInfo(zjId);
        }

        private void ShowEdit(SKinForm frm)
        {
            // The list reloads only when the dialog returns OK. The dialog is disposed in every
            // case, because ShowDialog leaves disposal to the caller.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                LoadList();
            }
            frm.Dispose();
        }

        private void BtnDel_Click(object sender, EventArgs e)
        {
            DataRow row = LvView.SelectedObject as DataRow;
            if (row == null)
            {
                return;
            }
            if (Msg.ShowMsg("确定要删除该项吗？一旦删除将不可恢复。", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
            {
                return;
            }
            // The row's id is sent as it is. A failed delete shows the error and leaves the list
            // unchanged.
            PostResult result = API.PostUser("api=" + APIName + "&model_type=del&id=" + row["id"]);
            if (result.IsOK)
            {
                LoadList();
            }
            else
            {
                API.ErrorJson(result);
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // SelectedRows is cleared first, so pressing OK again does not add duplicates.
            SelectedRows.Clear();
            // In multi-select mode, nothing checked still closes with OK and an empty
            // SelectedRows.
            if (SelectedMode == 2)
            {
                foreach (object x in LvView.CheckedObjects)
                {
                    SelectedRows.Add((DataRow)x);
                }
            }
            else if (LvView.SelectedObject != null)
            {
                SelectedRows.Add((DataRow)LvView.SelectedObject);
            }
            else
            {
                Msg.ShowMsg("请先选择一项。", "提示");
                return;
            }
            // Setting DialogResult closes the modal form, and the caller then reads SelectedRows.
            DialogResult = DialogResult.OK;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void LvView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double click confirms in single-select mode. In manage mode it edits, but only
            // when BtnEdit is visible. In multi-select mode it does nothing.
            if (SelectedMode == 1)
            {
                BtnOK.PerformClick();
            }
            else if (BtnEdit.Visible)
            {
                BtnEdit.PerformClick();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.PnlTop = new System.Windows.Forms.Panel();
            this.BtnAdd = new ryControls.ButtonEx();
            this.BtnEdit = new ryControls.ButtonEx();
            this.BtnDel = new ryControls.ButtonEx();
            this.BtnOK = new ryControls.ButtonEx();
            this.BtnCancel = new ryControls.ButtonEx();
            this.DtMonth = new System.Windows.Forms.DateTimePicker();
            this.LvView = new BrightIdeasSoftware.ObjectListView();
            this.PnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LvView)).BeginInit();
            this.SuspendLayout();
            // 
            // PnlTop
            // 
            this.PnlTop.Controls.Add(this.DtMonth);
            this.PnlTop.Controls.Add(this.BtnCancel);
            this.PnlTop.Controls.Add(this.BtnOK);
            this.PnlTop.Controls.Add(this.BtnDel);
            this.PnlTop.Controls.Add(this.BtnEdit);
            this.PnlTop.Controls.Add(this.BtnAdd);
            this.PnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTop.Location = new System.Drawing.Point(0, 0);
            this.PnlTop.Name = "PnlTop";
            this.PnlTop.Size = new System.Drawing.Size(700, 40);
            this.PnlTop.TabIndex = 0;
            // 
            // BtnAdd
            // 
            this.BtnAdd.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnAdd.Location = new System.Drawing.Point(10, 7);
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new System.Drawing.Size(65, 27);
            this.BtnAdd.TabIndex = 0;
            this.BtnAdd.Text = "新增";
            this.BtnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // BtnEdit
            // 
            this.BtnEdit.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnEdit.Location = new System.Drawing.Point(81, 7);
            this.BtnEdit.Name = "BtnEdit";
            this.BtnEdit.Size = new System.Drawing.Size(65, 27);
            this.BtnEdit.TabIndex = 1;
            this.BtnEdit.Text = "修改";
            this.BtnEdit.Click += new System.EventHandler(this.BtnEdit_Click);
            // 
            // BtnDel
            // 
            this.BtnDel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnDel.Location = new System.Drawing.Point(152, 7);
            this.BtnDel.Name = "BtnDel";
            this.BtnDel.Size = new System.Drawing.Size(65, 27);
            this.BtnDel.TabIndex = 2;
            this.BtnDel.Text = "删除";
            this.BtnDel.Click += new System.EventHandler(this.BtnDel_Click);
            // 
            // BtnOK
            // 
            this.BtnOK.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnOK.Location = new System.Drawing.Point(10, 7);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(65, 27);
            this.BtnOK.TabIndex = 3;
            this.BtnOK.Text = "确定";
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(76)))), ((int)(((byte)(95)))));
            this.BtnCancel.Location = new System.Drawing.Point(81, 7);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(65, 27);
            this.BtnCancel.TabIndex = 4;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // DtMonth
            // 
            this.DtMonth.CustomFormat = "yyyy年MM月";
            this.DtMonth.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DtMonth.Location = new System.Drawing.Point(223, 10);
            this.DtMonth.Name = "DtMonth";
            this.DtMonth.ShowUpDown = true;
            this.DtMonth.Size = new System.Drawing.Size(103, 21);
            this.DtMonth.TabIndex = 5;
            // 
            // LvView
            // 
            this.LvView.CellEditUseWholeCell = false;
            this.LvView.Cursor = System.Windows.Forms.Cursors.Default;
            this.LvView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LvView.FullRowSelect = true;
            this.LvView.HideSelection = false;
            this.LvView.Location = new System.Drawing.Point(0, 40);
            this.LvView.MultiSelect = false;
            this.LvView.Name = "LvView";
            this.LvView.RowHeight = 25;
            this.LvView.Size = new System.Drawing.Size(700, 420);
            this.LvView.TabIndex = 1;
            this.LvView.UseCompatibleStateImageBehavior = false;
            this.LvView.View = System.Windows.Forms.View.Details;
            this.LvView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LvView_MouseDoubleClick);
            // 
            // FrmDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 460);
            this.Controls.Add(this.LvView);
            this.Controls.Add(this.PnlTop);
            this.Name = "FrmDataView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "列表";
            this.Load += new System.EventHandler(this.FrmDataView_Load);
            this.PnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LvView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
