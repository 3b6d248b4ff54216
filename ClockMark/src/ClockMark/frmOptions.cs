/*
 * Runs the Options dialog for the clock window, which has a General tab and a Server tab. Each
 * control change is written at once into both Properties.Settings.Default and the parent form's
 * ClockMarkSettings. Autostart and icon options are also applied straight away to the registry Run
 * keys and to .lnk files. On creation the dialog reads the registry and the shortcut folders first
 * and the stored settings for everything else, then enables the sync controls only if the parent
 * reports a logged-in user. The Server tab checks the username, password and server text, logs in
 * through ConnectToTheServer, and then syncs, downloads or uploads Settings.xml and Alarms.xml
 * over a ClockMarkServiceClient on port 5555.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Globalization;
using System.Drawing;
using IWshRuntimeLibrary;

namespace ClockMark
{
    public partial class frmOptions : Form
    {
        /// <summary>
        /// The single dialog instance that GetChild hands out. Dispose in the designer half sets it
        /// back to null when disposing, so the first GetChild call after the form is disposed
        /// builds a fresh dialog.
        /// </summary>
        private static frmOptions _childInstance = null;

        /*
         * Private enum variables
         */
        
        private frmClockMark frmParent;
        /// <summary>
        /// Picks the Run key to use: USER_LOGIN means the current user's key and WINDOWS_START
        /// means the local machine's key.
        /// </summary>
        private enum AutoStart { USER_LOGIN, WINDOWS_START };
        /// <summary>
        /// Picks the shortcut folder: the desktop directory, or the Quick Launch folder under the
        /// roaming application data folder.
        /// </summary>
        private enum Shortcut { DESKTOP, QUICK_LAUNCH };
        /// <summary>
        /// Sets the message prefix and its look: ERROR is red bold, WARNING is orange bold, and
        /// INFO is navy with a regular font.
        /// </summary>
        private enum InformTheUserType { ERROR, WARNING, INFO };
        /// <summary>
        /// Selects the status label to write to: lbInfoGeneral on the General tab or lbInfoServer
        /// on the Server tab.
        /// </summary>
        private enum InformTheUserLocation { GENERAL_OPTIONS, SERVER_OPTIONS };

        /*
         * Constructor
         */

        private frmOptions(frmClockMark frmParent)
        {
            // InitializeComponent wires up the CheckedChanged and TextChanged handlers. From then
            // on, any assignment below that changes a control's Checked or Text runs the matching
            // handler.
            InitializeComponent();
            // This must be assigned before any control is loaded below, because the handlers fired
            // by that loading write to frmParent.ClockMarkSettings.
            this.frmParent = frmParent;

            this.Icon = Properties.Resources.ClockMark;
            
            // Loading has to come before the status message below. The TextChanged handlers of the
            // username and server boxes clear lbInfoServer, so they would wipe out a message
            // written any earlier.
            CheckFirstThanLoadSettings();

            // The designer leaves every sync control disabled. This branch sets them to match the
            // parent's login state at the moment the dialog is built; later changes come only from
            // btLogin_Click.
            if (this.frmParent.IsUserLoggedIn)
            {                
                InformTheUser(InformTheUserType.INFO, InformTheUserLocation.SERVER_OPTIONS, "Logged in.");
                
                cbAutoSync.Enabled = true;
                cbSyncOnShutdown.Enabled = true;
                cbAskFirst.Enabled = true;
                btSychronize.Enabled = true;
                btDownload.Enabled = true;
                btUpload.Enabled = true;
            }
            else
            {
                // Setting these to disabled repeats the designer state, so the result is the same
                // whether or not a login ever happened.
                cbAutoSync.Enabled = false;
                cbSyncOnShutdown.Enabled = false;
                cbAskFirst.Enabled = false;
                btSychronize.Enabled = false;
                btDownload.Enabled = false;
                btUpload.Enabled = false;

                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Not logged in!");
            }
        }

        /// <summary>
        /// Returns the one shared dialog and creates it on first use. While an instance exists, the
        /// parent passed on later calls is ignored, and the parent's login state is read only once,
        /// in the constructor.
        /// </summary>
        public static frmOptions GetChild(frmClockMark frmParent)
        {
            if (_childInstance == null) _childInstance = new frmOptions(frmParent);

            return _childInstance;
        }

        /*
         * General options handlers
         */

        private void cbAutoStartUser_CheckedChanged(object sender, EventArgs e)
        {
            // Updates the current user's Run key right away, under the name "ClockMark" and with
            // the running executable's path. If the registry write fails, UpdateAutoRun reports it
            // on the General tab, and the lines below still store the box's new value.
            UpdateAutoRun(AutoStart.USER_LOGIN, Application.ExecutablePath, "ClockMark", cbAutoStartUser.Checked);

            Properties.Settings.Default.AutoStartLogin = cbAutoStartUser.Checked;
            frmParent.ClockMarkSettings.AutoStartLogin = cbAutoStartUser.Checked;
        }

        private void cbAutoStartWindows_CheckedChanged(object sender, EventArgs e)
        {
            // Works like the logon option but on the local machine Run key. Writing to that key
            // usually needs administrator rights, which is why UpdateAutoRun's error text asks
            // about them.
            UpdateAutoRun(AutoStart.WINDOWS_START, Application.ExecutablePath, "ClockMark", cbAutoStartWindows.Checked);

            Properties.Settings.Default.AutoStartWindows = cbAutoStartWindows.Checked;
            frmParent.ClockMarkSettings.AutoStartWindows = cbAutoStartWindows.Checked;
        }

        private void cbDesktopIcon_CheckedChanged(object sender, EventArgs e)
        {
            // Creates or deletes ClockMark.lnk on the desktop right away. If that fails, an error
            // is shown on the General tab, but the setting below still records the box's state.
            UpdateShortcut(Shortcut.DESKTOP, Application.ExecutablePath, "ClockMark", cbDesktopIcon.Checked);

            Properties.Settings.Default.DesktopIcon = cbDesktopIcon.Checked;
            frmParent.ClockMarkSettings.DesktopIcon = cbDesktopIcon.Checked;
        }

        private void cbQuickLaunchIcon_CheckedChanged(object sender, EventArgs e)
        {
            // Does the same for ClockMark.lnk in the Quick Launch folder.
            UpdateShortcut(Shortcut.QUICK_LAUNCH, Application.ExecutablePath, "ClockMark", cbQuickLaunchIcon.Checked);

            Properties.Settings.Default.QuickLaunchIcon = cbQuickLaunchIcon.Checked;
            frmParent.ClockMarkSettings.QuickLaunchIcon = cbQuickLaunchIcon.Checked;
        }

        private void cbSystemTrayIcon_CheckedChanged(object sender, EventArgs e)
        {
            // Only stored here; nothing in this dialog shows or hides the tray icon itself.
            Properties.Settings.Default.ShowInSystemTray = cbShowInSystemTray.Checked;
            frmParent.ClockMarkSettings.ShowInSystemTray = cbShowInSystemTray.Checked;
        }

        private void cbSystemTrayOnly_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the other window options, this one takes effect on the parent at once.
            // Example: a checked box sets the parent's ShowInTaskbar to false, so the window
            // leaves the taskbar.
            frmParent.ShowInTaskbar = !cbSystemTrayOnly.Checked;

            Properties.Settings.Default.SystemTrayOnly = cbSystemTrayOnly.Checked;
            frmParent.ClockMarkSettings.SystemTrayOnly = cbSystemTrayOnly.Checked;
        }

        private void cbClickThrough_CheckedChanged(object sender, EventArgs e)
        {
            // Only stored; this dialog does not change the parent window for click-through, and
            // the same holds for the unmovable and on-top options below.
            Properties.Settings.Default.ClickThrough = cbClickThrough.Checked;
            frmParent.ClockMarkSettings.ClickThrough = cbClickThrough.Checked;
        }

        private void cbUnmovable_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.UnmovableWindow = cbUnmovableWindow.Checked;
            frmParent.ClockMarkSettings.UnmovableWindow = cbUnmovableWindow.Checked;
        }

        private void cbOnTop_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.AlwaysOnTop = cbAlwaysOnTop.Checked;
            frmParent.ClockMarkSettings.AlwaysOnTop = cbAlwaysOnTop.Checked;
        }

        private void btDefaults_Click(object sender, EventArgs e)
        {
            // Defaults are applied through the controls, whose handlers update the registry,
            // shortcuts and in-memory settings. They are then saved to disk at once, without
            // waiting for OK.
            SetDefaultSettings();
            SaveSettings();
        }

        /*
         * Synchronize options handlers
         */

        private void tbUsername_Click(object sender, EventArgs e)
        {
            // Selecting all the text on click and on focus lets a typed value replace the old one,
            // such as the placeholder "Enter username".
            tbUsername.SelectAll();
        }

        private void tbUsername_Enter(object sender, EventArgs e)
        {
            tbUsername.SelectAll();
        }

        private void tbUsername_TextChanged(object sender, EventArgs e)
        {
            // Any edit clears the server status line, so an old login result is not shown next to
            // new credentials.
            ClearInfoArea(InformTheUserLocation.SERVER_OPTIONS);

            // The raw text is stored untrimmed; trimming happens only where the name is hashed or
            // sent to the server.
            Properties.Settings.Default.Username = tbUsername.Text;
            frmParent.ClockMarkSettings.Username = tbUsername.Text;
        }

        private void tbPassword_Click(object sender, EventArgs e)
        {
            tbPassword.SelectAll();
        }

        private void tbPassword_Enter(object sender, EventArgs e)
        {
            tbPassword.SelectAll();
        }

        private void tbPassword_TextChanged(object sender, EventArgs e)
        {
            // Clearing comes first, so the error below, if any, is the only text left in the
            // label.
            ClearInfoArea(InformTheUserLocation.SERVER_OPTIONS);

            // Uses the same username rules as btLogin_Click: 1 to 14 characters, not the
            // placeholder, and none of space, @, dot, comma or !. Example: "john.doe" fails on the
            // dot, so no hash is made from a password typed before a valid name.
            if (tbUsername.Text.Length == 0 ||
                tbUsername.Text.Length > 14 ||
                tbUsername.Text.CompareTo("Enter username") == 0 ||
                tbUsername.Text.IndexOfAny(new char[] { ' ', '@', '.', ',', '!' }) != -1)
            {
                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "First enter the username!");
                // The placeholder written here is itself refused later, because btLogin_Click
                // rejects the password text "Enter password".
                tbPassword.Text = "Enter password";
            }
            // An emptied box, as Defaults leaves it, is no password: the stored forms stay.
            else if (tbPassword.Text.Length > 0)
            {
                // The hash is taken over the trimmed username and password together, so changing
                // either one invalidates the stored hash. ConnectToTheServer builds it again from
                // both boxes before it logs in.
                string hashedPassword = frmParent.HashPassword(tbUsername.Text.Trim(), tbPassword.Text.Trim(), 1);
                Properties.Settings.Default.HashedPassword = hashedPassword;
                frmParent.ClockMarkSettings.HashedPassword = hashedPassword;

                // Encrypted from the password alone, unlike the hash, so this form does not depend
                // on the username.
                string encryptedPassword = frmParent.EncryptPassword(tbPassword.Text.Trim());
                Properties.Settings.Default.EncryptedPassword = encryptedPassword;
                frmParent.ClockMarkSettings.EncryptedPassword = encryptedPassword;
            }
        }

        private void tbServer_Click(object sender, EventArgs e)
        {
            tbServer.SelectAll();
        }

        private void tbServer_Enter(object sender, EventArgs e)
        {
            tbServer.SelectAll();
        }

        private void tbServer_TextChanged(object sender, EventArgs e)
        {
            ClearInfoArea(InformTheUserLocation.SERVER_OPTIONS);

            // Stores the raw text. Validation happens only when the server is checked or a login
            // is tried, so an invalid server is still saved as typed.
            Properties.Settings.Default.Server = tbServer.Text;
            frmParent.ClockMarkSettings.Server = tbServer.Text;
        }

        private void btCheckServer_Click(object sender, EventArgs e)
        {
            // Server rules: not empty, accepted by the parent's IsIP or IsHostname, not the
            // placeholder, and free of space, @, comma, ! and =. Dots stay allowed here, unlike in
            // the username, because addresses and host names need them.
            if (tbServer.Text.Length == 0 ||
                (!frmParent.IsIP(tbServer.Text) && !frmParent.IsHostname(tbServer.Text)) ||
                tbServer.Text.CompareTo("Enter server") == 0 ||
                tbServer.Text.IndexOfAny(new char[] { ' ', '@', ',', '!', '=' }) != -1)
            {
                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS,
                    "Server must not be empty, has to be either in ip or hostname format, " +
                    " and must not contain spaces or other interpunction characters.");
            }
            else
            {
                // Disabled during the blocking service call so a second click cannot start
                // another. The finally block turns it back on in every case, including the early
                // return after a successful check.
                btCheckServer.Enabled = false;

                try
                {
                    ClockMarkServiceClient ws = new ClockMarkServiceClient("WSHttpBinding_IClockMarkService", "http://" + tbServer.Text.Trim() + ":5555/ClockMarkService/");

                    if (ws != null)
                    {
                        if (ws.IsServiceUp())
                        {
                            InformTheUser(InformTheUserType.INFO, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " is up and service is ready.");

                            ws.Close();

                            return;
                        }
                    }

                    // Reached only when IsServiceUp returned false. A thrown error goes to the
                    // catch instead and shows its own message.
                    InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " is NOT up and service is NOT ready.");                    
                }
                catch (Exception exc)
                {                    
                    InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, exc.Message);
                }
                finally
                {
                    btCheckServer.Enabled = true;
                }
            }
        }

        private void btLogin_Click(object sender, EventArgs e)
        {
            // Checks run in order, username, then password, then server, and only the first
            // failing check is reported.
            if (tbUsername.Text.Length == 0 ||
                tbUsername.Text.Length > 14 ||
                tbUsername.Text.CompareTo("Enter username") == 0 ||
                tbUsername.Text.IndexOfAny(new char[] { ' ', '@', '.', ',', '!' }) != -1)
            {
                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Username must not be empty, longer than 14 characters or containing spaces or other interpunction characters.");
            }
            else if (tbPassword.Text.Length == 0 ||
                     tbPassword.Text.Length > 14 ||
                     tbPassword.Text.CompareTo("Enter password") == 0 ||
                     tbPassword.Text.IndexOfAny(new char[] { ' ', '@', '.', ',', '!' }) != -1)
            {
                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Password must not be empty, longer than 14 characters or containing spaces or other interpunction characters.");
            }
            else if (tbServer.Text.Length == 0 ||
                     (!frmParent.IsIP(tbServer.Text) && !frmParent.IsHostname(tbServer.Text)) ||
                     tbServer.Text.CompareTo("Enter server") == 0 ||
                     tbServer.Text.IndexOfAny(new char[] { ' ', '@', ',', '!', '=' }) != -1)
            {
                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS,
                    "Server must not be empty, has to be either in ip or hostname format, " +
                    " and must not contain spaces or other interpunction characters.");
            }
            else
            {
                // Shown before the blocking call. It stays visible as the reason when
                // ConnectToTheServer returns false without writing a message of its own.
                InformTheUser(InformTheUserType.INFO, InformTheUserLocation.SERVER_OPTIONS, "Trying to log to server...");

                if (ConnectToTheServer())
                {
                    InformTheUser(InformTheUserType.INFO, InformTheUserLocation.SERVER_OPTIONS, "Connection established.");

                    frmParent.IsUserLoggedIn = true;
                    // Builds a fresh Alarms object for the UUID that ConnectToTheServer has just
                    // filled, replacing the parent's previous alarms object.
                    frmParent.ClockMarkAlarms = new Alarms(frmParent.UUID);

                    cbAutoSync.Enabled = true;
                    cbSyncOnShutdown.Enabled = true;
                    cbAskFirst.Enabled = true;
                    btSychronize.Enabled = true;
                    btDownload.Enabled = true;
                    btUpload.Enabled = true;
                }
                else
                {
                    frmParent.IsUserLoggedIn = false;

                    cbAutoSync.Enabled = false;
                    cbSyncOnShutdown.Enabled = false;
                    cbAskFirst.Enabled = false;
                    btSychronize.Enabled = false;
                    btDownload.Enabled = false;
                    btUpload.Enabled = false;

                    // ConnectToTheServer may already have written its reason into lbInfoServer,
                    // and InformTheUser clears the label, so the old text is saved here and put in
                    // front. Example: a wrong password for "user1" shows "Error: user "user1"
                    // password is not correct." above "Error: Connection could not be
                    // established!".
                    string strReason = lbInfoServer.Text;
                    InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Connection could not be established!");
                    lbInfoServer.Text = strReason + "\r\n" + lbInfoServer.Text;
                }
            }
        }

        private void cbAutomaticSynchronization_CheckedChanged(object sender, EventArgs e)
        {
            // Only stored; the three sync options are written the same way as the general options.
            Properties.Settings.Default.AutoSync = cbAutoSync.Checked;
            frmParent.ClockMarkSettings.AutoSync = cbAutoSync.Checked;
        }

        private void cbSyncronizeOnShutdown_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.SyncOnShutdown = cbSyncOnShutdown.Checked;
            frmParent.ClockMarkSettings.SyncOnShutdown = cbSyncOnShutdown.Checked;
        }

        private void cbAskFirst_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.AskFirst = cbAskFirst.Checked;
            frmParent.ClockMarkSettings.AskFirst = cbAskFirst.Checked;
        }

        private void btSychronize_Click(object sender, EventArgs e)
        {
            // Disabled for the whole sync and turned back on by the finally block on every path,
            // early returns included.
            btSychronize.Enabled = false;

            try
            {
                ClockMarkServiceClient ws = new ClockMarkServiceClient("WSHttpBinding_IClockMarkService", "http://" + tbServer.Text.Trim() + ":5555/ClockMarkService/");

                if (ws != null)
                {
                    if (!ws.IsServiceUp())
                    {
                        InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " is NOT up and service is NOT ready.");

                        return;
                    }

                    // Both server time stamps are read before anything changes, so a failure at
                    // this point leaves both the local and the server files untouched.
                    DateTime xmlFileSettingsTimeStamp = ws.GetXmlFileTimeStamp(frmParent.UUID, "Settings.xml");
                    DateTime xmlFileAlarmsTimeStamp = ws.GetXmlFileTimeStamp(frmParent.UUID, "Alarms.xml");

                    // DateTime.MinValue for either file is taken as the server's failure signal.
                    if (xmlFileSettingsTimeStamp == DateTime.MinValue ||
                        xmlFileAlarmsTimeStamp == DateTime.MinValue)
                    {
                        InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " did not return proper time stamps.");

                        return;
                    }

                    // Settings are compared with the last successful sync time, but alarms with
                    // the local file's write time. This means the two files can travel in opposite
                    // directions in a single run.
                    DateTime localTimeStamp = frmParent.ClockMarkSettings.LastSync;
                    // The local alarms time comes from the last write time of
                    // "<username>Alarms.xml" in the current working directory. For example, the
                    // user "user1" gives "user1Alarms.xml".
                    DateTime localXmlFileAlarmsTimeStamp = File.GetLastWriteTime(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + frmParent.UUID[0] + "Alarms.xml");

                    string clockMarkSettingsString, clockMarkAlarmsString;

                    // The local side wins unless the server's settings were written after the
                    // last sync; then the server copy is downloaded.
                    if (localTimeStamp >= xmlFileSettingsTimeStamp)
                    {
                        // If ToString returns null, the upload is skipped without an error and the
                        // sync carries on to the alarms.
                        clockMarkSettingsString = frmParent.ClockMarkSettings.ToString();

                        if (clockMarkSettingsString != null)
                        {
                            if (!ws.PutXmlFile(frmParent.UUID, "Settings.xml", clockMarkSettingsString))
                            {
                                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " could not put settings.");

                                return;
                            }
                        }
                    }
                    else
                    {                        
                        // Taken when the server's settings are newer than the last sync. Example:
                        // LastSync 10:00 and a server stamp of 11:00 download the settings; a
                        // stamp of 10:00 or earlier uploads them.
                        clockMarkSettingsString = ws.GetXmlFile(frmParent.UUID, "Settings.xml");

                        if (clockMarkSettingsString == null)
                        {
                            InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Could not get settings from server " + tbServer.Text + " .");

                            return;
                        }

                        // A false result from FromString produces no message. The sync still goes
                        // on to the alarms and ends with the general success message.
                        if (frmParent.ClockMarkSettings.FromString(clockMarkSettingsString))
                        {
                            InformTheUser(InformTheUserType.INFO, InformTheUserLocation.SERVER_OPTIONS, "Settings have been synchronized with the server " + tbServer.Text + ".");
                        }
                    }

                    // Example: server alarms written at 11:00 and a local file last written at
                    // 10:00 download the server copy, while equal times upload. A missing local
                    // file gives File.GetLastWriteTime's year-1601 default, which is older than
                    // any real server stamp, so the server copy is taken.
                    if (localXmlFileAlarmsTimeStamp >= xmlFileAlarmsTimeStamp)
                    {
                        clockMarkAlarmsString = frmParent.ClockMarkAlarms.ToString();

                        if (clockMarkAlarmsString != null)
                        {
                            if (!ws.PutXmlFile(frmParent.UUID, "Alarms.xml", clockMarkAlarmsString))
                            {
                                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " could not put alarms.");

                                return;
                            }
                        }
                    }
                    else
                    {                        
                        // A null string ends the sync before LastSync is updated, even if the
                        // settings have already been moved.
                        clockMarkAlarmsString = ws.GetXmlFile(frmParent.UUID, "Alarms.xml");

                        if (clockMarkAlarmsString == null)
                        {
                            InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Could not get alarms from server " + tbServer.Text + " .");

                            return;
                        }

                        if (frmParent.ClockMarkAlarms.FromString(clockMarkAlarmsString))
                        {
                            InformTheUser(InformTheUserType.INFO, InformTheUserLocation.SERVER_OPTIONS, "Alarms have been synchronized with the server " + tbServer.Text + ".");
                        }
                    }

                    // This replaces the per-file messages above, because InformTheUser clears the
                    // label first.
                    InformTheUser(InformTheUserType.INFO, InformTheUserLocation.SERVER_OPTIONS, "User files have been synchronized with the server " + tbServer.Text + ".");

                    // The new sync time is set only after both files succeed, so an early return
                    // keeps the old LastSync and the next run compares against it again. The
                    // settings sent above still hold the previous LastSync, since they were
                    // serialized before this step.
                    lbLastSync.Text = DateTime.Now.ToString();
                    frmParent.ClockMarkSettings.LastSync = DateTime.Now;
                    // Written to Settings.Default in memory only; it reaches disk when OK or the
                    // defaults button calls SaveSettings.
                    Properties.Settings.Default.LastSync = DateTime.Now;

                    ws.Close();
                }
                else
                {
                    InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " could not be instantied.");
                    
                    return;
                }
            }
            catch (Exception exc)
            {
                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, exc.Message);
            }
            finally
            {
                btSychronize.Enabled = true;
            }
        }

        private void btDownload_Click(object sender, EventArgs e)
        {
            btDownload.Enabled = false;

            try
            {
                ClockMarkServiceClient ws = new ClockMarkServiceClient("WSHttpBinding_IClockMarkService", "http://" + tbServer.Text.Trim() + ":5555/ClockMarkService/");

                if (ws != null)
                {
                    // Unlike synchronization, this path never compares time stamps: the server
                    // copies replace the local state outright.
                    if (!ws.IsServiceUp())
                    {
                        InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " is NOT up and service is NOT ready.");

                        return;
                    }

                    // Both files are fetched before either is applied, so a failed fetch of the
                    // alarms also leaves the local settings unchanged.
                    string clockMarkSettingsString = ws.GetXmlFile(frmParent.UUID, "Settings.xml");

                    if (clockMarkSettingsString == null)
                    {
                        InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Could not get settings from server " + tbServer.Text + " .");

                        return;
                    }

                    string clockMarkAlarmsString = ws.GetXmlFile(frmParent.UUID, "Alarms.xml");

                    if (clockMarkAlarmsString == null)
                    {
                        InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Could not get alarms from server " + tbServer.Text + " .");

                        return;
                    }

                    // The && stops at the first false, so if the settings do not parse, the alarms
                    // are not applied. A false result from either call produces no message.
                    if (frmParent.ClockMarkSettings.FromString(clockMarkSettingsString) &&
                        frmParent.ClockMarkAlarms.FromString(clockMarkAlarmsString))
                    {
                        InformTheUser(InformTheUserType.INFO, InformTheUserLocation.SERVER_OPTIONS, "User files have been downloaded from server " + tbServer.Text + ".");
                    }

                    ws.Close();
                }
                else
                {
                    InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " could not be instantied.");
                    
                    return;
                }
            }
            catch (Exception exc)
            {
                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, exc.Message);
            }
            finally
            {
                btDownload.Enabled = true;
            }
        }

        private void btUpload_Click(object sender, EventArgs e)
        {
            // Disabled while uploading and turned back on by the finally block on every path.
            btUpload.Enabled = false;

            try
            {
                ClockMarkServiceClient ws = new ClockMarkServiceClient("WSHttpBinding_IClockMarkService", "http://" + tbServer.Text.Trim() + ":5555/ClockMarkService/");

                if (ws != null)
                {
                    if (!ws.IsServiceUp())
                    {
                        InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " is NOT up and service is NOT ready.");

                        return;
                    }

                    // Settings are sent before alarms, and a failed settings put returns before
                    // the alarms are sent. Like the download, this ignores time stamps and
                    // overwrites the server copies.
                    string clockMarkSettingsString = frmParent.ClockMarkSettings.ToString();

                    if (clockMarkSettingsString != null)
                    {
                        if (!ws.PutXmlFile(frmParent.UUID, "Settings.xml", clockMarkSettingsString))
                        {
                            InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " could not put settings.");

                            return;
                        }
                    }

                    string clockMarkAlarmsString = frmParent.ClockMarkAlarms.ToString();

                    if (clockMarkAlarmsString != null)
                    {
                        if (!ws.PutXmlFile(frmParent.UUID, "Alarms.xml", clockMarkAlarmsString))
                        {
                            InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " could not put alarms.");

                            return;
                        }
                    }

                    InformTheUser(InformTheUserType.INFO, InformTheUserLocation.SERVER_OPTIONS, "User files have been sent to server " + tbServer.Text + ".");

                    ws.Close();
                }
                else
                {
                    InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, "Server " + tbServer.Text + " could not be instantied.");

                    return;
                }
            }
            catch (Exception exc)
            {
                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, exc.Message);
            }
            finally
            {
                btUpload.Enabled = true;
            }
        }

        /*
         * OK/Cancel button handlers
         */

        private void btOK_Click(object sender, EventArgs e)
        {
            // The handlers have already copied each change into Settings.Default, so Save alone is
            // enough to persist the dialog's state.
            SaveSettings();

            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {   
            // Only closes the dialog. Registry entries and shortcuts changed by the handlers stay
            // changed, and so do the in-memory Settings.Default and ClockMarkSettings values; the
            // one difference from OK is that Save is not called.
            Close();
        }

        /*
         * Help functions
         */
        
        private void LoadSettings()
        {
            // Copies stored values into the controls. Each change fires its handler, and for the
            // autostart and icon boxes that also edits the registry or shortcut files to match the
            // stored value.
            cbAutoStartUser.Checked = Properties.Settings.Default.AutoStartLogin;
            cbAutoStartWindows.Checked = Properties.Settings.Default.AutoStartWindows;
            cbDesktopIcon.Checked = Properties.Settings.Default.DesktopIcon;
            cbQuickLaunchIcon.Checked = Properties.Settings.Default.QuickLaunchIcon;
            cbShowInSystemTray.Checked = Properties.Settings.Default.ShowInSystemTray;
            cbSystemTrayOnly.Checked = Properties.Settings.Default.SystemTrayOnly;
            cbClickThrough.Checked = Properties.Settings.Default.ClickThrough;
            cbUnmovableWindow.Checked = Properties.Settings.Default.UnmovableWindow;
            cbAlwaysOnTop.Checked = Properties.Settings.Default.AlwaysOnTop;
            tbUsername.Text = Properties.Settings.Default.Username;
            // The password box is emptied because only hashed and encrypted forms are kept. With a
            // valid username, tbPassword_TextChanged leaves those forms as they are; with an
            // invalid one, it puts the placeholder into the box.
            tbPassword.Text = string.Empty;
            tbServer.Text = Properties.Settings.Default.Server;
            cbAutoSync.Checked = Properties.Settings.Default.AutoSync;
            cbSyncOnShutdown.Checked = Properties.Settings.Default.SyncOnShutdown;
            cbAskFirst.Checked = Properties.Settings.Default.AskFirst;
        }

        private void CheckFirstThanLoadSettings()
        {
            // The registry and the shortcut files, not the stored settings, decide the four
            // autostart and icon options, so changes made outside the program show up here.
            // Setting a box to match what exists fires its handler, which then finds nothing to
            // change.
            if (IsAutoRunSet(AutoStart.USER_LOGIN))
            {
                cbAutoStartUser.Checked = true;
                Properties.Settings.Default.AutoStartLogin = true;
                frmParent.ClockMarkSettings.AutoStartLogin = true;
            }
            else
            {
                cbAutoStartUser.Checked = false;
                Properties.Settings.Default.AutoStartLogin = false;
                frmParent.ClockMarkSettings.AutoStartLogin = false;
            }

            if (IsAutoRunSet(AutoStart.WINDOWS_START))
            {
                cbAutoStartWindows.Checked = true;
                Properties.Settings.Default.AutoStartWindows = true;
                frmParent.ClockMarkSettings.AutoStartWindows = true;
            }
            else
            {
                cbAutoStartWindows.Checked = false;
                Properties.Settings.Default.AutoStartWindows = false;
                frmParent.ClockMarkSettings.AutoStartWindows = false;
            }

            if (IsShortcutSet(Shortcut.DESKTOP, "ClockMark"))
            {
                cbDesktopIcon.Checked = true;
                Properties.Settings.Default.DesktopIcon = true;
                frmParent.ClockMarkSettings.DesktopIcon = true;
            }
            else
            {
                cbDesktopIcon.Checked = false;
                Properties.Settings.Default.DesktopIcon = false;
                frmParent.ClockMarkSettings.DesktopIcon = false;
            }

            if (IsShortcutSet(Shortcut.QUICK_LAUNCH, "ClockMark"))
            {
                cbQuickLaunchIcon.Checked = true;
                Properties.Settings.Default.QuickLaunchIcon = true;
                frmParent.ClockMarkSettings.QuickLaunchIcon = true;
            }
            else
            {
                cbQuickLaunchIcon.Checked = false;
                Properties.Settings.Default.QuickLaunchIcon = false;
                frmParent.ClockMarkSettings.QuickLaunchIcon = false;
            }

            // The remaining options come from Settings.Default and are pushed to both the controls
            // and the parent's ClockMarkSettings.
            cbShowInSystemTray.Checked = Properties.Settings.Default.ShowInSystemTray;
            frmParent.ClockMarkSettings.ShowInSystemTray = Properties.Settings.Default.ShowInSystemTray;

            cbSystemTrayOnly.Checked = Properties.Settings.Default.SystemTrayOnly;
            frmParent.ClockMarkSettings.SystemTrayOnly = Properties.Settings.Default.SystemTrayOnly;

            cbClickThrough.Checked = Properties.Settings.Default.ClickThrough;
            frmParent.ClockMarkSettings.ClickThrough = Properties.Settings.Default.ClickThrough;

            cbUnmovableWindow.Checked = Properties.Settings.Default.UnmovableWindow;
            frmParent.ClockMarkSettings.UnmovableWindow = Properties.Settings.Default.UnmovableWindow;

            cbAlwaysOnTop.Checked = Properties.Settings.Default.AlwaysOnTop;
            frmParent.ClockMarkSettings.AlwaysOnTop = Properties.Settings.Default.AlwaysOnTop;

            tbUsername.Text = Properties.Settings.Default.Username;
            frmParent.ClockMarkSettings.Username = Properties.Settings.Default.Username;

            // Only the stored hashed and encrypted forms reach the parent. The password box keeps
            // the empty text the designer gave it.
            frmParent.ClockMarkSettings.HashedPassword = Properties.Settings.Default.HashedPassword;
            frmParent.ClockMarkSettings.EncryptedPassword = Properties.Settings.Default.EncryptedPassword;

            tbServer.Text = Properties.Settings.Default.Server;
            frmParent.ClockMarkSettings.Server = Properties.Settings.Default.Server;

            cbAutoSync.Checked = Properties.Settings.Default.AutoSync;
            frmParent.ClockMarkSettings.AutoSync = Properties.Settings.Default.AutoSync;

            cbSyncOnShutdown.Checked = Properties.Settings.Default.SyncOnShutdown;
            frmParent.ClockMarkSettings.SyncOnShutdown = Properties.Settings.Default.SyncOnShutdown;

            cbAskFirst.Checked = Properties.Settings.Default.AskFirst;
            frmParent.ClockMarkSettings.AskFirst = Properties.Settings.Default.AskFirst;

            // Formatted by DateTime.ToString under the current culture, which is the form
            // SetSettings parses back.
            lbLastSync.Text = Properties.Settings.Default.LastSync.ToString();
            frmParent.ClockMarkSettings.LastSync = Properties.Settings.Default.LastSync;
        }

        private void SetDefaultSettings()
        {
            // These values match the checked states the designer gives the boxes. When a box
            // already holds its default, no CheckedChanged fires, so each direct ClockMarkSettings
            // assignment keeps the parent in step either way. Boxes that do change also update the
            // registry, shortcuts and Settings.Default through their handlers.
            cbAutoStartUser.Checked = true;
            frmParent.ClockMarkSettings.AutoStartLogin = true;
            cbAutoStartWindows.Checked = false;
            frmParent.ClockMarkSettings.AutoStartWindows = false;
            cbDesktopIcon.Checked = false;
            frmParent.ClockMarkSettings.DesktopIcon = false;
            cbQuickLaunchIcon.Checked = true;
            frmParent.ClockMarkSettings.QuickLaunchIcon = true;
            cbShowInSystemTray.Checked = true;
            frmParent.ClockMarkSettings.ShowInSystemTray = true;
            cbSystemTrayOnly.Checked = true;
            frmParent.ClockMarkSettings.SystemTrayOnly = true;
            cbClickThrough.Checked = false;
            frmParent.ClockMarkSettings.ClickThrough = false;
            cbUnmovableWindow.Checked = false;
            frmParent.ClockMarkSettings.UnmovableWindow = false;
            cbAlwaysOnTop.Checked = true;
            frmParent.ClockMarkSettings.AlwaysOnTop = true;
            // Username, server and LastSync are not reset; they are reloaded from the stored
            // settings.
            tbUsername.Text = Properties.Settings.Default.Username;
            frmParent.ClockMarkSettings.Username = Properties.Settings.Default.Username;
            // The textbox is emptied here, but the stored hash is kept: tbPassword_TextChanged
            // leaves it as it is for an empty box.
            tbPassword.Text = string.Empty;            
            frmParent.ClockMarkSettings.HashedPassword = Properties.Settings.Default.HashedPassword;
            tbServer.Text = Properties.Settings.Default.Server;
            frmParent.ClockMarkSettings.Server = Properties.Settings.Default.Server;
            cbAutoSync.Checked = true;
            frmParent.ClockMarkSettings.AutoSync = true;
            cbSyncOnShutdown.Checked = true;
            frmParent.ClockMarkSettings.SyncOnShutdown = true;
            cbAskFirst.Checked = false;
            frmParent.ClockMarkSettings.AskFirst = false;
            lbLastSync.Text = Properties.Settings.Default.LastSync.ToString();
            frmParent.ClockMarkSettings.LastSync = Properties.Settings.Default.LastSync;
        }

        private void SetSettings()
        {
            // Copies every control back into Settings.Default without saving. The password is left
            // out, because only its hashed and encrypted forms are stored, and
            // tbPassword_TextChanged and ConnectToTheServer set those.
            Properties.Settings.Default.AutoStartLogin = cbAutoStartUser.Checked;
            Properties.Settings.Default.AutoStartWindows = cbAutoStartWindows.Checked;
            Properties.Settings.Default.DesktopIcon = cbDesktopIcon.Checked;
            Properties.Settings.Default.QuickLaunchIcon = cbQuickLaunchIcon.Checked;
            Properties.Settings.Default.ShowInSystemTray = cbShowInSystemTray.Checked;
            Properties.Settings.Default.SystemTrayOnly = cbSystemTrayOnly.Checked;
            Properties.Settings.Default.ClickThrough = cbClickThrough.Checked;
            Properties.Settings.Default.UnmovableWindow = cbUnmovableWindow.Checked;
            Properties.Settings.Default.AlwaysOnTop = cbAlwaysOnTop.Checked;
            Properties.Settings.Default.Username = tbUsername.Text;
            Properties.Settings.Default.Server = tbServer.Text;
            Properties.Settings.Default.AutoSync = cbAutoSync.Checked;
            Properties.Settings.Default.SyncOnShutdown = cbSyncOnShutdown.Checked;
            Properties.Settings.Default.AskFirst = cbAskFirst.Checked;
            // Parses the label text as DateTime.ToString wrote it under the current culture. An
            // empty or differently formatted label makes DateTime.Parse throw a FormatException.
            Properties.Settings.Default.LastSync = DateTime.Parse (lbLastSync.Text);
        }

        private void SaveSettings()
        {
            // Persists every value currently held in Settings.Default, including values the
            // handlers wrote before Cancel was ever pressed.
            Properties.Settings.Default.Save();
        }

        private void ClearInfoArea(InformTheUserLocation iLocation)
        {
            switch (iLocation)
            {
                case InformTheUserLocation.GENERAL_OPTIONS:
                    lbInfoGeneral.Text = "";
                    // Resetting the colour and font matters because errors are drawn red and bold.
                    // Without this reset, an INFO message shown after an error would stay bold.
                    lbInfoGeneral.ForeColor = Color.FromName("ControlText");
                    lbInfoGeneral.Font = new Font(lbInfoGeneral.Font, FontStyle.Regular);
                    break;
                case InformTheUserLocation.SERVER_OPTIONS:
                    lbInfoServer.Text = "";
                    lbInfoServer.ForeColor = Color.FromName("ControlText");
                    lbInfoServer.Font = new Font(lbInfoServer.Font, FontStyle.Regular);
                    break;
            }
        }

        private void InformTheUser(InformTheUserType iType, InformTheUserLocation iLocation, string strMessage)
        {
            // Clearing first resets the font to regular, which INFO relies on, because only ERROR
            // and WARNING set a font.
            ClearInfoArea(iLocation);

            string strMessageWithType, strType;
            
            // Given a starting value only so the variable counts as assigned; the switch below
            // sets it for both locations.
            Label lbInfo = lbInfoGeneral;

            switch (iLocation)
            {
                case InformTheUserLocation.GENERAL_OPTIONS:
                    lbInfo = lbInfoGeneral;
                    break;
                case InformTheUserLocation.SERVER_OPTIONS:
                    lbInfo = lbInfoServer;
                    break;
            }

            switch (iType)
            {
                case InformTheUserType.ERROR:
                    strType = "Error";
                    lbInfo.ForeColor = Color.Red;
                    lbInfo.Font = new Font(lbInfo.Font, FontStyle.Bold);
                    break;
                case InformTheUserType.WARNING:
                    strType = "Warning";
                    lbInfo.ForeColor = Color.Orange;
                    lbInfo.Font = new Font(lbInfo.Font, FontStyle.Bold);
                    break;
                case InformTheUserType.INFO:
                    strType = "Info";
                    lbInfo.ForeColor = Color.Navy;
                    break;
                default:
                    strType = "Info";
                    lbInfo.ForeColor = Color.Navy;
                    break;
            }

            // Example: ERROR with "Not logged in!" shows "Error: Not logged in!" in red bold.
            strMessageWithType = strType + ": " + strMessage;

            lbInfo.Text = strMessageWithType;
        }

        private bool IsAutoRunSet(AutoStart asAt)
        {
            RegistryKey rkAutorun;

            switch (asAt)
            {
                case AutoStart.USER_LOGIN:
                    // Opened read-only, so the check works without write rights, even on the
                    // machine key.
                    rkAutorun = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", false);
                    break;
                case AutoStart.WINDOWS_START:
                    rkAutorun = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", false);
                    break;
                default:
                    rkAutorun = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", false);
                    break;
            }

            using (rkAutorun)
            {
                // Looks for a value named "ClockMark", whatever its data. The name is fixed here,
                // while UpdateAutoRun takes it as a parameter; every shown caller passes that same
                // name.
                if (rkAutorun.GetValue("ClockMark") == null)
                    return false;
                else
                    return true;
            }
        }

        private void UpdateAutoRun(AutoStart asAt, string strApplicationPath, string strProgramName, bool AdToAutoRun)
        {
            try
            {
                RegistryKey rkAutorun;

                switch (asAt)
                {
                    case AutoStart.USER_LOGIN:
                        // Opened for writing. Opening the machine key this way can throw for a
                        // user without administrator rights, and the catch reports that.
                        rkAutorun = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                        break;
                    case AutoStart.WINDOWS_START:
                        rkAutorun = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                        break;
                    default:
                        rkAutorun = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                        break;
                }

                // Writes or deletes only when the state differs, so calls that already match the
                // registry, as during dialog loading, change nothing. The value's data is the full
                // executable path from Application.ExecutablePath.
                if (AdToAutoRun)
                {
                    if (!IsAutoRunSet(asAt))
                        rkAutorun.SetValue(strProgramName, strApplicationPath);
                }
                else
                {
                    if (IsAutoRunSet(asAt))
                        rkAutorun.DeleteValue(strProgramName, false);
                }

                rkAutorun.Close();
            }
            catch (Exception exc)
            {
                // The error goes to the General tab. The calling handler still stores the box's
                // new value after this method returns.
                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.GENERAL_OPTIONS, "There has been an error during accessing the registry. \r\n" + exc.Message + "\r\n\r\nDo you have administration privileges?");
            }            
        }

        private bool IsShortcutSet(Shortcut sc, string strShortcutName)
        {
            string strFolder;

            switch (sc)
            {
                case Shortcut.DESKTOP:
                    strFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
                    break;
                case Shortcut.QUICK_LAUNCH:
                    strFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar +
                                "Microsoft" + Path.DirectorySeparatorChar +
                                "Internet Explorer" + Path.DirectorySeparatorChar +
                                "Quick Launch";
                    break;
                default:
                    strFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar +
                                "Microsoft" + Path.DirectorySeparatorChar +
                                "Internet Explorer" + Path.DirectorySeparatorChar +
                                "Quick Launch";
                    break;
            }
            
            // Example: DESKTOP with "ClockMark" checks for "<desktop folder>\ClockMark.lnk". Only
            // whether the file exists counts, not where it points.
            return File.Exists(strFolder + Path.DirectorySeparatorChar + strShortcutName + ".lnk");
        }

        private void UpdateShortcut(Shortcut sc, string strTargetPathName, string strShortcutName, bool CreateShortcut)
        {
            string strFolder;
            
            switch (sc)
            {
                case Shortcut.DESKTOP:
                    strFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
                    break;
                case Shortcut.QUICK_LAUNCH:
                    strFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar +
                                "Microsoft" + Path.DirectorySeparatorChar +
                                "Internet Explorer" + Path.DirectorySeparatorChar +
                                "Quick Launch";
                    break;
                default:
                    strFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar +
                                "Microsoft" + Path.DirectorySeparatorChar +
                                "Internet Explorer" + Path.DirectorySeparatorChar +
                                "Quick Launch";
                    break;
            }

            DirectoryInfo dir = new DirectoryInfo(strFolder);
            // FileInfo.Name keeps only the last path part of the given name, so the link always
            // lands directly in the chosen folder.
            FileInfo file = new FileInfo(strShortcutName);

            string strShortcutPathName = dir.FullName + Path.DirectorySeparatorChar + file.Name + ".lnk";

            FileInfo pathFile = new FileInfo(strShortcutPathName);

            if (CreateShortcut)
            {
                // An existing link is left as it is, even if it points somewhere else; only a
                // missing link is created.
                if (!(pathFile.Exists))
                {
                    try
                    {
                        // The link is made through the Windows Script Host COM object, with the
                        // executable as both its target and its icon source.
                        WshShellClass wsc = new WshShellClass();
                        IWshShortcut shortcut;

                        shortcut = (IWshShortcut)wsc.CreateShortcut(pathFile.FullName);
                        shortcut.TargetPath = strTargetPathName;
                        shortcut.IconLocation = strTargetPathName;
                        shortcut.Save();
                    }
                    catch
                    {
                        // Any failure, COM errors included, is reported on the General tab with
                        // the full link path.
                        InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.GENERAL_OPTIONS, "Shell Link Error: Unable to create shortcut in special directory: " + strShortcutPathName);
                    }
                }
            }
            else
            {
                if (pathFile.Exists)
                {
                    try
                    {
                        // A delete failure, for example from a locked file or missing rights, is
                        // reported on the General tab; the calling handler still stores the
                        // unchecked state.
                        pathFile.Delete();
                    }
                    catch
                    {
                        InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.GENERAL_OPTIONS, "Shell Link Error: Unable to delete shortcut link in special directory: " + strShortcutPathName);
                    }
                }
            }
        }

        private void PingServerAsync(string server)
        {
            // Sends one ICMP echo without blocking. The result arrives in
            // pingServer_PingCompleted, which also turns btCheckServer back on.
            Ping pingServer = new Ping();

            pingServer.PingCompleted += new PingCompletedEventHandler(pingServer_PingCompleted);

            // The address pinged is whatever the server box holds at this moment.
            pingServer.SendAsync(tbServer.Text, null);
        }

        private void pingServer_PingCompleted(object sender, PingCompletedEventArgs e)
        {            
            // Error and cancelled outcomes are checked before Reply is read, because in those
            // cases Reply carries no usable result.
            if (e.Error == null)
            {
                if (e.Cancelled)
                {
                    InformTheUser(InformTheUserType.INFO, InformTheUserLocation.SERVER_OPTIONS, "Ping cancelled.");
                }
                else
                {
                    if (e.Reply.Status == IPStatus.Success)
                    {
                        InformTheUser(InformTheUserType.INFO, InformTheUserLocation.SERVER_OPTIONS, e.Reply.Address.ToString() + " " + e.Reply.RoundtripTime.ToString(NumberFormatInfo.CurrentInfo) + "ms");
                    }
                    else
                    {
                        InformTheUser(InformTheUserType.WARNING, InformTheUserLocation.SERVER_OPTIONS, GetStatusString(e.Reply.Status));
                    }
                }
            }
            else
            {
                // Failures are shown as warnings, not errors, so the label turns orange bold.
                InformTheUser(InformTheUserType.WARNING, InformTheUserLocation.SERVER_OPTIONS, "Ping error: " + e.Error.InnerException.Message);
            }

            btCheckServer.Enabled = true;
        }

        private string GetStatusString(IPStatus status)
        {
            // Turns a ping status into a short sentence; any status not listed falls back to "Ping
            // failed.".
            switch (status)
            {
                case IPStatus.DestinationHostUnreachable:
                    return "Destination host unreachable.";
                case IPStatus.DestinationNetworkUnreachable:
                    return "Destination network unreachable.";
                case IPStatus.DestinationPortUnreachable:
                    return "Destination port unreachable.";
                case IPStatus.DestinationProtocolUnreachable:
                    return "Destination protocol unreachable.";
                case IPStatus.PacketTooBig:
                    return "Packet too big.";
                case IPStatus.ParameterProblem:
                    return "Parameter problem.";
                case IPStatus.SourceQuench:
                    return "Source quench.";
                case IPStatus.Success:
                    return "Success.";
                case IPStatus.TimedOut:
                    return "Timed out.";
                case IPStatus.TtlExpired:
                    return "TTL expired.";
                default:
                    return "Ping failed.";
            }
        }

        private bool ConnectToTheServer()
        {
            try
            {
                // UUID is the parent's shared identity array, sent with every service call here.
                // Slot 0 holds the trimmed username, 1 the password hash, 2 the local host name
                // and 3 the parent's IP; sync also uses slot 0 to name the local alarms file.
                frmParent.UUID[0] = tbUsername.Text.Trim();
                // Built again from both boxes, as the username may have changed after the password
                // was typed, and kept in settings.
                Properties.Settings.Default.HashedPassword = frmParent.HashPassword(tbUsername.Text.Trim(), tbPassword.Text.Trim(), 1);
                frmParent.UUID[1] = Properties.Settings.Default.HashedPassword;
                frmParent.UUID[2] = Dns.GetHostName();
                frmParent.UUID[3] = frmParent.GetIP();

                // Uses the same endpoint format as the other server calls, built from the trimmed
                // server text.
                ClockMarkServiceClient ws = new ClockMarkServiceClient("WSHttpBinding_IClockMarkService", "http://" + tbServer.Text.Trim() + ":5555/ClockMarkService/");

                if (ws != null)
                {
                    // An unknown user is offered account creation. Yes creates the account and
                    // then checks the login; No and Cancel both return false without a message,
                    // leaving "Trying to log to server..." as the reason btLogin_Click shows.
                    if (!(ws.IsExistingUser(frmParent.UUID)))
                    {
                        DialogResult result = MessageBox.Show("This user does not exist. Do you want to create it?\n(or you just misspell it and you want to enter it again)", "Create new user account?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                        if (result == DialogResult.Yes)
                        {
                            // Failures here throw, so the catch below puts the reason on the
                            // Server tab and returns false; btLogin_Click then keeps that reason
                            // above its own message.
                            if (!(ws.CreateNewUser(frmParent.UUID)))
                                throw new Exception("user \"" + frmParent.UUID[0] + "\" could not be created on the server");

                            if (!(ws.IsUserLoginValid(frmParent.UUID)))
                                throw new Exception("user \"" + frmParent.UUID[0] + "\" was not created properly on the server");
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // An existing user with a wrong hash ends up in the same catch, with a
                        // message naming the user.
                        if (!(ws.IsUserLoginValid(frmParent.UUID)))
                            throw new Exception("user \"" + frmParent.UUID[0] + "\" password is not correct.");
                    }
                    
                    ws.Close();

                    // True means the user exists, or was just created, and the login check passed;
                    // the UUID filled above stays in the parent for later calls.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                InformTheUser(InformTheUserType.ERROR, InformTheUserLocation.SERVER_OPTIONS, exc.Message);

                return false;
            }
        }
    }
}
