/*
 * Records the physical addresses of up to two network adapters in static fields, and offers a
 * reachability test that opens a TCP connection. FindNetworkInterfaces must run before MAC1 and
 * MAC2 are read. Until then, both return the twelve-zero placeholder, and a later call only fills
 * slots still holding it.
 */
namespace Dratavex.Utils
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Windows.Forms;

    public class NetworkInterfaces
    {
        /// <summary>
        /// The twelve-zero string marks an empty slot, and the scan fills a slot only while it
        /// holds this value.
        /// </summary>
        private static string mac1 = "000000000000";
        private static string mac2 = "000000000000";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FindNetworkInterfaces()
        {
            IPGlobalProperties computerProperties = IPGlobalProperties.GetIPGlobalProperties();

            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            if (nics == null || nics.Length < 1)
            {
                MessageBox.Show("No network interfaces found.", "Problem", MessageBoxButtons.OK);
                return;
            }

            for (int i = 0; i < nics.Length; i++)
            {
                NetworkInterface adapter = nics[i];
                PhysicalAddress address = adapter.GetPhysicalAddress();
                byte[] bytes = address.GetAddressBytes();
                // Adapters whose address has no bytes are skipped. The first adapter with bytes
                // fills mac1, the next fills mac2, and any further adapters are ignored.
                if (bytes.Length > 0)
                {
                    if (mac1 == "000000000000")
                    {
                        mac1 = address.ToString();
                        continue;
                    }
                    if (mac2 == "000000000000")
                    {
                        mac2 = address.ToString();
                        continue;
                    }

                }

            }
        }

        public static string MAC1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mac1; }

        }

        public static string MAC2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mac2; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckInternetConnectionExists()
        {
            try
            {
                // Success means a TCP connection to port 80 on a fixed host was accepted. Any
                // failure, including name resolution, is reported as false rather than thrown.
                TcpClient client = new TcpClient("www.google.com", 80);
                client.Close();
                return true;
            }
            catch (Exception) { return false; }

        }


    }
}
