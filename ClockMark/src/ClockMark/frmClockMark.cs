using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace ClockMark
{
    /// <summary>
    /// The clock: the current time in a small borderless window, with a menu for the Options
    /// dialog and Exit. It holds what the Options dialog reads and sends to the server: the
    /// settings, the user's alarms, the user's identity and the login state.
    /// </summary>
    public partial class frmClockMark : Form
    {
        private const int WS_EX_LAYERED = 0x80000;
        private const int WS_EX_TRANSPARENT = 0x20;

        /// <summary>
        /// Where the left mouse button took hold of the window while it is dragged.
        /// </summary>
        private Point ptDragStart;

        internal Properties.Settings ClockMarkSettings = Properties.Settings.Default;
        public Alarms ClockMarkAlarms;
        /// <summary>
        /// Username, password hash, host name and IP, filled by frmOptions.ConnectToTheServer.
        /// </summary>
        public string[] UUID = new string[4];
        public bool IsUserLoggedIn = false;

        public frmClockMark()
        {
            InitializeComponent();

            this.ClockMarkAlarms = new Alarms(UUID);
            this.Icon = Properties.Resources.ClockMark;
            this.niClockMark.Icon = Properties.Resources.ClockMark;

            ShowTime();
            ApplySettings();
        }

        /// <summary>
        /// Click through: the window lets the mouse pass to what lies below it.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (ClockMarkSettings.ClickThrough)
                    cp.ExStyle |= WS_EX_LAYERED | WS_EX_TRANSPARENT;
                return cp;
            }
        }

        /// <summary>
        /// Applies the window options, at start and each time the Options dialog closes.
        /// </summary>
        private void ApplySettings()
        {
            this.TopMost = ClockMarkSettings.AlwaysOnTop;
            this.niClockMark.Visible = ClockMarkSettings.ShowInSystemTray;
            this.ShowInTaskbar = !ClockMarkSettings.SystemTrayOnly;
            // Windows draws a layered window only once Windows Forms layers it itself and sets
            // its layered attributes, which it does for an opacity below 1.
            this.Opacity = ClockMarkSettings.ClickThrough ? 0.99 : 1;
            UpdateStyles();
        }

        private void ShowTime()
        {
            lbTime.Text = DateTime.Now.ToLongTimeString();
        }

        private void tmClock_Tick(object sender, EventArgs e)
        {
            ShowTime();
        }

        private void lbTime_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                ptDragStart = e.Location;
        }

        private void lbTime_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && !ClockMarkSettings.UnmovableWindow)
                Location = new Point(Location.X + e.X - ptDragStart.X, Location.Y + e.Y - ptDragStart.Y);
        }

        private void miOptions_Click(object sender, EventArgs e)
        {
            // Disposing the dialog clears its cached instance, so the next open builds a fresh
            // one that reads the login state again.
            using (frmOptions options = frmOptions.GetChild(this))
            {
                options.ShowDialog(this);
            }

            ApplySettings();
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A hash over the trimmed username and password together, applied rounds times.
        /// </summary>
        public string HashPassword(string username, string password, int rounds)
        {
            byte[] hash = Encoding.UTF8.GetBytes(username.Trim() + password.Trim());

            using (SHA256 sha = SHA256.Create())
            {
                for (int round = 0; round < rounds; round++)
                    hash = sha.ComputeHash(hash);
            }

            return BitConverter.ToString(hash).Replace("-", String.Empty);
        }

        /// <summary>
        /// The password encrypted for the current user, as Base64 text.
        /// </summary>
        public string EncryptPassword(string password)
        {
            byte[] encrypted = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);

            return Convert.ToBase64String(encrypted);
        }

        public bool IsIP(string text)
        {
            UriHostNameType type = Uri.CheckHostName(text);

            return type == UriHostNameType.IPv4 || type == UriHostNameType.IPv6;
        }

        public bool IsHostname(string text)
        {
            return Uri.CheckHostName(text) == UriHostNameType.Dns;
        }

        /// <summary>
        /// This machine's first IPv4 address, else the loopback address.
        /// </summary>
        public string GetIP()
        {
            foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                    return address.ToString();
            }

            return IPAddress.Loopback.ToString();
        }
    }
}
