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
    /// Acts on each form of type T that the program shows while this lives, from the message loop
    /// (so also inside the program's modal ShowDialog calls).
    /// </summary>
    public sealed class WhenShown<T> : IDisposable where T : Form
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 };
        private readonly List<Form> handled = new List<Form>();

        public WhenShown(Action<T> act)
        {
            timer.Tick += (s, e) =>
            {
                foreach (T form in Application.OpenForms.OfType<T>().ToList())
                {
                    if (form.Visible && !handled.Contains(form))
                    {
                        handled.Add(form);
                        act(form);
                    }
                }
            };
            timer.Start();
        }

        public int Count => handled.Count;

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    public static class Ui
    {
        public static TControl Find<TControl>(Control parent, string name) where TControl : Control
        {
            return (TControl)parent.Controls.Find(name, true).Single();
        }

        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        /// <summary>
        /// Presses the "…" button of a DoubleText pick box.
        /// </summary>
        public static void Pick(Control parent, string name)
        {
            Find<Control>(parent, name).Controls.OfType<Button>().Single().PerformClick();
        }

        /// <summary>
        /// The list items of a list page whose row has the given value in the given column.
        /// </summary>
        public static ListViewItem Row(Control page, string column, string value)
        {
            var list = Find<ListView>(page, "LvView");
            return list.Items.Cast<ListViewItem>().FirstOrDefault(i => ((System.Data.DataRow)i.Tag)[column].ToString() == value);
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
