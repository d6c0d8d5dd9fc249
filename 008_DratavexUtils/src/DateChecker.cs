/*
 * Gets the current date and time by asking a fixed list of hosts over TCP, in order, and parsing
 * the first reply that succeeds. If every host fails, it falls back to the local clock. The static
 * constructor sets up the host list and port before GetCurrentTime first reads them, and no other
 * state is kept between calls.
 */
using System;
using System.Net.Sockets;
using System.IO;

using System.Runtime.CompilerServices;

namespace Dratavex.Utils
{
    public static class DateChecker
    {
        private static string[] internetTimeServerHostNames_;
        private static Int32 internetTimeServerPortNumber_;

        static DateChecker(){

            internetTimeServerPortNumber_ = 13;

            internetTimeServerHostNames_ = new string[]{"nist1-ny.ustiming.org",
                                                        "nist1.aol-va.symmetricom.com",
                                                        "nist1.columbiacountyga.gov",
                                                        "nist1-chi.ustiming.org",
                                                        "nist.netservicesgroup.com" };
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime GetCurrentTime()
        {
            String serverName;
            foreach (String s in internetTimeServerHostNames_)
            {
                // Any exception sends the loop on to the next host. This covers a failed
                // connection, a reply too short for Substring, a non-numeric field and an
                // impossible date.
                try
                {
                    serverName = s;                    
                    using (TcpClient client = new TcpClient(serverName, internetTimeServerPortNumber_))
                    using (StreamReader reader = new StreamReader(client.GetStream()))
                    {
                        // Reads the whole reply until the server closes the connection. The fields
                        // below are then taken from fixed character offsets, each two digits long.
                        String timeString = reader.ReadToEnd();
                        String year = timeString.Substring(7, 2);

                        String month = timeString.Substring(10, 2);
                        String day = timeString.Substring(13, 2);
                        String hour = timeString.Substring(16, 2);
                        String minute = timeString.Substring(19, 2);
                        String second = timeString.Substring(22, 2);

                        // The two-digit year field is counted from 2000.
                        return new DateTime(2000 + Int32.Parse(year), Int32.Parse(month), Int32.Parse(day), Int32.Parse(hour), Int32.Parse(minute), Int32.Parse(second));
                    }
                }
                catch (Exception)
                {
                    // Move to the next server name.
                }
            }
            // Nothing more we can do.
            // Return the system timestamp.
            return DateTime.Now;
        }
    }
}
