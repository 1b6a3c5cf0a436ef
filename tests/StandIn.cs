extern alias server;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using FennoNo;
using Xunit;
using StandInServer = server::Server.StandInServer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenriLia.Tests
{
    /// <summary>
    /// The stand-in server, started once for the test run on a free port with a new data file, and
    /// the program's settings pointed at it and at a new user data folder.
    /// </summary>
    public static class StandIn
    {
        private static StandInServer server;

        public static string Folder { get; private set; }

        public static void Start()
        {
            if (server != null)
            {
                return;
            }
            Folder = Path.Combine(Path.GetTempPath(), "zenrilia-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new StandInServer(port, Path.Combine(Folder, "data.json"));
            server.Start();
            Public_Config.Api_Url = "http://127.0.0.1:" + port + "/";
            Soft_ConstInfo.UserDataFolder = Path.Combine(Folder, "UserDb");
            Directory.CreateDirectory(Soft_ConstInfo.UserDataFolder);
        }

        /// <summary>
        /// Starts the server if needed and logs in as the seeded administrator.
        /// </summary>
        public static void Login()
        {
            Start();
            if (Public_Config.Cookie.Length > 0 && API.PostUser("api=CompanyInfo").IsOK)
            {
                return;
            }
            var result = Public_Config.ry_api.Post(Public_Config.Api_Url + "user.aspx", "api=Login&userid=admin&companysn=10001&pwd=123456");
            Public_Config.Cookie = result.Cookie;
            Public_Config.CompanyName = "杭州示例科技有限公司";
        }

        /// <summary>
        /// Posts through the program's API and fails the test when the server refuses.
        /// </summary>
        public static string Save(string args)
        {
            var result = API.PostUser(args);
            Assert.True(result.IsOK, result.ResultText);
            return result.Get("id", "");
        }

        /// <summary>
        /// Runs the message loop until the condition holds.
        /// </summary>
        public static void Pump(Func<bool> until, int timeoutMs = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for the program");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// Answers every message box the program opens while it lives (FennoNo's box and WinForms'
    /// MessageBox), keeping their titles and texts, so that no test waits on a modal box. FennoNo's
    /// box gets its first button (确定, 是) or, with yes false, its second.
    /// </summary>
    public sealed class MessageBoxes : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 };

        public MessageBoxes(bool yes = true)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is FrmMessageBox box)
                    {
                        Seen.Add(box.Text + "|" + box.lblMsg.Text);
                        box.DialogResult = yes || !box.btnCancel.Visible ? box.btnYes.DialogResult : box.btnCancel.DialogResult;
                    }
                    else if (form.GetType().Name == "MessageBoxForm")
                    {
                        Seen.Add(form.Text + "|");
                        form.DialogResult = DialogResult.OK;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// "title|text" of each box, in order.
        /// </summary>
        public List<string> Seen { get; } = new List<string>();

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
