namespace VideoReview.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net.Http;
    using System.Threading.Tasks;
    using CloudServer;
    using ObsaDex.ExtensibilityFramework;
    using ObsaDex.ExtensibilityFramework.Plugins;
    using ObsaDex.ExtensibilityFramework.Plugins.Output;
    using OutputWebUtils;
    using TestShared;

    /// <summary>
    /// What the host hands a plug-in: the sign-in, the plug-in context and a progress listener.
    /// </summary>
    internal sealed class Host : IAppContextProvider, ISignInContext<OAuthAuthenticationInfo>, IPluginContext, IOutputListener
    {
        public OAuthAuthenticationInfo AuthInfo { get; set; }

        public List<double> Progress { get; } = new List<double>();

        public T GetContext<T>() where T : class
        {
            return this as T;
        }

        public OAuthAuthenticationInfo GetAuthenticationInfo() => AuthInfo;

        public string GetServerEnvironment() => "Development";

        public void ReportProgress(double progress) => Progress.Add(progress);
    }

    /// <summary>
    /// Stands in for the browser dialog: ShowDialog lets the "page" answer through the scripting
    /// object, as window.external would.
    /// </summary>
    internal sealed class Displayer : IWebBrowserDialogDisplayer
    {
        private VideoReviewObjectForScripting _page;

        public List<string> Events { get; } = new List<string>();

        public Action<VideoReviewObjectForScripting> Page { get; set; } = page => { };

        public void Init(IVideoReviewWebListener webListener) => _page = new VideoReviewObjectForScripting(webListener);
        public void LoadUrl(string url) => Events.Add("load " + url);
        public void CloseDialog() => Events.Add("close");

        public void ShowDialog()
        {
            Events.Add("show");
            Page(_page);
        }
    }

    /// <summary>
    /// The loopback server, with the settings pointing the plug-in's storage and review addresses
    /// at it, and a signed-in user; the files written for a test are deleted with it.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        private readonly List<string> _written = new List<string>();

        public ServerFixture()
        {
            Server = new LoopbackCloudServer(FreePort.Find());
            Server.Start();
            Environment.SetEnvironmentVariable("VIDEOREVIEW_STORAGE_URL", Server.BaseUrl);
            Environment.SetEnvironmentVariable("VIDEOREVIEW_REVIEW_URL", Server.BaseUrl);
        }

        internal LoopbackCloudServer Server { get; }

        internal Host SignedInHost()
        {
            var pair = Server.SignIn("reviewer");
            return new Host
            {
                AuthInfo = new OAuthAuthenticationInfo { AccessToken = pair.AccessToken, RefreshToken = pair.RefreshToken, ClientID = "editor", ClientSecret = "secret", StsUrl = Server.BaseUrl }
            };
        }

        internal string WriteFile(int size)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            _written.Add(path);
            var bytes = new byte[size];
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        public void Dispose()
        {
            Server.Dispose();
            _written.ForEach(File.Delete);
        }
    }

    /// <summary>
    /// Drops the PUTs it is told to, as a connection that failed past all retries would.
    /// </summary>
    internal sealed class DroppingRequestHelper : IRequestHelper
    {
        private readonly RequestHelper _inner = new RequestHelper();

        private int _puts;

        /// <summary>
        /// The numbers (from 0) of the PUTs to drop.
        /// </summary>
        public int[] DropPuts { get; set; } = new int[0];

        public bool Disposed { get; private set; }

        public HttpClient GetHttpClient() => _inner.GetHttpClient();
        public void AuthenticateRequests(string accessToken) => _inner.AuthenticateRequests(accessToken);
        public void ClearAuthentication() => _inner.ClearAuthentication();
        public Task<string> SendPostRequestAsync(string endpoint, HttpContent content) => _inner.SendPostRequestAsync(endpoint, content);
        public Task<HttpResponseMessage> SendGetRequestResponseMessageAsync(string endpoint) => _inner.SendGetRequestResponseMessageAsync(endpoint);
        public Task<string> SendGetRequestAsync(string endpoint) => _inner.SendGetRequestAsync(endpoint);
        public Task SendDeleteRequestAsync(string endpoint) => _inner.SendDeleteRequestAsync(endpoint);
        public Task<Stream> DownloadFileAsync(string endpoint, long from, long to) => _inner.DownloadFileAsync(endpoint, from, to);

        public Task<string> SendPutRequestAsync(string endpoint, byte[] bytes, long from, long to, long total)
        {
            return Array.IndexOf(DropPuts, _puts++) >= 0 ? Task.FromResult(string.Empty) : _inner.SendPutRequestAsync(endpoint, bytes, from, to, total);
        }

        public void Dispose()
        {
            Disposed = true;
            _inner.Dispose();
        }
    }
}
