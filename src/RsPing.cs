/*
 * Ping and world number for the toolbar. While the ping or the world is to be shown, a timer looks
 * every Constants.pingInterval for an open connection to the game's port, pings the server at its
 * other end and takes the world number from the server's host name (world<N>.<domain>). -1 stands for
 * not known.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;

namespace Velrorel.Alt1
{
    public class RsPing
    {
        const int gamePort = 43594;
        static Timer timer = null;
        static long ping = -1;
        static int world = -1;

        public RsPing()
        {
            FixTimers();
        }

        public long GetPing()
        {
            FixTimers();
            return ping;
        }

        public int GetWorld()
        {
            FixTimers();
            return world;
        }

        /// <summary>Runs the timer only while the ping or the world is shown.</summary>
        public static void FixTimers()
        {
            bool on = Config.current.showPing || Config.current.showWorld;
            if (on && timer == null) timer = new Timer(Measure, null, 0, Constants.pingInterval);
            if (!on && timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }

        static void Measure(object state)
        {
            try
            {
                var conn = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections()
                    .FirstOrDefault(c => c.State == TcpState.Established && c.RemoteEndPoint.Port == gamePort);
                if (conn == null)
                {
                    ping = -1;
                    world = -1;
                    return;
                }
                var reply = new Ping().Send(conn.RemoteEndPoint.Address, 1000);
                ping = reply.Status == IPStatus.Success ? reply.RoundtripTime : -1;
                var m = Regex.Match(Dns.GetHostEntry(conn.RemoteEndPoint.Address).HostName, @"^world(\d+)\.");
                world = m.Success ? int.Parse(m.Groups[1].Value) : -1;
            }
            catch (Exception e)
            {
                Output.Log("ping failed: " + e.Message);
            }
        }
    }
}
