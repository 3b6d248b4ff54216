/*
 * Drives the Server tab of the Options dialog against the running service: logging in as a stored
 * user, a wrong password, the server check with the service up and then stopped, the field checks
 * in their order, and a password typed before a valid username. Each result is read from the tab's
 * info label and from the clock's login state.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ClockMark.Tests
{
    public class LoginTests : ClientTest
    {
        /// <summary>
        /// Creates the user through the service directly, storing the clock's own hash of one
        /// round, so a login from the dialog can match it.
        /// </summary>
        private void CreateAlice()
        {
            ClockMarkServiceClient client = Client();
            client.CreateNewUser(new[] { "alice", Clock.HashPassword("alice", "secret1", 1), "host", "127.0.0.1" });
            client.Close();
        }

        [Fact]
        public void StoredUserLogsInAndGetsAnEmptyAlarmList()
        {
            CreateAlice();
            // The username is corrected after the password was typed.
            Find<TextBox>("tbUsername").Text = "alic";
            Find<TextBox>("tbPassword").Text = "secret1";

            OnServerTab("alice", "secret1", "localhost", "btLogin");

            Assert.Equal("Info: Connection established.", ServerInfo);
            Assert.True(Clock.IsUserLoggedIn);
            Assert.True(Find<Button>("btUpload").Enabled);
            // After login the user's alarm file exists in the working folder and the alarm list
            // takes a new alarm.
            Assert.True(File.Exists(Path.Combine(Folder, "aliceAlarms.xml")));
            Assert.True(Clock.ClockMarkAlarms.AddAlarm(new Alarm()));

            // The next dialog reads the login state.
            Options.Dispose();
            // A fresh dialog from GetChild shows the login kept on the clock rather than
            // connecting again.
            Options = frmOptions.GetChild(Clock);
            Assert.Equal("Info: Logged in.", ServerInfo);
            Assert.True(Find<Button>("btSychronize").Enabled);
        }

        [Fact]
        public void WrongPasswordIsToldAndLogsOut()
        {
            CreateAlice();
            // Set by hand so the test can see a failed login clear it.
            Clock.IsUserLoggedIn = true;

            OnServerTab("alice", "secret2", "localhost", "btLogin");

            Assert.Contains("user \"alice\" password is not correct.", ServerInfo);
            Assert.EndsWith("Error: Connection could not be established!", ServerInfo);
            Assert.False(Clock.IsUserLoggedIn);
            Assert.False(Find<Button>("btUpload").Enabled);
        }

        [Fact]
        public void CheckServerTellsWhetherTheServiceIsUp()
        {
            OnServerTab("alice", "secret1", "localhost", "btCheckServer");
            Assert.Equal("Info: Server localhost is up and service is ready.", ServerInfo);

            // With the service stopped, the same button reports an error instead of the up
            // message.
            ClockMarkHost.ClockMarkServiceHost.StopService();
            Find<Button>("btCheckServer").PerformClick();
            Assert.StartsWith("Error: ", ServerInfo);
            Assert.DoesNotContain("is up", ServerInfo);
        }

        /// <summary>
        /// Each row breaks one field and expects that field's message: a space in the username or
        /// password, the box's placeholder text, or a comma in the server all count as empty.
        /// </summary>
        [Theory]
        [InlineData("a b", "secret1", "localhost", "Error: Username must not be empty")]
        [InlineData("Enter username", "secret1", "localhost", "Error: Username must not be empty")]
        [InlineData("alice", "secret 1", "localhost", "Error: Password must not be empty")]
        [InlineData("alice", "secret1", "Enter server", "Error: Server must not be empty")]
        [InlineData("alice", "secret1", "local,host", "Error: Server must not be empty")]
        public void LoginChecksEachFieldInTurn(string username, string password, string server, string message)
        {
            OnServerTab(username, password, server, "btLogin");

            Assert.StartsWith(message, ServerInfo);
            Assert.False(Clock.IsUserLoggedIn);
        }

        [Fact]
        public void PasswordBeforeAValidUsernameIsRefused()
        {
            // "a.b" is not taken as a username, so the password typed afterwards is refused and
            // its box goes back to the placeholder.
            OnServerTab("a.b", "secret1", "localhost", "btCheckServer");
            Find<TextBox>("tbPassword").Text = "secret1";

            Assert.Equal("Error: First enter the username!", ServerInfo);
            Assert.Equal("Enter password", Find<TextBox>("tbPassword").Text);
        }
    }
}
