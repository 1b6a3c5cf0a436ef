/*
 * Implements the login window. On load it reads the saved company number, user id and encrypted
 * password from Setting.dat and starts a software update check. Login posts the credentials to the
 * user.aspx API on a worker thread and stores the reply in Public_Config. That thread waits until
 * an update event sets CanLogin, so no request goes out before the update check ends. Companies
 * that log in successfully are kept in Login_Company.dat and offered in LvCompany as the user
 * types, while ProcUse keeps that list closed as Load fills the fields.
 */
using ryCommon;
using ryControls;
using RyHardWare;
using RyWeb;
using rySafe;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LiveUpdate;
using Newtonsoft.Json.Linq;
using WebAPI;

namespace ZenriLia
{
    /// <summary>
    /// 登陆
    /// </summary>
    public partial class FrmLogin : Form
    {
        /// <summary>
        /// Row type for LvCompany. The constructor's AspectGetters cast every row to this class.
        /// </summary>
        class CompanyInfo
        {
            public string CompanyId { get; set; } = "";
            public string CompanyName { get; set; } = "";
        }
        /// <summary>
        /// 是否已经完成软件更新检查,准备好登陆
        /// </summary>
        public bool CanLogin { get; set; } = false;
        /// <summary>
        /// Filled from Login_Company.dat in FrmLogin_Load, only on the path without a saved
        /// password, and filtered by ShowCompany.
        /// </summary>
        List<CompanyInfo> CompanyList { get; set; } = new List<CompanyInfo>();
        /// <summary>
        /// 登陆
        /// </summary>
        public FrmLogin()
        {
            InitializeComponent();

            // Each getter casts straight to CompanyInfo, so LvCompany must only hold CompanyInfo
            // objects, as ShowCompany supplies.
            OlvNum.AspectGetter = ((x) => { return ((CompanyInfo)x).CompanyId; });
            OlvCompanyName.AspectGetter = ((x) => { return ((CompanyInfo)x).CompanyName; });
        }

