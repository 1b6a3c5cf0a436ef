/*
 * Shows a home page of icon tiles, each carrying a FormPram that says which form to open and with
 * what arguments. Activating a tile calls OpenTool, which either shows a modal dialog or opens an
 * MDI child in the parent window. If a matching child is already open, OpenTool brings that child
 * forward instead of creating another. The page cannot be closed by the user.
 */
using FennoNo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenriLia.Config;
using ZenriLia.DbOp;
using ZenriLia.DbOp.Mdi;
using ZenriLia.DbOp.Mdi.Company;
using ZenriLia.DbOp.Mdi.Kaoqin;

namespace ZenriLia
{
    public class FrmToolsView : Form
    {
        private BrightIdeasSoftware.TreeListView.TreeRenderer treeRenderer1;
        private ryControls.IconViewEx iconViewEx1;
        private IContainer components = null;
        public FrmToolsView()
        {
            // Must run before the AddTool calls, because it creates iconViewEx1, which those calls
            // fill.
            InitializeComponent();

            AddTool("人员管理", new FormPram() { Type = typeof(FrmPersonView) });
            // Each element of this object[] becomes one constructor argument for FrmDataView: a
            // view name, the editing form's type and the column definitions.
            AddTool("研发项目", new FormPram()
            {
                Type = typeof(FrmDataView),
                StartParam = new object[] { "RDView", typeof(FrmAddRD), new[] {
                    new ColumnInfo { Id = "SN", Text = "项目编号", Width = 100 },
                    new ColumnInfo { Id = "Name", Text = "项目名称", Width = 200 },
                    new ColumnInfo { Id = "dform", Text = "研发形式", Width = 100 },
                    new ColumnInfo { Id = "weight", Text = "权重", Width = 60 },
                    new ColumnInfo { Id = "Des", Text = "备注", Width = 200 } } }
            });
            AddTool("年度金额预测", new FormPram()
            {
                Type = typeof(FrmDataView),
                StartParam = new object[] { "YearYuce", typeof(FrmAddYearYuce), new[] {
                    new ColumnInfo { Id = "Year", Text = "年份", Width = 100 },
                    new ColumnInfo { Id = "Des", Text = "备注", Width = 300 } } }
            });
            // With no StartParam, OpenTool uses the parameterless constructor.
            AddTool("月度金额预测", new FormPram() { Type = typeof(FrmAddMonthYuce) });
            AddTool("设备研发占比", new FormPram()
            {
                Type = typeof(FrmDataView),
                StartParam = new object[] { "DevicesView", typeof(FrmEditDevicesZJ), new[] {
                    new ColumnInfo { Id = "name", Text = "资产名称", Width = 150 },
                    new ColumnInfo { Id = "model", Text = "规格型号", Width = 150 },
                    new ColumnInfo { Id = "Type", Text = "类型", Width = 100 },
                    new ColumnInfo { Id = "Des", Text = "备注", Width = 200 } } }
            });
            AddTool("设备考勤生成", new FormPram() { Type = typeof(FrmAutoCreateDeviceKQ) });
            AddTool("税法科目转换表", new FormPram() { Type = typeof(FrmKMConvertView) });
            AddTool("公司信息", new FormPram() { Type = typeof(FrmCompanyInfo) });
            // Each report object is created once here. OpenTool later compares these same
            // instances to find an already-open report window.
            foreach (IReport report in new IReport[] { new GZ_Total_Report(), new GZFL_Report(), new GZFP_Report(), new CHUKU_Report(), new AccountBookFP_Report() })
            {
                AddTool(report.Name, new FormPram() { Type = typeof(FrmReport), Report = report });
            }
            foreach (IImportExcel import in new IImportExcel[] { new CL_Import(), new DeviceUse_Import(), new DevicesZJ_Import(), new Devices_Import(), new Gongzi_Import(), new MonthAccount_Import(), new YearYuce_Import() })
            {
                // StartParam is the import object itself rather than an array, so OpenTool wraps
                // it as the single constructor argument.
                AddTool(import.Name, new FormPram() { Type = typeof(FrmImportExcel), StartParam = import });
            }
        }

        /// <summary>
        /// 添加一个工具图标
        /// </summary>
        private void AddTool(string title, FormPram pram)
        {
            // The title is later copied to the opened child's Text.
            pram.Title = title;
            iconViewEx1.Items.Add(new ListViewItem(title) { Tag = pram });
        }

