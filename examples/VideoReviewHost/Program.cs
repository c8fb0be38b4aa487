// Does the editor's part for the video review plug-in, and no more: a sign-in with tokens and the
// token server's address, the server environment, the plug-in and its output module, then the
// prepare step (a WPF dialog) and the output step on the PNG named on the command line.
// VideoReviewHost <token-server-url> <refresh-token> <png>
namespace VideoReviewHost
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using ObsaDex.CloudServices.Api.OAuth;
    using ObsaDex.ExtensibilityFramework;
    using ObsaDex.ExtensibilityFramework.Plugins;
    using ObsaDex.ExtensibilityFramework.Plugins.Output;
    using VideoReview;

    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: VideoReviewHost <token-server-url> <refresh-token> <png>");
                return 2;
            }
            try
            {
                return RunWithWpf(args);
            }
            catch (Exception exception) when (exception is FileNotFoundException || exception is TypeLoadException)
            {
                Console.Error.WriteLine("The prepare step needs WPF, which this runtime lacks: " + exception.Message);
                return 1;
            }
        }

        /// <summary>
        /// The plug-in's prepare step runs its dialog on the application's dispatcher, as in the
        /// editor.
        /// </summary>
        private static int RunWithWpf(string[] args)
        {
            var app = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            var exitCode = 1;
            app.Startup += async (sender, e) =>
            {
                try
                {
                    exitCode = await RunHostAsync(args[0], args[1], Path.GetFullPath(args[2]));
                }
                catch (Exception exception)
                {
                    Console.Error.WriteLine(exception);
                }
                app.Shutdown();
            };
            app.Run();
            return exitCode;
        }

        private static async Task<int> RunHostAsync(string tokenServer, string refreshToken, string png)
        {
            var host = new Host { Environment = "Development" };
            using (var http = new HttpClient())
            {
                // The sign-in's token pair, refreshed once so that it holds a current access token.
                var config = new AccessTokenRequestConfig("editor", "editor-secret", tokenServer);
                var token = await new ExistingTokenPairAccessTokenProvider(config, http, new ObsaDexAccessToken { RefreshToken = refreshToken }).GetAccessTokenAsync();
                host.AuthInfo = new OAuthAuthenticationInfo { AccessToken = token.AccessToken, RefreshToken = token.RefreshToken, ClientID = config.ClientId, ClientSecret = config.ClientSecret, StsUrl = tokenServer };
            }

            var plugin = new VideoReviewPlugin();
            var output = plugin.CreateFeatureModules(host, "video-review").OfType<ObsaDexOutput>().Single();
            Console.WriteLine($"{plugin.Name}: output module for {string.Join(", ", output.SupportedFileFormats)}");

            if (!await output.PrepareAsync(Path.GetFileName(png)))
            {
                Console.WriteLine("prepare: cancelled");
                return 0;
            }
            var results = await output.OutputFilesAsync(new[] { new FileMetadata { FilePath = png } }, host, CancellationToken.None);
            Console.WriteLine("output: " + string.Join(", ", results.Select(r => r.Result)));
            return 0;
        }

        private sealed class Host : IAppContextProvider, ISignInContext<OAuthAuthenticationInfo>, IPluginContext, IOutputListener
        {
            public OAuthAuthenticationInfo AuthInfo { get; set; }

            public string Environment { get; set; }

            public T GetContext<T>() where T : class => this as T;

            public OAuthAuthenticationInfo GetAuthenticationInfo() => AuthInfo;

            public string GetServerEnvironment() => Environment;

            public void ReportProgress(double progress) => Console.WriteLine($"upload {progress:P0}");
        }
    }
}
