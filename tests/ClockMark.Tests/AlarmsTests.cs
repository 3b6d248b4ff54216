/*
 * Exercises the per-user alarm list against real files. Each test runs with a fresh temporary
 * folder as the current directory, so the user's alarm file is created and read there and removed
 * afterwards. The tests cover the file made for a new user, unique names and deletion, a save and
 * reload of every alarm field, replacing the file from XML text, an unreadable file kept
 * untouched, and a user name that would put the file outside the folder.
 */
using System;
using System.IO;
using Xunit;

namespace ClockMark.Tests
{
    public class AlarmsTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps runs from sharing or reusing a folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ClockMark.Tests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body changes directory, so this still
        /// holds the folder to return to in Dispose.
        /// </summary>
        private readonly string previousFolder = Directory.GetCurrentDirectory();
        /// <summary>
        /// Only the first entry is set; the file name is built from it, so this identity gives
        /// bobAlarms.xml as the assertions check.
        /// </summary>
        private readonly string[] bob = { "bob", null, null, null };

        public AlarmsTests()
        {
            Directory.CreateDirectory(folder);
            // The alarm file lands in the current directory, as the assertions on folder show,
            // which is why each test moves into its own.
            Directory.SetCurrentDirectory(folder);
        }

        public void Dispose()
        {
            // Going back first means the folder is no longer the current directory when it is
            // deleted.
            Directory.SetCurrentDirectory(previousFolder);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void NewUsersListTakesUniqueNamesAndDeletes()
        {
            Alarms alarms = new Alarms(bob);

            Assert.Empty(alarms.AlAlarms);
            Assert.True(File.Exists(Path.Combine(folder, "bobAlarms.xml")));
            Assert.True(alarms.AddAlarm(new Alarm { Name = "Wake" }));
            // A second alarm with a name already in the list is refused; IsAlarm below shows names
            // compare case-sensitively.
            Assert.False(alarms.AddAlarm(new Alarm { Name = "Wake" }));
            Assert.True(alarms.IsAlarm("Wake"));
            Assert.False(alarms.IsAlarm("wake"));
            Assert.True(alarms.DeleteAlarm("Wake"));
            // Deleting a name that is no longer there returns false rather than throwing.
            Assert.False(alarms.DeleteAlarm("Wake"));
            Assert.False(alarms.IsAlarm("Wake"));
        }

        [Fact]
        public void SavedAlarmsLoadBackEveryField()
        {
            DateTime time = new DateTime(2026, 3, 4, 5, 6, 7);
            Alarms alarms = new Alarms(bob);
            alarms.AddAlarm(new Alarm("Wake", "Get up", Occurence.Weekly, time, time.Date, 30,
                new ushort[] { 0, 1, 0, 1, 0, 1, 1 }, true, "bell.wav", true, "run.sh", true));
            Assert.True(alarms.SaveAlarms());

            // A second instance for the same user loads the saved file, so every field checked
            // below comes from disk, not from the first list.
            Alarm loaded = (Alarm)new Alarms(bob).AlAlarms[0];

            Assert.Equal("Wake", loaded.Name);
            Assert.Equal("Get up", loaded.Description);
            Assert.Equal(Occurence.Weekly, loaded.Occurence);
            Assert.Equal(time, loaded.OccurenceTime);
            Assert.Equal(time.Date, loaded.OccurenceDate);
            Assert.Equal(30, loaded.OccurenceMinutes);
            // The seven day flags come back as the same array, order included.
            Assert.Equal(new ushort[] { 0, 1, 0, 1, 0, 1, 1 }, loaded.OccurenceDays);
            Assert.True(loaded.PlaySound);
            Assert.Equal("bell.wav", loaded.PlaySoundFile);
            Assert.True(loaded.ExecuteApplication);
            Assert.Equal("run.sh", loaded.ExecuteApplicationFile);
            Assert.True(loaded.ShutdownPC);
        }

        [Fact]
        public void FromStringReplacesTheFileAndRefusesMalformedXml()
        {
            Alarms alarms = new Alarms(bob);
            alarms.AddAlarm(new Alarm { Name = "Wake" });
            alarms.SaveAlarms();
            string saved = alarms.ToString();
            Assert.Contains("<Name>Wake</Name>", saved);

            // Unclosed XML is refused, and the text ToString gives stays as it was.
            Assert.False(alarms.FromString("<Alarms><Alarm>"));
            Assert.Equal(saved, alarms.ToString());

            // An empty root is accepted; a fresh instance then loads no alarms, which shows the
            // file itself was replaced.
            Assert.True(alarms.FromString("<Alarms />"));
            Assert.Equal("<Alarms />", alarms.ToString());
            Assert.Empty(new Alarms(bob).AlAlarms);
        }

        [Fact]
        public void UnreadableFileIsKeptAndGetsNoList()
        {
            Alarms alarms = new Alarms(bob);
            alarms.AddAlarm(new Alarm { Name = "Wake" });
            alarms.AddAlarm(new Alarm { Name = "Sleep" });
            alarms.SaveAlarms();
            string file = Path.Combine(folder, "bobAlarms.xml");
            // Removing the Name element from one alarm makes the file unreadable: the load leaves
            // AlAlarms null and the file unchanged, character for character.
            string unreadable = File.ReadAllText(file).Replace("<Name>Sleep</Name>", "");
            File.WriteAllText(file, unreadable);

            Assert.Null(new Alarms(bob).AlAlarms);
            Assert.Equal(unreadable, File.ReadAllText(file));
        }

        [Fact]
        public void UserNameLeavingTheFolderGetsNoList()
        {
            // A name with a parent-directory step gets no list; adding and saving then return
            // false, and no file appears one folder up.
            Alarms alarms = new Alarms(new[] { "../bob", null, null, null });

            Assert.Null(alarms.AlAlarms);
            Assert.False(alarms.AddAlarm(new Alarm()));
            Assert.False(alarms.SaveAlarms());
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(folder), "bobAlarms.xml")));
        }
    }
}
