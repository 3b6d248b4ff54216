/*
 * Tests that the shared default settings round-trip through their XML string and that a failed
 * read changes none of them. Each test resets the instance first, because it is shared between
 * tests.
 */
using System;
using Xunit;

namespace ClockMark.Tests
{
    public class SettingsTests
    {
        private readonly Properties.Settings settings = Properties.Settings.Default;

        [Fact]
        public void FromStringGivesBackEveryValueOfToString()
        {
            settings.Reset();
            settings.Username = "alice";
            settings.AlwaysOnTop = false;
            settings.AskFirst = true;
            settings.LastSync = new DateTime(2026, 1, 2, 3, 4, 5);
            string xml = settings.ToString();
            settings.Reset();

            Assert.True(settings.FromString(xml));

            Assert.Equal("alice", settings.Username);
            Assert.False(settings.AlwaysOnTop);
            Assert.True(settings.AskFirst);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), settings.LastSync);
            // Serializing again must give the identical string, so no value is lost or reformatted
            // in the round trip.
            Assert.Equal(xml, settings.ToString());
        }

        [Fact]
        public void FromStringChangesNothingOnMalformedXmlOrAWrongValue()
        {
            settings.Reset();

            // One string lacks its closing tag, and the other has a bool value that cannot be
            // parsed.
            Assert.False(settings.FromString("<Settings><Username>alice</Username>"));
            Assert.False(settings.FromString("<Settings><Username>alice</Username><AlwaysOnTop>maybe</AlwaysOnTop></Settings>"));

            // The defaults set by Reset survive both failed reads.
            Assert.Equal("Enter username", settings.Username);
            Assert.True(settings.AlwaysOnTop);
        }
    }
}
