using System;
using System.Windows.Forms;
using System.Threading;

namespace ClockMark
{
    static class Program
    {
        /// <summary>
        /// Held in a static field so the mutex stays referenced while the app runs and is not
        /// collected, which would let a second copy start.
        /// </summary>
        private static System.Threading.Mutex mutOtherInstance;

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            // Under Mono, a service call made on a thread with the Windows Forms synchronization
            // context can wait for that same blocked thread and time out.
            WindowsFormsSynchronizationContext.AutoInstall = false;

            //Creates the application mutex.
            mutOtherInstance = new System.Threading.Mutex(true, "ClockMarkApp");

            //If no other instance is running.
            if (mutOtherInstance.WaitOne(0, false))
            {
                //Starts the application.
                Application.Run(new frmClockMark());
            }
            else
            {
                Application.Exit();
            }            
        }
    }
}