        private void IconViewEx1_ItemActivate(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item is selected.
            if (iconViewEx1.SelectedItems.Count > 0)
            {
                OpenTool((FormPram)iconViewEx1.SelectedItems[0].Tag);
            }
        }

        /// <summary>
        /// 打开工具:对话框模式打开,页面以选项卡打开,已打开的页面提到前面
        /// </summary>
        public void OpenTool(FormPram pram)
        {
            // Types derived from SKinForm open modally as a fresh instance each time and are
            // disposed after closing. No reuse check is made, and StartParam is not passed to
            // them.
            if (typeof(SKinForm).IsAssignableFrom(pram.Type))
            {
                SKinForm dialog = (SKinForm)Activator.CreateInstance(pram.Type);
                dialog.GetInfo(dialog.selectId);
                dialog.ShowDialog();
                dialog.Dispose();
                return;
            }
            // Requires this form to be an MDI child of a SkinMdiForm; otherwise the cast or the
            // MdiChildren access fails.
            SkinMdiForm main = (SkinMdiForm)this.MdiParent;
            foreach (Form child in main.MdiChildren)
            {
                // Reports match by report instance. Other tools match by reference to the one
                // FormPram that each tile owns, so reopening a tile finds its window.
                if (pram.Report != null ? FormPram.GetReport(child) == pram.Report : child.Tag == pram)
                {
                    main.ActivateMdiChildForm(child);
                    return;
                }
            }
            Form form;
            if (pram.Report != null)
            {
                form = new FrmReport(pram.Report);
            }
            else if (pram.StartParam != null)
            {
                // For the research-project tile, StartParam is a three-element object[] and is
                // passed as is. For an import tile, "as object[]" yields null, so the import is
                // wrapped as new[] { import }.
                form = (Form)Activator.CreateInstance(pram.Type, pram.StartParam as object[] ?? new[] { pram.StartParam });
            }
            else
            {
                form = (Form)Activator.CreateInstance(pram.Type);
            }
            // Setting the Tag lets the lookup above find this child next time.
            form.Tag = pram;
            form.Text = pram.Title;
            main.CreateNewChild(form);
        }


        private void FrmToolsView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes started by the user are cancelled; closes caused by the MDI parent or by
            // application exit still proceed.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmToolsView));
            treeRenderer1 = new BrightIdeasSoftware.TreeListView.TreeRenderer();
            iconViewEx1 = new ryControls.IconViewEx();
            SuspendLayout();
            // 
            // treeRenderer1
            // 
            treeRenderer1.IsShowGlyphs = true;
            treeRenderer1.IsShowLines = true;
            treeRenderer1.UseTriangles = false;
            // 
            // iconViewEx1
            // 
            iconViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            iconViewEx1.BadgeListImage = (List<Image>)resources.GetObject("iconViewEx1.BadgeListImage");
            iconViewEx1.HideSelection = false;
            iconViewEx1.Icon = null;
            iconViewEx1.IconSize = 64;
            iconViewEx1.IsDrawGridLines = false;
            iconViewEx1.IsDrawIcon = true;
            iconViewEx1.Location = new Point(12, 12);
            iconViewEx1.MultiSelect = false;
            iconViewEx1.Name = "iconViewEx1";
            iconViewEx1.OwnerDraw = true;
            iconViewEx1.SelectedBorderColor = Color.FromArgb(229, 195, 101);
            iconViewEx1.SelectedEndBackColor = Color.FromArgb(255, 236, 181);
            iconViewEx1.SelectedForeColor = Color.Black;
            iconViewEx1.SelectedStartBackColor = Color.FromArgb(255, 251, 237);
            iconViewEx1.Size = new Size(812, 586);
            iconViewEx1.TabIndex = 0;
            iconViewEx1.TextHeight = 20;
            iconViewEx1.TileSize = new Size(100, 100);
            iconViewEx1.UseCompatibleStateImageBehavior = false;
            iconViewEx1.View = View.Tile;
            iconViewEx1.ItemActivate += IconViewEx1_ItemActivate;
            // 
            // FrmToolsView
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(836, 610);
            Controls.Add(iconViewEx1);
            Name = "FrmToolsView";
            Text = "首页";
            FormClosing += FrmToolsView_FormClosing;
            ResumeLayout(false);
        }

        #endregion





    }
}
