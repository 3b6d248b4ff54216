using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ClockMark.Tests
{
    /// <summary>
    /// The clock window and its Options dialog, as a user opens them, against the host's service,
    /// starting from the default settings.
    /// </summary>
    public abstract class ClientTest : HostTest
    {
        protected readonly frmClockMark Clock;
        protected frmOptions Options;

        protected ClientTest()
        {
            // As Program.Main does before the first window.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(null);
            Properties.Settings.Default.Reset();
            Clock = new frmClockMark();
            Clock.Show();
            Options = frmOptions.GetChild(Clock);
            Options.Show();
        }

        protected T Find<T>(string name) where T : Control
        {
            return (T)Options.Controls.Find(name, true).Single();
        }

        protected string ServerInfo
        {
            get { return Find<Label>("lbInfoServer").Text; }
        }

        /// <summary>
        /// Types into the Server tab's boxes and clicks one of its buttons.
        /// </summary>
        protected void OnServerTab(string username, string password, string server, string button)
        {
            Find<TabControl>("tabControl1").SelectedIndex = 1;
            Find<TextBox>("tbUsername").Text = username;
            Find<TextBox>("tbPassword").Text = password;
            Find<TextBox>("tbServer").Text = server;
            Find<Button>(button).PerformClick();
        }

        protected static object Private(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public override void Dispose()
        {
            Options.Dispose();
            Clock.Dispose();
            base.Dispose();
        }
    }
}
