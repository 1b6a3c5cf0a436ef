/*
 * Exercises sign-in through FrmLogin, the failure messages raised by API.ErrorJson and the main
 * window's opening layout. TryLogin fills in the fixed company number and user, then presses the
 * login button. The tests pump until the form has settled before they assert anything. Clearing
 * Public_Config.Cookie first makes a test start with no session, so the later API calls depend
 * only on what this login set.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenriLia.Config;
using ZenriLia.DbOp.Mdi.Company;

namespace ZenriLia.Tests
{
    /// <summary>
    /// Login through FrmLogin, the API's error path and the main window's home page.
    /// </summary>
    public class LoginTests
    {
        private static FrmLogin ShowLogin()
        {
            var login = new FrmLogin();
            login.Show();
            return login;
        }

        private static void TryLogin(FrmLogin login, string pwd, bool remember)
        {
            login.Controls["TxtCompanySN"].Text = "10001";
            login.Controls["txtUserId"].Text = "admin";
            login.Controls["txtPwd"].Text = pwd;
            ((CheckBox)login.Controls["chkRememberUserId"]).Checked = remember;
            ((Button)login.Controls["btnLogin"]).PerformClick();
        }

        [Fact]
        public void GoodLoginOpensTheSessionAndRemembersUserAndCompany()
        {
            StandIn.Start();
            Public_Config.Cookie = "";
            var login = ShowLogin();
            TryLogin(login, "123456", true);
            // The form's DialogResult turns OK only once login has finished, so the test waits for
            // it before closing the form and checking the session.
            StandIn.Pump(() => login.DialogResult == DialogResult.OK);
            login.Close();
            Assert.Equal("杭州示例科技有限公司", Public_Config.CompanyName);
            Assert.True(API.PostUser("api=CompanyInfo").IsOK);
            // Logging in with remember checked writes Login_Company.dat under the user data
            // folder, and the next login form reads it back.
            Assert.Contains("杭州示例科技有限公司", File.ReadAllText(Soft_ConstInfo.UserDataFolder + "/Login_Company.dat"));

            // The next start fills in the remembered company and user.
            var again = ShowLogin();
            Assert.Equal("10001", again.Controls["TxtCompanySN"].Text);
            Assert.Equal("admin", again.Controls["txtUserId"].Text);
            // Only the company number and the user are prefilled; the password field stays empty.
            Assert.Equal("", again.Controls["txtPwd"].Text);
            again.Close();
        }

        [Fact]
        public void WrongPasswordShowsTheServersCodeAndKeepsTheFormOpen()
        {
            StandIn.Start();
            using (var boxes = new MessageBoxes())
            {
                var login = ShowLogin();
                TryLogin(login, "wrong", false);
                // Waiting for both a message and the re-enabled button ensures the attempt has
                // fully ended before the asserts. The server's code -2 goes into the caption and
                // the text is empty.
                StandIn.Pump(() => boxes.Seen.Count > 0 && login.Controls["btnLogin"].Enabled);
                Assert.Equal("错误代码:-2|", boxes.Seen[0]);
                Assert.NotEqual(DialogResult.OK, login.DialogResult);
                login.Close();
            }
        }

        [Fact]
        public void CallsWithoutASessionAreRefusedWithTheCodeErrorJsonShows()
        {
            StandIn.Start();
            Public_Config.Cookie = "";
            var result = API.PostUser("api=PersonView&model_type=getlist&getall=1");
            Assert.False(result.IsOK);
            // Without a cookie the call fails with json_UnLogin, and ErrorJson turns that result
            // into code -1002 with the text 未登录.
            Assert.Equal(WebAPI.ResultVar.json_UnLogin, result.Result);
            using (var boxes = new MessageBoxes())
            {
                API.ErrorJson(result);
                Assert.Equal("错误代码:-1002|未登录", boxes.Seen.Single());
            }
        }

        [Fact]
        public void HomePageOpensCompanyInfoOnceAsATabAndStaysOpen()
        {
            StandIn.Login();
            var main = new FrmMainUI_New(new string[0]);
            // LeftPanel is set before Show so that the MDI area is laid out around its width of
            // 200. With BorderWidth b, the client spans from b + 200 to ClientSize.Width - b.
            main.LeftPanel = new Panel() { Width = 200 };
            main.Show();
            // On start the home page opens as the only MDI child, and the pump waits for it.
            StandIn.Pump(() => main.MdiChildren.Length == 1);
            // The pages' area starts right of the left panel and ends at the right border.
            var client = main.Controls.OfType<MdiClient>().Single();
            Assert.Equal(main.BorderWidth + 200, client.Left);
            Assert.Equal(main.ClientSize.Width - main.BorderWidth, client.Right);
            var home = (FrmToolsView)main.MdiChildren[0];
            var tile = ((ListView)home.Controls["iconViewEx1"]).Items.Cast<ListViewItem>().Single(x => x.Text == "公司信息");
            home.OpenTool((FormPram)tile.Tag);
            // Opening the tool twice must still leave one FrmCompanyInfo, because Single below
            // throws if there are two.
            home.OpenTool((FormPram)tile.Tag);
            var company = main.MdiChildren.OfType<FrmCompanyInfo>().Single();
            Assert.Contains("统一社会信用代码\t91330106MA2B000001", ((Chromium.WebBrowser.ChromiumWebBrowser)company.Controls["myWeb1"]).ShownText);
            // Closing the home page keeps it alive: it is not disposed and stays among the two MDI
            // children.
            home.Close();
            Assert.False(home.IsDisposed);
            Assert.Equal(2, main.MdiChildren.Length);
            main.Close();
        }
    }
}
