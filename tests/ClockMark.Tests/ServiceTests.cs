/*
 * Covers every service operation through the client proxy against a host running in the test's own
 * folder: creating, checking, logging in and deleting users, storing and reading per-user files
 * with their time stamps and backups, reloading the users file after a restart, and refusing wrong
 * logins, malformed documents, paths out of the folder and identities without four entries. One
 * proxy per test is closed before the host stops.
 */
using System;
using System.IO;
using Xunit;

namespace ClockMark.Tests
{
    /// <summary>
    /// Every operation of the service, through the client proxy against the host's service.
    /// </summary>
    public class ServiceTests : HostTest
    {
        /// <summary>
        /// The identity in the order the client sends it: username, password hash, host name and
        /// IP.
        /// </summary>
        private readonly string[] alice = { "alice", "hash1", "host", "127.0.0.1" };
        /// <summary>
        /// The same user with another hash, for the cases that must be refused.
        /// </summary>
        private readonly string[] aliceWrongHash = { "alice", "hash2", "host", "127.0.0.1" };
        private readonly ClockMarkServiceClient client = Client();

        public override void Dispose()
        {
            // Closed before base.Dispose stops the host.
            client.Close();
            base.Dispose();
        }

        [Fact]
        public void CreatedUserIsStoredAndLogsInWithItsHashOnly()
        {
            Assert.False(client.IsExistingUser(alice));
            Assert.True(client.CreateNewUser(alice));

            // The users file never holds the hash as it was sent, yet the login below still
            // matches it.
            Assert.DoesNotContain("hash1", File.ReadAllText(Path.Combine(Folder, "ClockMarkUsers.xml")));
            // A second create with a name already stored is refused.
            Assert.False(client.CreateNewUser(alice));
            Assert.True(client.IsExistingUser(alice));
            Assert.True(client.IsUserLoginValid(alice));
            Assert.False(client.IsUserLoginValid(aliceWrongHash));
            // An unknown user fails to log in even with a hash another user has.
            Assert.False(client.IsUserLoginValid(new[] { "bob", "hash1", "host", "127.0.0.1" }));
        }

        [Fact]
        public void DeletedUserStaysDeletedAndNeedsTheRightHash()
        {
            client.CreateNewUser(alice);

            // Deletion needs the matching hash; a wrong one leaves the user in place.
            Assert.False(client.DeleteExistingUser(aliceWrongHash));
            Assert.True(client.IsExistingUser(alice));
            Assert.True(client.DeleteExistingUser(alice));

            // A restarted host builds its service from the users file again.
            ClockMarkHost.ClockMarkServiceHost.StopService();
            ClockMarkHost.ClockMarkServiceHost.StartService();
            // The new proxy talks to a service rebuilt from disk, so this shows the deletion was
            // written to the users file.
            ClockMarkServiceClient next = Client();
            Assert.False(next.IsExistingUser(alice));
            Assert.False(next.IsUserLoginValid(alice));
            next.Close();
        }

        [Fact]
        public void StoredFileComesBackWithItsTimeAndKeepsABackup()
        {
            client.CreateNewUser(alice);

            Assert.True(client.PutXmlFile(alice, "Alarms.xml", "<Alarms><Alarm>one</Alarm></Alarms>"));
            // The second put replaces the first, whose text is kept in a backup file.
            Assert.True(client.PutXmlFile(alice, "Alarms.xml", "<Alarms><Alarm>two</Alarm></Alarms>"));

            Assert.Equal("<Alarms><Alarm>two</Alarm></Alarms>", client.GetXmlFile(alice, "Alarms.xml"));
            // A read moves the access time, not the stamp.
            File.SetLastAccessTime(Path.Combine(Folder, "alice_Alarms.xml"), DateTime.Now.AddHours(1));
            // The stored file is named from the username, an underscore and the file name; its
            // stamp matches the file's last write time, which the moved access time leaves alone.
            Assert.Equal(File.GetLastWriteTime(Path.Combine(Folder, "alice_Alarms.xml")), client.GetXmlFileTimeStamp(alice, "Alarms.xml"));
            // The backup's name carries an extra part between the file name and .xml, matched here
            // by the wildcard.
            Assert.Contains("<Alarm>one</Alarm>", File.ReadAllText(Directory.GetFiles(Folder, "alice_Alarms.*.xml")[0]));
            // A file never stored reads as null and its stamp as DateTime.MinValue.
            Assert.Null(client.GetXmlFile(alice, "Settings.xml"));
            Assert.Equal(DateTime.MinValue, client.GetXmlFileTimeStamp(alice, "Settings.xml"));
        }

