namespace ClockMark
{
    partial class frmOptions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                _childInstance = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tbGeneralOptions = new System.Windows.Forms.TabPage();
            this.lbInfoGeneral = new System.Windows.Forms.Label();
            this.gpIcon = new System.Windows.Forms.GroupBox();
            this.cbShowInSystemTray = new System.Windows.Forms.CheckBox();
            this.cbQuickLaunchIcon = new System.Windows.Forms.CheckBox();
            this.cbDesktopIcon = new System.Windows.Forms.CheckBox();
            this.cbSystemTrayOnly = new System.Windows.Forms.CheckBox();
            this.gpWindow = new System.Windows.Forms.GroupBox();
            this.cbClickThrough = new System.Windows.Forms.CheckBox();
            this.cbUnmovableWindow = new System.Windows.Forms.CheckBox();
            this.cbAlwaysOnTop = new System.Windows.Forms.CheckBox();
            this.gpStartup = new System.Windows.Forms.GroupBox();
            this.cbAutoStartWindows = new System.Windows.Forms.CheckBox();
            this.cbAutoStartUser = new System.Windows.Forms.CheckBox();
            this.tbServerOptions = new System.Windows.Forms.TabPage();
            this.btLogin = new System.Windows.Forms.Button();
            this.lbInfoServer = new System.Windows.Forms.Label();
            this.gpMaintenance = new System.Windows.Forms.GroupBox();
            this.btUpload = new System.Windows.Forms.Button();
            this.btDownload = new System.Windows.Forms.Button();
            this.gpSynchronize = new System.Windows.Forms.GroupBox();
            this.lbLastSync = new System.Windows.Forms.Label();
            this.lbLastSyncText = new System.Windows.Forms.Label();
            this.cbAskFirst = new System.Windows.Forms.CheckBox();
            this.cbSyncOnShutdown = new System.Windows.Forms.CheckBox();
            this.cbAutoSync = new System.Windows.Forms.CheckBox();
            this.btSychronize = new System.Windows.Forms.Button();
            this.gpServer = new System.Windows.Forms.GroupBox();
            this.lbServer = new System.Windows.Forms.Label();
            this.tbServer = new System.Windows.Forms.TextBox();
            this.btCheckServer = new System.Windows.Forms.Button();
            this.gpUser = new System.Windows.Forms.GroupBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.lbUsername = new System.Windows.Forms.Label();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.btDefaults = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tbGeneralOptions.SuspendLayout();
            this.gpIcon.SuspendLayout();
            this.gpWindow.SuspendLayout();
            this.gpStartup.SuspendLayout();
            this.tbServerOptions.SuspendLayout();
            this.gpMaintenance.SuspendLayout();
            this.gpSynchronize.SuspendLayout();
            this.gpServer.SuspendLayout();
            this.gpUser.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tbGeneralOptions);
            this.tabControl1.Controls.Add(this.tbServerOptions);
            this.tabControl1.Location = new System.Drawing.Point(6, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(426, 329);
            this.tabControl1.TabIndex = 3;
            // 
            // tbGeneralOptions
            // 
            this.tbGeneralOptions.Controls.Add(this.lbInfoGeneral);
            this.tbGeneralOptions.Controls.Add(this.gpIcon);
            this.tbGeneralOptions.Controls.Add(this.gpWindow);
            this.tbGeneralOptions.Controls.Add(this.gpStartup);
            this.tbGeneralOptions.Location = new System.Drawing.Point(4, 22);
            this.tbGeneralOptions.Name = "tbGeneralOptions";
            this.tbGeneralOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tbGeneralOptions.Size = new System.Drawing.Size(418, 303);
            this.tbGeneralOptions.TabIndex = 0;
            this.tbGeneralOptions.Text = "General";
            this.tbGeneralOptions.UseVisualStyleBackColor = true;
            // 
            // lbInfoGeneral
            // 
            this.lbInfoGeneral.Location = new System.Drawing.Point(45, 236);
            this.lbInfoGeneral.Name = "lbInfoGeneral";
            this.lbInfoGeneral.Size = new System.Drawing.Size(328, 57);
            this.lbInfoGeneral.TabIndex = 6;
            // 
            // gpIcon
            // 
            this.gpIcon.Controls.Add(this.cbShowInSystemTray);
            this.gpIcon.Controls.Add(this.cbQuickLaunchIcon);
            this.gpIcon.Controls.Add(this.cbDesktopIcon);
            this.gpIcon.Controls.Add(this.cbSystemTrayOnly);
            this.gpIcon.Location = new System.Drawing.Point(6, 77);
            this.gpIcon.Name = "gpIcon";
            this.gpIcon.Size = new System.Drawing.Size(200, 109);
            this.gpIcon.TabIndex = 1;
            this.gpIcon.TabStop = false;
            this.gpIcon.Text = "Icon placement";
            // 
            // cbShowInSystemTray
            // 
            this.cbShowInSystemTray.AutoSize = true;
            this.cbShowInSystemTray.Checked = true;
            this.cbShowInSystemTray.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowInSystemTray.Location = new System.Drawing.Point(6, 65);
            this.cbShowInSystemTray.Name = "cbShowInSystemTray";
            this.cbShowInSystemTray.Size = new System.Drawing.Size(119, 17);
            this.cbShowInSystemTray.TabIndex = 2;
            this.cbShowInSystemTray.Text = "Show in system tray";
            this.cbShowInSystemTray.UseVisualStyleBackColor = true;
            this.cbShowInSystemTray.CheckedChanged += new System.EventHandler(this.cbSystemTrayIcon_CheckedChanged);
            // 
            // cbQuickLaunchIcon
            // 
            this.cbQuickLaunchIcon.AutoSize = true;
            this.cbQuickLaunchIcon.Checked = true;
            this.cbQuickLaunchIcon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbQuickLaunchIcon.Location = new System.Drawing.Point(6, 42);
            this.cbQuickLaunchIcon.Name = "cbQuickLaunchIcon";
            this.cbQuickLaunchIcon.Size = new System.Drawing.Size(116, 17);
            this.cbQuickLaunchIcon.TabIndex = 1;
            this.cbQuickLaunchIcon.Text = "Quick Launch icon";
            this.cbQuickLaunchIcon.UseVisualStyleBackColor = true;
            this.cbQuickLaunchIcon.CheckedChanged += new System.EventHandler(this.cbQuickLaunchIcon_CheckedChanged);
            // 
            // cbDesktopIcon
            // 
            this.cbDesktopIcon.AutoSize = true;
            this.cbDesktopIcon.Location = new System.Drawing.Point(6, 19);
            this.cbDesktopIcon.Name = "cbDesktopIcon";
            this.cbDesktopIcon.Size = new System.Drawing.Size(89, 17);
            this.cbDesktopIcon.TabIndex = 0;
            this.cbDesktopIcon.Text = "Desktop icon";
            this.cbDesktopIcon.UseVisualStyleBackColor = true;
            this.cbDesktopIcon.CheckedChanged += new System.EventHandler(this.cbDesktopIcon_CheckedChanged);
            // 
            // cbSystemTrayOnly
            // 
            this.cbSystemTrayOnly.AutoSize = true;
            this.cbSystemTrayOnly.Checked = true;
            this.cbSystemTrayOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSystemTrayOnly.Location = new System.Drawing.Point(26, 88);
            this.cbSystemTrayOnly.Name = "cbSystemTrayOnly";
            this.cbSystemTrayOnly.Size = new System.Drawing.Size(106, 17);
            this.cbSystemTrayOnly.TabIndex = 3;
            this.cbSystemTrayOnly.Text = "System Tray only";
            this.cbSystemTrayOnly.UseVisualStyleBackColor = true;
            this.cbSystemTrayOnly.CheckedChanged += new System.EventHandler(this.cbSystemTrayOnly_CheckedChanged);
            // 
            // gpWindow
            // 
            this.gpWindow.Controls.Add(this.cbClickThrough);
            this.gpWindow.Controls.Add(this.cbUnmovableWindow);
            this.gpWindow.Controls.Add(this.cbAlwaysOnTop);
            this.gpWindow.Location = new System.Drawing.Point(212, 10);
            this.gpWindow.Name = "gpWindow";
            this.gpWindow.Size = new System.Drawing.Size(200, 86);
            this.gpWindow.TabIndex = 2;
            this.gpWindow.TabStop = false;
            this.gpWindow.Text = "&Window options";
            // 
            // cbClickThrough
            // 
            this.cbClickThrough.AutoSize = true;
            this.cbClickThrough.Location = new System.Drawing.Point(6, 19);
            this.cbClickThrough.Name = "cbClickThrough";
            this.cbClickThrough.Size = new System.Drawing.Size(127, 17);
            this.cbClickThrough.TabIndex = 0;
            this.cbClickThrough.Text = "Click through window";
            this.cbClickThrough.UseVisualStyleBackColor = true;
            this.cbClickThrough.CheckedChanged += new System.EventHandler(this.cbClickThrough_CheckedChanged);
            // 
            // cbUnmovableWindow
            // 
            this.cbUnmovableWindow.AutoSize = true;
            this.cbUnmovableWindow.Location = new System.Drawing.Point(6, 42);
            this.cbUnmovableWindow.Name = "cbUnmovableWindow";
            this.cbUnmovableWindow.Size = new System.Drawing.Size(119, 17);
            this.cbUnmovableWindow.TabIndex = 1;
            this.cbUnmovableWindow.Text = "Unmovable window";
            this.cbUnmovableWindow.UseVisualStyleBackColor = true;
            this.cbUnmovableWindow.CheckedChanged += new System.EventHandler(this.cbUnmovable_CheckedChanged);
            // 
            // cbAlwaysOnTop
            // 
            this.cbAlwaysOnTop.AutoSize = true;
            this.cbAlwaysOnTop.Checked = true;
            this.cbAlwaysOnTop.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAlwaysOnTop.Location = new System.Drawing.Point(6, 65);
            this.cbAlwaysOnTop.Name = "cbAlwaysOnTop";
            this.cbAlwaysOnTop.Size = new System.Drawing.Size(92, 17);
            this.cbAlwaysOnTop.TabIndex = 2;
            this.cbAlwaysOnTop.Text = "Always on top";
            this.cbAlwaysOnTop.UseVisualStyleBackColor = true;
            this.cbAlwaysOnTop.CheckedChanged += new System.EventHandler(this.cbOnTop_CheckedChanged);
            // 
            // gpStartup
            // 
            this.gpStartup.Controls.Add(this.cbAutoStartWindows);
            this.gpStartup.Controls.Add(this.cbAutoStartUser);
            this.gpStartup.Location = new System.Drawing.Point(6, 6);
            this.gpStartup.Name = "gpStartup";
            this.gpStartup.Size = new System.Drawing.Size(200, 65);
            this.gpStartup.TabIndex = 0;
            this.gpStartup.TabStop = false;
            this.gpStartup.Text = "&Startup";
            // 
            // cbAutoStartWindows
            // 
            this.cbAutoStartWindows.AutoSize = true;
            this.cbAutoStartWindows.Location = new System.Drawing.Point(6, 42);
            this.cbAutoStartWindows.Name = "cbAutoStartWindows";
            this.cbAutoStartWindows.Size = new System.Drawing.Size(165, 17);
            this.cbAutoStartWindows.TabIndex = 1;
            this.cbAutoStartWindows.Text = "Autostart on Windows startup";
            this.cbAutoStartWindows.UseVisualStyleBackColor = true;
            this.cbAutoStartWindows.CheckedChanged += new System.EventHandler(this.cbAutoStartWindows_CheckedChanged);
            // 
            // cbAutoStartUser
            // 
            this.cbAutoStartUser.AutoSize = true;
            this.cbAutoStartUser.Checked = true;
            this.cbAutoStartUser.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoStartUser.Location = new System.Drawing.Point(6, 19);
            this.cbAutoStartUser.Name = "cbAutoStartUser";
            this.cbAutoStartUser.Size = new System.Drawing.Size(135, 17);
            this.cbAutoStartUser.TabIndex = 0;
            this.cbAutoStartUser.Text = "Autostart on user logon";
            this.cbAutoStartUser.UseVisualStyleBackColor = true;
            this.cbAutoStartUser.CheckedChanged += new System.EventHandler(this.cbAutoStartUser_CheckedChanged);
            // 
            // tbServerOptions
            // 
            this.tbServerOptions.Controls.Add(this.btLogin);
            this.tbServerOptions.Controls.Add(this.lbInfoServer);
            this.tbServerOptions.Controls.Add(this.gpMaintenance);
            this.tbServerOptions.Controls.Add(this.gpSynchronize);
            this.tbServerOptions.Controls.Add(this.gpServer);
            this.tbServerOptions.Controls.Add(this.gpUser);
            this.tbServerOptions.Location = new System.Drawing.Point(4, 22);
            this.tbServerOptions.Name = "tbServerOptions";
            this.tbServerOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tbServerOptions.Size = new System.Drawing.Size(418, 303);
            this.tbServerOptions.TabIndex = 1;
            this.tbServerOptions.Text = "Server";
            this.tbServerOptions.UseVisualStyleBackColor = true;
            // 
            // btLogin
            // 
            this.btLogin.Location = new System.Drawing.Point(25, 185);
            this.btLogin.Name = "btLogin";
            this.btLogin.Size = new System.Drawing.Size(163, 23);
            this.btLogin.TabIndex = 4;
            this.btLogin.Text = "Login to server";
            this.btLogin.UseVisualStyleBackColor = true;
            this.btLogin.Click += new System.EventHandler(this.btLogin_Click);
            // 
            // lbInfoServer
            // 
            this.lbInfoServer.Location = new System.Drawing.Point(45, 236);
            this.lbInfoServer.Name = "lbInfoServer";
            this.lbInfoServer.Size = new System.Drawing.Size(328, 57);
            this.lbInfoServer.TabIndex = 5;
            // 
            // gpMaintenance
            // 
            this.gpMaintenance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gpMaintenance.Controls.Add(this.btUpload);
            this.gpMaintenance.Controls.Add(this.btDownload);
            this.gpMaintenance.Location = new System.Drawing.Point(212, 147);
            this.gpMaintenance.Name = "gpMaintenance";
            this.gpMaintenance.Size = new System.Drawing.Size(200, 80);
            this.gpMaintenance.TabIndex = 3;
            this.gpMaintenance.TabStop = false;
            this.gpMaintenance.Text = "&Maintenance";
            // 
            // btUpload
            // 
            this.btUpload.Enabled = false;
            this.btUpload.Location = new System.Drawing.Point(19, 48);
            this.btUpload.Name = "btUpload";
            this.btUpload.Size = new System.Drawing.Size(163, 23);
            this.btUpload.TabIndex = 1;
            this.btUpload.Text = "&Upload All Now";
            this.btUpload.UseVisualStyleBackColor = true;
            this.btUpload.Click += new System.EventHandler(this.btUpload_Click);
            // 
            // btDownload
            // 
            this.btDownload.Enabled = false;
            this.btDownload.Location = new System.Drawing.Point(19, 19);
            this.btDownload.Name = "btDownload";
            this.btDownload.Size = new System.Drawing.Size(163, 23);
            this.btDownload.TabIndex = 0;
            this.btDownload.Text = "&Download All Now";
            this.btDownload.UseVisualStyleBackColor = true;
            this.btDownload.Click += new System.EventHandler(this.btDownload_Click);
            // 
            // gpSynchronize
            // 
            this.gpSynchronize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gpSynchronize.Controls.Add(this.lbLastSync);
            this.gpSynchronize.Controls.Add(this.lbLastSyncText);
            this.gpSynchronize.Controls.Add(this.cbAskFirst);
            this.gpSynchronize.Controls.Add(this.cbSyncOnShutdown);
            this.gpSynchronize.Controls.Add(this.cbAutoSync);
            this.gpSynchronize.Controls.Add(this.btSychronize);
            this.gpSynchronize.Location = new System.Drawing.Point(212, 6);
            this.gpSynchronize.Name = "gpSynchronize";
            this.gpSynchronize.Size = new System.Drawing.Size(200, 135);
            this.gpSynchronize.TabIndex = 2;
            this.gpSynchronize.TabStop = false;
            this.gpSynchronize.Text = "S&ynchronization options";
            // 
            // lbLastSync
            // 
            this.lbLastSync.AutoSize = true;
            this.lbLastSync.Location = new System.Drawing.Point(67, 87);
            this.lbLastSync.Name = "lbLastSync";
            this.lbLastSync.Size = new System.Drawing.Size(0, 13);
            this.lbLastSync.TabIndex = 4;
            // 
            // lbLastSyncText
            // 
            this.lbLastSyncText.AutoSize = true;
            this.lbLastSyncText.Location = new System.Drawing.Point(6, 85);
            this.lbLastSyncText.Name = "lbLastSyncText";
            this.lbLastSyncText.Size = new System.Drawing.Size(55, 13);
            this.lbLastSyncText.TabIndex = 3;
            this.lbLastSyncText.Text = "Last sync:";
            // 
            // cbAskFirst
            // 
            this.cbAskFirst.AutoSize = true;
            this.cbAskFirst.Enabled = false;
            this.cbAskFirst.Location = new System.Drawing.Point(28, 63);
            this.cbAskFirst.Name = "cbAskFirst";
            this.cbAskFirst.Size = new System.Drawing.Size(63, 17);
            this.cbAskFirst.TabIndex = 2;
            this.cbAskFirst.Text = "Ask first";
            this.cbAskFirst.UseVisualStyleBackColor = true;
            this.cbAskFirst.CheckedChanged += new System.EventHandler(this.cbAskFirst_CheckedChanged);
            // 
            // cbSyncOnShutdown
            // 
            this.cbSyncOnShutdown.AutoSize = true;
            this.cbSyncOnShutdown.Checked = true;
            this.cbSyncOnShutdown.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSyncOnShutdown.Enabled = false;
            this.cbSyncOnShutdown.Location = new System.Drawing.Point(6, 41);
            this.cbSyncOnShutdown.Name = "cbSyncOnShutdown";
            this.cbSyncOnShutdown.Size = new System.Drawing.Size(148, 17);
            this.cbSyncOnShutdown.TabIndex = 1;
            this.cbSyncOnShutdown.Text = "Synchronize on shutdown";
            this.cbSyncOnShutdown.UseVisualStyleBackColor = true;
            this.cbSyncOnShutdown.CheckedChanged += new System.EventHandler(this.cbSyncronizeOnShutdown_CheckedChanged);
            // 
            // cbAutoSync
            // 
            this.cbAutoSync.AutoSize = true;
            this.cbAutoSync.Checked = true;
            this.cbAutoSync.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoSync.Enabled = false;
            this.cbAutoSync.Location = new System.Drawing.Point(6, 19);
            this.cbAutoSync.Name = "cbAutoSync";
            this.cbAutoSync.Size = new System.Drawing.Size(184, 17);
            this.cbAutoSync.TabIndex = 0;
            this.cbAutoSync.Text = "Enable automatic synchronization";
            this.cbAutoSync.UseVisualStyleBackColor = true;
            this.cbAutoSync.CheckedChanged += new System.EventHandler(this.cbAutomaticSynchronization_CheckedChanged);
            // 
            // btSychronize
            // 
            this.btSychronize.Enabled = false;
            this.btSychronize.Location = new System.Drawing.Point(19, 103);
            this.btSychronize.Name = "btSychronize";
            this.btSychronize.Size = new System.Drawing.Size(163, 23);
            this.btSychronize.TabIndex = 5;
            this.btSychronize.Text = "Sy&nchronize All Now";
            this.btSychronize.UseVisualStyleBackColor = true;
            this.btSychronize.Click += new System.EventHandler(this.btSychronize_Click);
            // 
            // gpServer
            // 
            this.gpServer.Controls.Add(this.lbServer);
            this.gpServer.Controls.Add(this.tbServer);
            this.gpServer.Controls.Add(this.btCheckServer);
            this.gpServer.Location = new System.Drawing.Point(6, 92);
            this.gpServer.Name = "gpServer";
            this.gpServer.Size = new System.Drawing.Size(200, 74);
            this.gpServer.TabIndex = 1;
            this.gpServer.TabStop = false;
            this.gpServer.Text = "&Server parameters";
            // 
            // lbServer
            // 
            this.lbServer.AutoSize = true;
            this.lbServer.Location = new System.Drawing.Point(6, 20);
            this.lbServer.Name = "lbServer";
            this.lbServer.Size = new System.Drawing.Size(41, 13);
            this.lbServer.TabIndex = 0;
            this.lbServer.Text = "Server:";
            // 
            // tbServer
            // 
            this.tbServer.Location = new System.Drawing.Point(70, 17);
            this.tbServer.Name = "tbServer";
            this.tbServer.Size = new System.Drawing.Size(124, 20);
            this.tbServer.TabIndex = 1;
            this.tbServer.TextChanged += new System.EventHandler(this.tbServer_TextChanged);
            this.tbServer.Click += new System.EventHandler(this.tbServer_Click);
            this.tbServer.Enter += new System.EventHandler(this.tbServer_Enter);
            // 
            // btCheckServer
            // 
            this.btCheckServer.Location = new System.Drawing.Point(19, 43);
            this.btCheckServer.Name = "btCheckServer";
            this.btCheckServer.Size = new System.Drawing.Size(163, 23);
            this.btCheckServer.TabIndex = 2;
            this.btCheckServer.Text = "Check server availability";
            this.btCheckServer.UseVisualStyleBackColor = true;
            this.btCheckServer.Click += new System.EventHandler(this.btCheckServer_Click);
            // 
            // gpUser
            // 
            this.gpUser.Controls.Add(this.tbPassword);
            this.gpUser.Controls.Add(this.lbPassword);
            this.gpUser.Controls.Add(this.lbUsername);
            this.gpUser.Controls.Add(this.tbUsername);
            this.gpUser.Location = new System.Drawing.Point(6, 6);
            this.gpUser.Name = "gpUser";
            this.gpUser.Size = new System.Drawing.Size(200, 80);
            this.gpUser.TabIndex = 0;
            this.gpUser.TabStop = false;
            this.gpUser.Text = "&User credentials";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(70, 48);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(124, 20);
            this.tbPassword.TabIndex = 3;
            this.tbPassword.UseSystemPasswordChar = true;
            this.tbPassword.TextChanged += new System.EventHandler(this.tbPassword_TextChanged);
            this.tbPassword.Click += new System.EventHandler(this.tbPassword_Click);
            this.tbPassword.Enter += new System.EventHandler(this.tbPassword_Enter);
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Location = new System.Drawing.Point(6, 51);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(56, 13);
            this.lbPassword.TabIndex = 2;
            this.lbPassword.Text = "Password:";
            // 
            // lbUsername
            // 
            this.lbUsername.AutoSize = true;
            this.lbUsername.Location = new System.Drawing.Point(6, 22);
            this.lbUsername.Name = "lbUsername";
            this.lbUsername.Size = new System.Drawing.Size(58, 13);
            this.lbUsername.TabIndex = 0;
            this.lbUsername.Text = "Username:";
            // 
            // tbUsername
            // 
            this.tbUsername.Location = new System.Drawing.Point(70, 19);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(124, 20);
            this.tbUsername.TabIndex = 1;
            this.tbUsername.TextChanged += new System.EventHandler(this.tbUsername_TextChanged);
            this.tbUsername.Click += new System.EventHandler(this.tbUsername_Click);
            this.tbUsername.Enter += new System.EventHandler(this.tbUsername_Enter);
            // 
            // btDefaults
            // 
            this.btDefaults.Location = new System.Drawing.Point(9, 343);
            this.btDefaults.Name = "btDefaults";
            this.btDefaults.Size = new System.Drawing.Size(101, 23);
            this.btDefaults.TabIndex = 2;
            this.btDefaults.Text = "Set the &defaults";
            this.btDefaults.UseVisualStyleBackColor = true;
            this.btDefaults.Click += new System.EventHandler(this.btDefaults_Click);
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.Location = new System.Drawing.Point(272, 343);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 0;
            this.btOK.Text = "&OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Location = new System.Drawing.Point(353, 343);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "&Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(438, 371);
            this.Controls.Add(this.btDefaults);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.tabControl1.ResumeLayout(false);
            this.tbGeneralOptions.ResumeLayout(false);
            this.gpIcon.ResumeLayout(false);
            this.gpIcon.PerformLayout();
            this.gpWindow.ResumeLayout(false);
            this.gpWindow.PerformLayout();
            this.gpStartup.ResumeLayout(false);
            this.gpStartup.PerformLayout();
            this.tbServerOptions.ResumeLayout(false);
            this.gpMaintenance.ResumeLayout(false);
            this.gpSynchronize.ResumeLayout(false);
            this.gpSynchronize.PerformLayout();
            this.gpServer.ResumeLayout(false);
            this.gpServer.PerformLayout();
            this.gpUser.ResumeLayout(false);
            this.gpUser.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tbGeneralOptions;
        private System.Windows.Forms.TabPage tbServerOptions;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.GroupBox gpWindow;
        private System.Windows.Forms.GroupBox gpStartup;
        private System.Windows.Forms.Button btCheckServer;
        private System.Windows.Forms.Button btSychronize;
        private System.Windows.Forms.GroupBox gpServer;
        private System.Windows.Forms.GroupBox gpUser;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.Label lbUsername;
        private System.Windows.Forms.TextBox tbUsername;
        private System.Windows.Forms.GroupBox gpSynchronize;
        private System.Windows.Forms.Label lbLastSync;
        private System.Windows.Forms.Label lbLastSyncText;
        private System.Windows.Forms.CheckBox cbAskFirst;
        private System.Windows.Forms.CheckBox cbSyncOnShutdown;
        private System.Windows.Forms.CheckBox cbAutoSync;
        private System.Windows.Forms.Label lbServer;
        private System.Windows.Forms.TextBox tbServer;
        private System.Windows.Forms.GroupBox gpMaintenance;
        private System.Windows.Forms.Button btUpload;
        private System.Windows.Forms.Button btDownload;
        private System.Windows.Forms.Label lbInfoServer;
        private System.Windows.Forms.Button btLogin;
        private System.Windows.Forms.CheckBox cbUnmovableWindow;
        private System.Windows.Forms.CheckBox cbAlwaysOnTop;
        private System.Windows.Forms.CheckBox cbAutoStartWindows;
        private System.Windows.Forms.CheckBox cbAutoStartUser;
        private System.Windows.Forms.CheckBox cbClickThrough;
        private System.Windows.Forms.GroupBox gpIcon;
        private System.Windows.Forms.CheckBox cbShowInSystemTray;
        private System.Windows.Forms.CheckBox cbQuickLaunchIcon;
        private System.Windows.Forms.CheckBox cbDesktopIcon;
        private System.Windows.Forms.CheckBox cbSystemTrayOnly;
        private System.Windows.Forms.Button btDefaults;
        private System.Windows.Forms.Label lbInfoGeneral;
    }
}
