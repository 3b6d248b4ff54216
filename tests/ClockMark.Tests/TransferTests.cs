/*
 * Presses the clock's server tab buttons and checks that uploading, downloading and synchronizing
 * move a logged-in user's settings and alarms between the local folder and the server. Before each
 * test, the constructor registers the user through the service client, logs in on the server tab
 * and saves one local alarm named Local. Each test checks the tab's status message and reads the
 * server's copies back through the same client.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ClockMark.Tests
{
    /// <summary>
    /// Upload, Download and Synchronize of a logged-in user's settings and alarms.
    /// </summary>
    public class TransferTests : ClientTest
    {
        /// <summary>
        /// Each test instance has its own client, and Dispose closes it before the base cleanup.
        /// </summary>
        private readonly ClockMarkServiceClient client = Client();
        private string[] alice;

        public TransferTests()
        {
            // The same four-element array identifies the user in every later client call.
            alice = new[] { "alice", Clock.HashPassword("alice", "secret1", 1), "host", "127.0.0.1" };
            client.CreateNewUser(alice);
            OnServerTab("alice", "secret1", "localhost", "btLogin");
            Clock.ClockMarkAlarms.AddAlarm(new Alarm { Name = "Local" });
            Clock.ClockMarkAlarms.SaveAlarms();
        }

        public override void Dispose()
        {
            client.Close();
            base.Dispose();
        }

        private string LocalAlarmsFile
        {
            get { return Path.Combine(Folder, "aliceAlarms.xml"); }
        }

        /// <summary>
        /// Builds alarms XML under a separate id, so the clock's own alarm list is not used. The
        /// returned string is what the tests put on the server.
        /// </summary>
        private static string AlarmsNamed(string name)
        {
            Alarms other = new Alarms(new[] { "other" + name });
            other.AddAlarm(new Alarm { Name = name });
            other.SaveAlarms();
            return other.ToString();
        }

        [Fact]
        public void UploadStoresTheUsersSettingsAndAlarms()
        {
            Clock.ClockMarkSettings.AlwaysOnTop = false;

            Find<Button>("btUpload").PerformClick();

            Assert.Equal("Info: User files have been sent to server localhost.", ServerInfo);
            Assert.Contains("<AlwaysOnTop>False</AlwaysOnTop>", client.GetXmlFile(alice, "Settings.xml"));
            Assert.Contains("<Name>Local</Name>", client.GetXmlFile(alice, "Alarms.xml"));
        }

        [Fact]
        public void DownloadAppliesTheServersSettingsAndAlarms()
        {
            // Only AlwaysOnTop differs from the local settings, so the assertion below shows that
            // the server copy was applied.
            client.PutXmlFile(alice, "Settings.xml", Clock.ClockMarkSettings.ToString().Replace("<AlwaysOnTop>True</AlwaysOnTop>", "<AlwaysOnTop>False</AlwaysOnTop>"));
            client.PutXmlFile(alice, "Alarms.xml", AlarmsNamed("Remote"));

            Find<Button>("btDownload").PerformClick();

            Assert.Equal("Info: User files have been downloaded from server localhost.", ServerInfo);
            Assert.False(Clock.ClockMarkSettings.AlwaysOnTop);
            Assert.True(new Alarms(Clock.UUID).IsAlarm("Remote"));
            // Local is gone, so download replaces the local alarms rather than merging with them.
            Assert.False(new Alarms(Clock.UUID).IsAlarm("Local"));
        }

        [Fact]
        public void SynchronizeTakesTheNewerSideOfEachFile()
        {
            Find<Button>("btSychronize").PerformClick();
            // Before any upload, the sync gets no usable time stamps from the server and stops
            // with this error.
            Assert.Equal("Error: Server localhost did not return proper time stamps.", ServerInfo);

            // The server's files are written after the last sync, and the local alarms after that
            // only read.
            Find<Button>("btUpload").PerformClick();
            client.PutXmlFile(alice, "Settings.xml", Clock.ClockMarkSettings.ToString().Replace("<AlwaysOnTop>True</AlwaysOnTop>", "<AlwaysOnTop>False</AlwaysOnTop>"));
            client.PutXmlFile(alice, "Alarms.xml", AlarmsNamed("Remote"));
            // Moving the write time back and the access time forward makes the local alarms older
            // than the server copy, even though they were just read.
            File.SetLastWriteTime(LocalAlarmsFile, DateTime.Now.AddHours(-1));
            File.SetLastAccessTime(LocalAlarmsFile, DateTime.Now.AddHours(1));

            Find<Button>("btSychronize").PerformClick();

            Assert.Equal("Info: User files have been synchronized with the server localhost.", ServerInfo);
            Assert.True(new Alarms(Clock.UUID).IsAlarm("Remote"));
            Assert.False(Clock.ClockMarkSettings.AlwaysOnTop);
            // A successful sync records LastSync within the last minute and shows it on the label.
            Assert.Equal(Clock.ClockMarkSettings.LastSync.ToString(), Find<Label>("lbLastSync").Text);
            Assert.True(DateTime.Now - Clock.ClockMarkSettings.LastSync < TimeSpan.FromMinutes(1));

            // Now the local side is the newer one.
            Clock.ClockMarkSettings.AlwaysOnTop = true;
            File.WriteAllText(LocalAlarmsFile, AlarmsNamed("Newer"));
            File.SetLastWriteTime(Path.Combine(Folder, "alice_Alarms.xml"), DateTime.Now.AddHours(-1));

            Find<Button>("btSychronize").PerformClick();

            // Both newer local values must now have been sent to the server.
            Assert.Contains("<Name>Newer</Name>", client.GetXmlFile(alice, "Alarms.xml"));
            Assert.Contains("<AlwaysOnTop>True</AlwaysOnTop>", client.GetXmlFile(alice, "Settings.xml"));
        }
    }
}