        [Fact]
        public void UsersFileKeepsEveryUserAcrossARestartAndAnUnreadableOneIsNotOverwritten()
        {
            string usersFile = Path.Combine(Folder, "ClockMarkUsers.xml");
            // Names the users file must still hold across a restart: one starting with a digit,
            // which cannot be an XML element name, and one equal to the root element's name.
            string[] digitFirst = { "1bob", "hash3", "host", "127.0.0.1" };
            string[] root = { "Users", "hash4", "host", "127.0.0.1" };
            client.CreateNewUser(alice);
            client.CreateNewUser(digitFirst);
            client.CreateNewUser(root);
            // A file written before passwords were hashed still logs its users in.
            File.WriteAllText(usersFile, File.ReadAllText(usersFile).Replace("<Users>", "<Users><carol Password=\"hash5\" />"));

            ClockMarkHost.ClockMarkServiceHost.StopService();
            ClockMarkHost.ClockMarkServiceHost.StartService();
            ClockMarkServiceClient next = Client();
            Assert.True(next.IsUserLoginValid(alice));
            Assert.True(next.IsUserLoginValid(digitFirst));
            Assert.True(next.IsUserLoginValid(root));
            // The hand-written entry, with the hash as a plain attribute, still logs in after the
            // restart.
            Assert.True(next.IsUserLoginValid(new[] { "carol", "hash5", "host", "127.0.0.1" }));
            next.Close();

            // Malformed because an element name starts with a digit; after the restart even
            // creating a new user is refused, and the file stays exactly as written.
            string unreadable = "<Users><alice Password=\"hash1\" /><1bob Password=\"hash3\" /></Users>";
            File.WriteAllText(usersFile, unreadable);
            ClockMarkHost.ClockMarkServiceHost.StopService();
            ClockMarkHost.ClockMarkServiceHost.StartService();
            next = Client();
            Assert.False(next.CreateNewUser(new[] { "dave", "hash6", "host", "127.0.0.1" }));
            Assert.Equal(unreadable, File.ReadAllText(usersFile));
            next.Close();
        }

        [Fact]
        public void FilesRefuseAWrongLoginAMalformedDocumentAndAPathOutOfTheFolder()
        {
            client.CreateNewUser(alice);
            client.PutXmlFile(alice, "Alarms.xml", "<Alarms/>");

            // A wrong hash is refused by put, get and the time stamp alike.
            Assert.False(client.PutXmlFile(aliceWrongHash, "Alarms.xml", "<Alarms/>"));
            Assert.Null(client.GetXmlFile(aliceWrongHash, "Alarms.xml"));
            Assert.Equal(DateTime.MinValue, client.GetXmlFileTimeStamp(aliceWrongHash, "Alarms.xml"));

            // Unclosed XML is refused and the earlier file stays; read back, "<Alarms/>" comes out
            // re-serialized as "<Alarms />".
            Assert.False(client.PutXmlFile(alice, "Alarms.xml", "<Alarms>"));
            Assert.Equal("<Alarms />", client.GetXmlFile(alice, "Alarms.xml"));

            // File names with a subfolder or a parent step are refused, for writing and for
            // reading.
            Assert.False(client.PutXmlFile(alice, "sub/Alarms.xml", "<Alarms/>"));
            Assert.False(client.PutXmlFile(alice, "../Alarms.xml", "<Alarms/>"));
            Assert.Null(client.GetXmlFile(alice, "../Alarms.xml"));
        }

        [Fact]
        public void EveryOperationRefusesAUuidWithoutFourEntries()
        {
            client.CreateNewUser(alice);
            // Three entries instead of the four the service expects.
            string[] shortUuid = { "alice", "hash1", "host" };

            // Each operation returns its failure value: false, null or DateTime.MinValue.
            Assert.False(client.CreateNewUser(new[] { "bob", "hash1", "host" }));
            Assert.False(client.IsExistingUser(shortUuid));
            Assert.False(client.IsUserLoginValid(shortUuid));
            Assert.False(client.DeleteExistingUser(shortUuid));
            Assert.False(client.PutXmlFile(shortUuid, "Alarms.xml", "<Alarms/>"));
            Assert.Null(client.GetXmlFile(shortUuid, "Alarms.xml"));
            Assert.Equal(DateTime.MinValue, client.GetXmlFileTimeStamp(shortUuid, "Alarms.xml"));
        }
    }
}