        /// <summary>
        /// 取消登陆
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form and returns Cancel to the caller.
            DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// 登陆
        /// </summary>
        private void Login()
        {
            // Runs on the thread started by BtnLogin_Click, so all control access goes through
            // Invoke. Any exception re-enables the inputs and shows its message.
            try
            {
                // Polls every 100 ms until Update_OnNoUpdate or Update_OnUpdateCancel sets
                // CanLogin. Until one of them fires, no request is sent and the inputs stay
                // disabled.
                while (CanLogin == false)
                {
                    Thread.Sleep(100);
                }
                // Cleared before the request, so a failed attempt leaves no cookie from an earlier
                // session.
                Public_Config.Cookie = "";

                // Each value is escaped, so characters such as & or = in a password can't split
                // the form body.
                var result = Public_Config.ry_api.Post($"{Public_Config.Api_Url}user.aspx", $"api=Login&userid={WebDecode.Escape(Public_Config.UserId)}&companysn={WebDecode.Escape(Public_Config.CompanySN)}&pwd={WebDecode.Escape(Public_Config.Pwd)}");

                string html = API.GetJson(result.Html);
                // An empty result from API.GetJson means no usable JSON. The else branch then
                // shows the raw response Html.
                if (html.Length > 0)
                {
                    Json json = new Json(html);
                    int code = json.GetJsonValue("code", 0);
                    // A database error code causes exactly one repeat of the same post. If that
                    // repeat returns no JSON, code and json keep the first reply's values.
                    if (code == ResultVar.json_DbError)
                    {
                        result = Public_Config.ry_api.Post($"{Public_Config.Api_Url}user.aspx", $"api=Login&userid={WebDecode.Escape(Public_Config.UserId)}&companysn={WebDecode.Escape(Public_Config.CompanySN)}&pwd={WebDecode.Escape(Public_Config.Pwd)}");
                        html = API.GetJson(result.Html);
                        if (html.Length > 0)
                        {
                            // The same Json object is reused, so the later msg and field reads
                            // come from the second reply.
                            json.Text = html;
                            code = json.GetJsonValue("code", 0);
                        }
                    }
                    if (code == ResultVar.json_Success)
                    {
                        Public_Config.NickName = json.GetJsonValue("NickName");
                        Public_Config.IsAdmin = json.GetJsonValue("isAdmin").ToInt();
                        Public_Config.CompanyName = json.GetJsonValue("companyName");
                        // Taken from result, which after a retry is the second response.
                        Public_Config.Cookie = result.Cookie;
                        Public_Config.OutTime = json.GetJsonValue("outtime").ToInt64().ToDateTime();
                        // Writing settings and setting DialogResult touch controls, so they run on
                        // the UI thread.
                        Invoke(new Action(() =>
                        {
                            Ini ini = new Ini($"{Soft_ConstInfo.UserDataFolder}\\Setting.dat");
                            // IsAutoLogin becomes 2 for auto login with a stored password, 1 for
                            // remembering the id only, and 0 for neither. The id and sn keys are
                            // written in both checked cases.
                            if (chkAutoLogin.Checked || chkRememberUserId.Checked)
                            {
                                ini.WriteIni("User", "id", Public_Config.UserId);
                                ini.WriteIni("User", "sn", Public_Config.CompanySN);
                                if (chkAutoLogin.Checked)
                                {
                                    Public_Config.IsAutoLogin = 2;
                                    // The stored password is AES-encoded with a key made of the
                                    // machine's MAC list and the user id, after the same prefix
                                    // that Load checks. It only decodes on that machine for that
                                    // id.
                                    ini.WriteIni("User", "pwd", AES.Encode("121" + Public_Config.Pwd, RyHardWare.Network.GetMacs() + "|" + Public_Config.UserId));
                                }
                                else
                                {
                                    Public_Config.IsAutoLogin = 1;
                                    ini.DelKey("User", "pwd");
                                }
                            }
                            else
                            {
                                // Only the id key is removed on this path. The sn and pwd keys are
                                // left as they are.
                                ini.DelKey("User", "id");
                                Public_Config.IsAutoLogin = 0;
                            }
                            // Runs before DialogResult closes the form, so the history file is
                            // written first.
                            SaveCompany();
                            DialogResult = System.Windows.Forms.DialogResult.OK;
                        }));
                    }
                    else
                    {
                        Invoke(new Action(() =>
                        {
                            // The caption carries the numeric code and the body carries the
                            // server's msg field.
                            MessageBox.Show(json.GetJsonValue("msg"), "错误代码:" + code.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }));
                        EndLoginUI();
                    }
                }
                else
                {
                    EndLoginUI();
                    Invoke(new Action(() =>
                    {
                        MessageBox.Show("服务器异常,请联系管理员=>" + result.Html, "错误代码:-100000", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }));
                }
            }
            catch (Exception ex)
            {
                EndLoginUI();
                Invoke(new Action(() =>
                {
                    MessageBox.Show("服务器异常,请联系管理员=>" + ex.Message, "错误代码:-100000", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }));
            }
        }
        /// <summary>
        /// 记录登陆成功的公司,供公司编号输入框提示
        /// </summary>
        private void SaveCompany()
        {
            // Read-modify-write of the company history. If "datas" is missing, the list starts as
            // a new empty JArray.
            string file = Soft_ConstInfo.UserDataFolder + "\\Login_Company.dat";
            var json = new Json(RyFiles.ReadAllText(file));
            JArray jarr = json.GetJsonValue("datas", new JArray());
            // Walks backwards so that RemoveAt doesn't shift entries not yet checked. Every
            // earlier entry with this company number is dropped and the entry is appended, so the
            // latest login comes last: [A,B,A] after logging into A becomes [B,A].
            for (int i = jarr.Count - 1; i >= 0; i--)
            {
                if (jarr[i].GetValue("CompanyId", "") == Public_Config.CompanySN)
                {
                    jarr.RemoveAt(i);
                }
            }
            jarr.Add(new JObject() { ["CompanyId"] = Public_Config.CompanySN, ["CompanyName"] = Public_Config.CompanyName });
            json.SetJsonValue("datas", jarr);
            // Replaces the whole file with the updated JSON text.
            File.WriteAllText(file, json.Text);
        }
        /// <summary>
        /// 结束登陆操作
        /// </summary>
        private void EndLoginUI()
        {
            // Called from the worker thread, hence Invoke. The checkboxes are never disabled, so
            // they aren't restored.
            Invoke(new Action(() =>
            {
                TxtCompanySN.Enabled = true;
                txtUserId.Enabled = true;
                txtPwd.Enabled = true;
                btnLogin.Enabled = true;
            }));
        }
        /// <summary>
        /// 开始登陆
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLogin_Click(object sender, EventArgs e)
        {
            // The user id and password lengths are checked against IsInRange(1, 20) and
            // IsInRange(1, 25). The company number isn't checked, so an empty one is sent as-is.
            if (txtUserId.Text.Length.IsInRange(1, 20) == false)
            {
                MessageBox.Show("请输入有效的用户id", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (txtPwd.Text.Length.IsInRange(1, 25) == false)
            {
                MessageBox.Show("请输入有效的密码", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The inputs stay disabled until EndLoginUI or the form closes, which prevents a
            // second login thread from starting.
            TxtCompanySN.Enabled = false;
            txtUserId.Enabled = false;
            txtPwd.Enabled = false;
            btnLogin.Enabled = false;
            // Login reads these values from Public_Config, not from the controls, so they must be
            // copied before the thread starts.
            Public_Config.CompanySN = TxtCompanySN.Text;
            Public_Config.UserId = txtUserId.Text;
            Public_Config.Pwd = txtPwd.Text;

            // Login runs off the UI thread because it may wait on CanLogin and on the network.
            Thread t_login = new Thread(Login);
            t_login.Start();
        }
        /// <summary>
        /// 回车键登陆
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                // Goes through the same validation as a mouse click.
                btnLogin.PerformClick();
            }
        }
        /// <summary>
        /// 取消软件更新时
        /// </summary>
        private void Update_OnUpdateCancel(object sender, EventArgs e)
        {
            // Either update outcome releases the wait loop in Login.
            CanLogin = true;
        }
        /// <summary>
        /// 没有可以用更新时
        /// </summary>
        private void Update_OnNoUpdate(object sender, EventArgs e)
        {
            // Same effect as cancelling: Login may proceed.
            CanLogin = true;
        }
        /// <summary>
        /// 页面显示时检查软件升级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmLogin_Load(object sender, EventArgs e)
        {
            // The data folder is created only when its parent directory already exists.
            if (Directory.Exists(Path.GetDirectoryName(Soft_ConstInfo.UserDataFolder)))
            {
                Directory.CreateDirectory(Soft_ConstInfo.UserDataFolder);
            }
            //检查软件更新
            RyUpdate ry_up = new RyUpdate(Public_Config.Update_Url);
            ry_up.OnNoUpdate += (Update_OnNoUpdate);
            ry_up.OnUpdateCancel += (Update_OnUpdateCancel);
            ry_up.ParentForm = this;
            // The Login thread waits on the events wired just above.
            ry_up.CheckUpdate();

            // Setting TxtCompanySN.Text below raises TextChanged2. ProcUse makes ShowCompany
            // ignore it, so the list stays closed.
            ProcUse = true;
            lblTitle.Text = "道商云";
            Ini ini = new Ini($"{Soft_ConstInfo.UserDataFolder}\\Setting.dat");
            // Saved values win. The Public_Config values are only used as defaults.
            TxtCompanySN.Text = ini.ReadIni("User", "sn", Public_Config.CompanySN);
            txtUserId.Text = ini.ReadIni("User", "id", Public_Config.UserId);
            if (txtUserId.Text != "")
            {
                chkRememberUserId.Checked = true;
            }
            // The key uses the user id just loaded, so a password saved under another id or on
            // another machine won't carry the prefix and is discarded.
            string s_pwd = AES.Decode(ini.ReadIni("User", "pwd", ""), RyHardWare.Network.GetMacs() + "|" + txtUserId.Text);
            // The prefix must sit at index 0. Its three characters are then stripped to recover
            // the password.
            if (s_pwd.IndexOf("121") == 0)
            {
                s_pwd = s_pwd.Substring(3);
            }
            else
            {
                s_pwd = "";
            }
            txtPwd.Text = s_pwd;
            if (s_pwd != "")
            {
                chkAutoLogin.Checked = true;
                TxtCompanySN.Enabled = false;
                txtUserId.Enabled = false;
                txtPwd.Enabled = false;
                // Auto login: PerformClick runs BtnLogin_Click's validation and starts the login
                // thread. CompanyList isn't loaded on this path.
                btnLogin.PerformClick();
            }
            else
            {
                txtUserId.SelectionLength = 0;
                txtUserId.SelectionStart = 0;
                if (txtUserId.Text == "")
                {
                    txtUserId.Select();
                }
                else
                {
                    txtPwd.Select();
                }
                //加载公司
                var json = new Json(RyFiles.ReadAllText(Soft_ConstInfo.UserDataFolder + "\\Login_Company.dat"));
                CompanyList.Clear();
                JArray jarr = json.GetJsonValue("datas", new JArray());
                // Missing fields in an entry become empty strings.
                for (int i = 0; i < jarr.Count; i++)
                {
                    var item = jarr[i];
                    CompanyList.Add(new CompanyInfo()
                    {
                        CompanyId = item.GetValue("CompanyId", ""),
                        CompanyName = item.GetValue("CompanyName", ""),
                    });
                }
            }
            ProcUse = false;
        }

        private void ChkAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            // Auto login forces remember-id on, since the saved id is also part of the password's
            // decoding key.
            if (chkAutoLogin.Checked)
            {
                chkRememberUserId.Checked = true;
            }
        }

        private void LblRegUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// True only while FrmLogin_Load fills the fields. ShowCompany returns early while it is
        /// set.
        /// </summary>
        bool ProcUse = false;

        /// <summary>
        /// 显示公司搜索框
        /// </summary>
        private void ShowCompany()
        {
            if (ProcUse)
            {
                return;
            }
            if (LvCompany.Visible == false)
            {
                LvCompany.Visible = true;
                LvCompany.BringToFront();
            }

            var search_text = TxtCompanySN.Text;
            // A company matches when IndexOfEx finds the typed text in its name or number. Empty
            // text matches every company.
            var show_list = CompanyList.Where(x => x.CompanyName.IndexOfEx(search_text) >= 0 || x.CompanyId.IndexOfEx(search_text) >= 0 || search_text.Length == 0).ToList();
            // When nothing matches, the list is cleared and hidden instead of shown empty.
            if (show_list.Count > 0)
            {
                LvCompany.SetObjects(show_list);
            }
            else
            {
                LvCompany.ClearObjects();
                LvCompany.Visible = false;
            }
        }

        //刷新搜索框
        private void TxtCompanySN_TextChanged2(object sender, EventArgs e)
        {
            ShowCompany();
        }
        //隐藏公司搜索框
        private void FrmLogin_Click(object sender, EventArgs e)
        {
            // Clicking the form background closes the list without changing the company number.
            LvCompany.Visible = false;
        }

        private void LvCompany_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter with no row selected does nothing.
                var selectItem = LvCompany.SelectedObject as CompanyInfo;
                if (selectItem == null)
                {
                    return;
                }
                TxtCompanySN.Text = selectItem.CompanyId;
                LvCompany.Visible = false;
            }
            else if (e.KeyCode == Keys.Up)
            {
                // Up on the first row hands focus back to the text box, mirroring Down in
                // TxtCompanySN_KeyDown.
                if (LvCompany.SelectedIndex == 0)
                {
                    TxtCompanySN.Focus();
                }
            }
        }
        //选择公司
        private void LvCompany_Click(object sender, EventArgs e)
        {
            var selectItem = LvCompany.SelectedObject as CompanyInfo;
            if (selectItem == null)
            {
                return;
            }
            TxtCompanySN.Text = selectItem.CompanyId;
            LvCompany.Visible = false;
        }

        //进入公司搜索框
        private void TxtCompanySN_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                LvCompany.Focus();
                // Down moves focus into the list and selects the first row, so Enter can copy that
                // row's number.
                LvCompany.SelectedIndex = 0;
            }
        }
    }
}
