/*
 * Base for tests that need the running service. Each test gets its own temporary working
 * directory, where the service keeps its files, and starts the service there; disposal stops it,
 * returns to the previous directory and deletes the folder.
 */
using System;
using System.IO;
using ClockMarkHost;

namespace ClockMark.Tests
{
    /// <summary>
    /// Starts the service as the host does, in a working directory of the test's own, and stops
    /// it afterwards.
    /// </summary>
    public abstract class HostTest : IDisposable
    {
        /// <summary>
        /// Every proxy made by Client connects to this address.
        /// </summary>
        protected const string Address = "http://localhost:5555/ClockMarkService/";
        protected readonly string Folder;
        private readonly string previousFolder;

        protected HostTest()
        {
            previousFolder = Directory.GetCurrentDirectory();
            Folder = Path.Combine(Path.GetTempPath(), "ClockMark.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Directory.SetCurrentDirectory(Folder);
            // Started after the directory change, so the service's files land in Folder.
            ClockMarkServiceHost.StartService();
        }

        protected static ClockMarkServiceClient Client()
        {
            return new ClockMarkServiceClient("WSHttpBinding_IClockMarkService", Address);
        }

        public virtual void Dispose()
        {
            ClockMarkServiceHost.StopService();
            Directory.SetCurrentDirectory(previousFolder);
            Directory.Delete(Folder, true);
        }
    }
}
