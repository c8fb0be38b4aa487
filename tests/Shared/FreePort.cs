namespace TestShared
{
    using System.Net;
    using System.Net.Sockets;

    internal static class FreePort
    {
        /// <summary>
        /// A loopback port that was free a moment ago.
        /// </summary>
        public static int Find()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
