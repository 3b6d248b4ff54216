namespace ClockMark
{
    partial class frmClockMark
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.lbTime = new System.Windows.Forms.Label();
            this.cmsClockMark = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.niClockMark = new System.Windows.Forms.NotifyIcon(this.components);
            this.tmClock = new System.Windows.Forms.Timer(this.components);
            this.cmsClockMark.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTime
            // 
            this.lbTime.ContextMenuStrip = this.cmsClockMark;
            this.lbTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
            this.lbTime.Location = new System.Drawing.Point(0, 0);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(180, 44);
            this.lbTime.TabIndex = 0;
            this.lbTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbTime_MouseDown);
            this.lbTime.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbTime_MouseMove);
            // 
            // cmsClockMark
            // 
            this.cmsClockMark.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOptions,
            this.miExit});
            this.cmsClockMark.Name = "cmsClockMark";
            this.cmsClockMark.Size = new System.Drawing.Size(126, 48);
            // 
            // miOptions
            // 
            this.miOptions.Name = "miOptions";
            this.miOptions.Size = new System.Drawing.Size(125, 22);
            this.miOptions.Text = "Options...";
            this.miOptions.Click += new System.EventHandler(this.miOptions_Click);
            // 
            // miExit
            // 
            this.miExit.Name = "miExit";
            this.miExit.Size = new System.Drawing.Size(125, 22);
            this.miExit.Text = "Exit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // niClockMark
            // 
            this.niClockMark.ContextMenuStrip = this.cmsClockMark;
            this.niClockMark.Text = "ClockMark";
            // 
            // tmClock
            // 
            this.tmClock.Enabled = true;
            this.tmClock.Interval = 1000;
            this.tmClock.Tick += new System.EventHandler(this.tmClock_Tick);
            // 
            // frmClockMark
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(180, 44);
            this.ContextMenuStrip = this.cmsClockMark;
            this.Controls.Add(this.lbTime);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmClockMark";
            this.Text = "ClockMark";
            this.cmsClockMark.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbTime;
        private System.Windows.Forms.ContextMenuStrip cmsClockMark;
        private System.Windows.Forms.ToolStripMenuItem miOptions;
        private System.Windows.Forms.ToolStripMenuItem miExit;
        private System.Windows.Forms.NotifyIcon niClockMark;
        private System.Windows.Forms.Timer tmClock;
    }
}
