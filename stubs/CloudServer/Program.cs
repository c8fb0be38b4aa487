// Stand-in for the cloud servers (presentation, file metadata, storage, token and video review):
// starts LoopbackCloudServer on 127.0.0.1 at the port given as the first argument.
namespace CloudServer
{
    using System;
    using System.Threading;

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: CloudServer <port>");
                return 2;
            }

            using (var server = new LoopbackCloudServer(port))
            {
                server.Start();
                Console.WriteLine("Cloud server stand-in listening on " + server.BaseUrl + " (Ctrl+C stops it)");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
