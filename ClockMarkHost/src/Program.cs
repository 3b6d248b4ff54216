using System;

//
// The following namespaces are needed for WCF stuff.
//
using System.ServiceModel;
using ClockMarkServer;

namespace ClockMarkHost
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            ClockMarkServiceHost.StartService();

            // Keep the console alive for a while, so the service can do its work.
            Console.WriteLine("The ClockMark service has started.");
            // Blocks until any key is pressed; the service keeps listening on its own threads
            // meanwhile, so returning early would stop it.
            Console.ReadKey();

            ClockMarkServiceHost.StopService();
        }
    }

    internal class ClockMarkServiceHost
    {
        /// <summary>
        /// Set only by StartService and read by StopService, so start must precede stop.
        /// </summary>
        internal static ServiceHost svcHostClockMark = null;

        internal static void StartService()
        {
            // Create the Url for the ClockMark service and initialize it.
            //
            Uri baseAddressClockMark = new Uri(
                "http://localhost:5555/ClockMarkService" );
            Console.WriteLine( "The ClockMark service Uri is [" +
                baseAddressClockMark.ToString() + "]." );

            // Create a ServiceHost for the ClockMarkService type, and provide the
            // base address.
            // Make sure that the "type" is the same one as in the ClockMarkServer project and file!!!
            svcHostClockMark = new ServiceHost(typeof(ClockMarkServiceType), baseAddressClockMark);

            // Open the ServiceHostBase to create listeners and start listening for messages.
            svcHostClockMark.Open();
        }

        internal static void StopService()
        {
            // Close is only skipped when already closed; a host left Faulted by a failed Open
            // would throw here, and StopService assumes StartService ran, since a null host field
            // throws.
            if (svcHostClockMark.State != CommunicationState.Closed)
                svcHostClockMark.Close();
        }
    }
}
