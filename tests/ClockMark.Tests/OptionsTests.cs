/*
 * Checks the General tab's startup and icon boxes against the registry and the shortcut files, the
 * window options that the clock applies once the dialog closes, what OK and Cancel leave in the
 * saved settings, and the Defaults button. Autorun entries and shortcuts outlast the test's
 * temporary folder, so the tests uncheck the boxes they turned on before they end.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ClockMark.Tests
{
    public class OptionsTests : ClientTest
    {
        /// <summary>
        /// The per-user and the machine-wide autorun lists share this subkey path; IsAutoRun opens
        /// it under either root.
        /// </summary>
        private const string RunKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";

        private static string QuickLaunchLink
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Internet Explorer", "Quick Launch", "ClockMark.lnk"); }
        }

        /// <summary>
        /// True when the Run key under the given root holds a value named ClockMark.
        /// </summary>
        private static bool IsAutoRun(RegistryKey root)
        {
            using (RegistryKey run = root.OpenSubKey(RunKey))
                return run.GetValue("ClockMark") != null;
        }

        /// <summary>
        /// Opens the Options dialog from the clock's menu, as a right click does, and hands it to
        /// inDialog once it shows.
        /// </summary>
        private void ThroughTheMenu(Action<frmOptions> inDialog)
        {
            // The dialog the base class opened is dropped, so the only open Options dialog is the
            // one the menu creates.
            Options.Dispose();
            // ShowDialog blocks inside PerformClick, so a timer on the same thread is what reaches
            // the modal dialog: its tick finds the open dialog, runs inDialog and closes it, which
            // ends ShowDialog and lets PerformClick return.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Stopped at once so the callback runs a single time, even if inDialog takes
                // longer than the interval.
                timer.Stop();
                Options = Application.OpenForms.OfType<frmOptions>().Single();
                try { inDialog(Options); } finally { Options.Close(); }
            };
            timer.Start();
            Clock.ContextMenuStrip.Items["miOptions"].PerformClick();
            timer.Dispose();
        }

        [Fact]
        public void StartupAndIconBoxesSetAndRemoveTheirEntries()
        {
            string desktopLink = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "ClockMark.lnk");

            Find<CheckBox>("cbAutoStartUser").Checked = true;
            Find<CheckBox>("cbAutoStartWindows").Checked = true;
            Find<CheckBox>("cbDesktopIcon").Checked = true;
            Find<CheckBox>("cbQuickLaunchIcon").Checked = true;

            Assert.True(IsAutoRun(Registry.CurrentUser));
            Assert.True(IsAutoRun(Registry.LocalMachine));
            // The desktop shortcut is a text file whose TargetPath line names the running
            // executable.
            Assert.Contains("TargetPath=" + Application.ExecutablePath, File.ReadAllLines(desktopLink));
            Assert.True(File.Exists(QuickLaunchLink));
            // An empty info label means no box reported an error while setting its entry.
            Assert.Equal("", Find<Label>("lbInfoGeneral").Text);

            // A new dialog reads the real state.
            Options.Dispose();
            // A new dialog reads each box's state from the registry and the shortcut files, so
            // these checks show the entries really exist.
            Options = frmOptions.GetChild(Clock);
            Assert.True(Find<CheckBox>("cbDesktopIcon").Checked);
            Assert.True(Find<CheckBox>("cbAutoStartWindows").Checked);

            Find<CheckBox>("cbAutoStartUser").Checked = false;
            Find<CheckBox>("cbAutoStartWindows").Checked = false;
            Find<CheckBox>("cbDesktopIcon").Checked = false;
            Find<CheckBox>("cbQuickLaunchIcon").Checked = false;

            Assert.False(IsAutoRun(Registry.CurrentUser));
            Assert.False(IsAutoRun(Registry.LocalMachine));
            Assert.False(File.Exists(desktopLink));
            Assert.False(File.Exists(QuickLaunchLink));
        }

        [Fact]
        public void WindowOptionsApplyWhenTheDialogClosesAndOkSavesThem()
        {
            ThroughTheMenu(dialog =>
            {
                Find<CheckBox>("cbAlwaysOnTop").Checked = false;
                Find<CheckBox>("cbSystemTrayOnly").Checked = false;
                Find<CheckBox>("cbShowInSystemTray").Checked = false;
                Find<CheckBox>("cbClickThrough").Checked = true;
                Find<Button>("btOK").PerformClick();
            });

            // These values show ApplySettings ran after the dialog closed: not topmost, shown in
            // the taskbar, and no tray icon.
            Assert.False(Clock.TopMost);
            Assert.True(Clock.ShowInTaskbar);
            Assert.False(((NotifyIcon)Private(Clock, "niClockMark")).Visible);
            // CreateParams is protected, so reflection reads it; 0x80020 is the layered style
            // 0x80000 and the transparent style 0x20 together, and both must be set.
            CreateParams cp = (CreateParams)typeof(Control).GetProperty("CreateParams", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Clock);
            Assert.Equal(0x80020, cp.ExStyle & 0x80020);
            // Click-through also brings the opacity below 1.
            Assert.True(Clock.Opacity < 1);

            // The dialog opens again; Cancel keeps what it changed out of the saved settings.
            ThroughTheMenu(dialog =>
            {
                Find<CheckBox>("cbUnmovableWindow").Checked = true;
                Find<Button>("btCancel").PerformClick();
            });

            // Reload reads the stored values back, showing that OK saved the first changes and
            // Cancel kept the unmovable setting out.
            Properties.Settings.Default.Reload();
            Assert.False(Properties.Settings.Default.AlwaysOnTop);
            Assert.True(Properties.Settings.Default.ClickThrough);
            Assert.False(Properties.Settings.Default.UnmovableWindow);
        }

        [Fact]
        public void DefaultsAreSetAndSaved()
        {
            Find<CheckBox>("cbAlwaysOnTop").Checked = false;
            Find<CheckBox>("cbClickThrough").Checked = true;
            Find<TextBox>("tbUsername").Text = "alice";
            Find<TextBox>("tbPassword").Text = "secret1";

            Find<Button>("btDefaults").PerformClick();

            Properties.Settings.Default.Reload();
            // Defaults also stores the one-round hash of the username and password typed
            // beforehand.
            Assert.Equal(Clock.HashPassword("alice", "secret1", 1), Properties.Settings.Default.HashedPassword);
            Assert.True(Properties.Settings.Default.AlwaysOnTop);
            Assert.False(Properties.Settings.Default.ClickThrough);
            // Besides resetting the window options, Defaults checks user autostart and creates the
            // quick launch shortcut.
            Assert.True(Find<CheckBox>("cbAutoStartUser").Checked);
            Assert.True(IsAutoRun(Registry.CurrentUser));
            Assert.True(File.Exists(QuickLaunchLink));

            // Unchecked again so the autorun entry and the shortcut do not outlast the test.
            Find<CheckBox>("cbAutoStartUser").Checked = false;
            Find<CheckBox>("cbQuickLaunchIcon").Checked = false;
        }
    }
}
