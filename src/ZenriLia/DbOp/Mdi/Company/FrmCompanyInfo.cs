/*
 * Shows the company's stored details in an embedded web view. The constructor builds the controls
 * and calls Init on myWeb1. On Load, GetCompany posts the CompanyInfo request, builds an HTML
 * table from the first returned row through AddRow, and hands the string to myWeb1.
 */
using RyWeb;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Windows.Forms;

namespace ZenriLia.DbOp.Mdi.Company
{
    public class FrmCompanyInfo : Form
    {
        public FrmCompanyInfo()
        {
            InitializeComponent();
            this.myWeb1.Init();
        }

        private ZenriLia.OTools.MyWeb myWeb1;
        private System.ComponentModel.IContainer components = null;
        void GetCompany()
        {
            var html = "";
            var res = API.PostUser("api=CompanyInfo");
            // If the request fails, html stays empty and the view is loaded blank.
            if (res.IsOK)
            {
                DataTable dt = res.List;

                html += "<table class=\"layui-table\" style=\"width:98%\">";
                html += "<tr>";
                html += "<th style=\"width:140px\">名称</th>";
                html += "<th>内容</th>";
                html += "</tr>";
                // Only the first row is shown; with no rows the table keeps just its header row.
                if (dt.Rows.Count > 0)
                {
                    var r = dt.Rows[0];
                    AddRow(ref html, "公司名称", r["name"].ToString());
                    AddRow(ref html, "公司地址", r["companyAddr"].ToString());
                    AddRow(ref html, "统一社会信用代码", r["USCC"].ToString());
                    AddRow(ref html, "所属行业", r["Industry"].ToString());
                    AddRow(ref html, "注册资金", r["RegMoney"].ToString());
                }
                html += "</table>";
            }
            myWeb1.LoadContentHtml(html);
        }

        /// <summary>
        /// Appends one label/value row. Both cells are HTML-encoded, so a value containing '&lt;'
        /// or '&amp;' shows as text and is not parsed as markup. html is passed by ref because each
        /// += makes a new string, and the caller's variable must receive it.
        /// </summary>
        private static void AddRow(ref string html,string name,string value)
        {
            html += "<tr>";
            html += "<td>" + HttpUtility.HtmlEncode(name) + "</td>";
            html += "<td>" + HttpUtility.HtmlEncode(value) + "</td>";
            html += "</tr>";
        }
        private void FrmCompanyInfo_Load(object sender, EventArgs e)
        {
            GetCompany();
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
            this.myWeb1 = new ZenriLia.OTools.MyWeb();
            this.SuspendLayout();
            this.myWeb1.BackColor = System.Drawing.Color.White;
            this.myWeb1.ContentHtml = "";
            this.myWeb1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myWeb1.Location = new System.Drawing.Point(0, 0);
            this.myWeb1.Name = "myWeb1";
            this.myWeb1.RemoteCallbackInvokeMode = Chromium.WebBrowser.JSInvokeMode.Inherit;
            this.myWeb1.Size = new System.Drawing.Size(870, 514);
            this.myWeb1.TabIndex = 0;
            this.myWeb1.Text = "myWeb1";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(870, 514);
            this.Controls.Add(this.myWeb1);
            this.DoubleBuffered = true;
            this.Name = "FrmCompanyInfo";
            this.Text = "公司信息";
            this.Load += new System.EventHandler(this.FrmCompanyInfo_Load);
            this.ResumeLayout(false);
        }
    }
}
