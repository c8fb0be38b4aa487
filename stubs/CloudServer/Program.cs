// Stand-in for the cloud servers (presentation, file metadata, storage, token and video review):
// starts LoopbackCloudServer on 127.0.0.1 at the port given as the first argument and signs one
// user in, with the refresh token given as the second argument or a new one.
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
                Console.Error.WriteLine("usage: CloudServer <port> [refresh-token]");
                return 2;
            }

            using (var server = new LoopbackCloudServer(port))
            {
                server.Start();
                // One signed-in user, whose refresh token callers start from.
                var tokens = server.SignIn("user-1", args.Length > 1 ? args[1] : null);
                Console.WriteLine("Cloud server stand-in listening on " + server.BaseUrl + " (Ctrl+C stops it)");
                Console.WriteLine("Signed in user-1; refresh token: " + tokens.RefreshToken);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
