/*
 * Checks that a freshly started service answers the client's up check with true.
 */
using Xunit;

namespace ClockMark.Tests
{
    public class HostTests : HostTest
    {
        [Fact]
        public void StartedServiceAnswersThatItIsUp()
        {
            ClockMarkServiceClient client = Client();

            Assert.True(client.IsServiceUp());
            client.Close();
        }
    }
}
