namespace VideoReview.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using CloudServer;
    using Newtonsoft.Json.Linq;
    using ObsaDex.CloudServices.Api.Apis.Upload;
    using ObsaDex.ExtensibilityFramework.Plugins.Output;
    using OutputWebUtils;
    using Xunit;

    public class VideoReviewTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public VideoReviewTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        private static ObsaDexOutput OutputModule(Host host)
        {
            var module = Assert.Single(new VideoReviewPlugin().CreateFeatureModules(host, "video-review"));
            return Assert.IsAssignableFrom<ObsaDexOutput>(module);
        }

        [Fact]
        public void PluginGivesOnePngOutputModuleAndNeedsTheSignIn()
        {
            var output = OutputModule(_fixture.SignedInHost());
            Assert.Equal(new[] { FileFormat.Png }, output.SupportedFileFormats);
            Assert.Equal(OutputThreadingMode.Asynchronous, output.ThreadingMode);

            Assert.Throws<NullReferenceException>(() => new VideoReviewPlugin().CreateFeatureModules(new Host { HasSignIn = false }, "video-review"));
        }

        [Fact]
        public async Task OutputStepUploadsThePngAndRequestsTheReview()
        {
            var host = _fixture.SignedInHost();
            var png = ServerFixture.WriteFile(1000);
            var filesBefore = _fixture.Server.FileIds;
            var requestsBefore = _fixture.Server.ReviewRequests.Count;

            var results = await OutputModule(host).OutputFilesAsync(new[] { new FileMetadata { FilePath = png } }, host, CancellationToken.None);

            Assert.Equal(OutputResult.Success, Assert.Single(results).Result);
            var stored = Assert.Single(_fixture.Server.FileIds.Except(filesBefore));
            Assert.Equal(File.ReadAllBytes(png), _fixture.Server.GetFileContent(stored));
            Assert.Equal(requestsBefore + 1, _fixture.Server.ReviewRequests.Count);
            Assert.Equal(1.0, host.Progress.Last());
        }

        [Fact]
        public async Task OutputWithoutFilesIsCancelled()
        {
            var host = _fixture.SignedInHost();
            var results = await OutputModule(host).OutputFilesAsync(new FileMetadata[0], host, CancellationToken.None);
            Assert.Equal(OutputResult.Cancel, Assert.Single(results).Result);
        }

        [Fact]
        public async Task ReviewIsCreatedFromTheShareDataAndItsAddressOpened()
        {
            var host = _fixture.SignedInHost();
            ObsaDex.CloudServices.Api.ObsaDexFile file;
            using (var uploader = new VideoReviewUploader(new CloudServicesObjectFactory(), new RequestHelper(), new FileWrapper()))
            {
                file = await uploader.UploadFileAsync(new FileMetadata { FilePath = ServerFixture.WriteFile(10) }, host.AuthInfo, ObsaDex.WPF.Server.Environment.Development, CancellationToken.None, host);
            }
            var browser = new Browser();

            new VideoReviewCreator().Create(new JObjectWrapper(), new HttpClientWrapper(), browser, "Development", host.AuthInfo.AccessToken, "{\"Title\":\"Intro\"}", file.Id);

            Assert.StartsWith(_fixture.Server.BaseUrl + "review/", browser.Launched);
            using (var http = new HttpClient())
            {
                var review = JObject.Parse(await http.GetStringAsync(browser.Launched));
                Assert.Equal("Intro", (string)review["Title"]);
                Assert.Equal(file.Id, (string)review["MediaSource"]);
            }
        }

        private sealed class Browser : IBrowserService
        {
            public string Launched { get; private set; }

            public void Launch(string uri) => Launched = uri;
        }

        [Fact]
        public async Task UploaderReportsProgressPerRangeAndDisposesItsRequestHelper()
        {
            var host = _fixture.SignedInHost();
            var path = ServerFixture.WriteFile(600 * 1024);
            var requests = new DroppingRequestHelper();
            using (var uploader = new VideoReviewUploader(new CloudServicesObjectFactory(), requests, new FileWrapper()))
            {
                var file = await uploader.UploadFileAsync(new FileMetadata { FilePath = path }, host.AuthInfo, ObsaDex.WPF.Server.Environment.Development, CancellationToken.None, host);

                Assert.Equal(File.ReadAllBytes(path), _fixture.Server.GetFileContent(file.Id));
                Assert.EndsWith("/content", file.ContentUrl);
            }
            Assert.Equal(3, host.Progress.Count);
            Assert.True(host.Progress.SequenceEqual(host.Progress.OrderBy(p => p)));
            Assert.Equal(1.0, host.Progress.Last());
            Assert.True(requests.Disposed);
        }

        [Fact]
        public async Task CancelledUploadStopsBeforeSendingBytes()
        {
            var host = _fixture.SignedInHost();
            var before = _fixture.Server.FileIds.Count;
            using (var uploader = new VideoReviewUploader(new CloudServicesObjectFactory(), new RequestHelper(), new FileWrapper()))
            {
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => uploader.UploadFileAsync(new FileMetadata { FilePath = ServerFixture.WriteFile(10) }, host.AuthInfo, ObsaDex.WPF.Server.Environment.Development, new CancellationToken(true), host));
            }
            Assert.Equal(before, _fixture.Server.FileIds.Count);
            Assert.Empty(host.Progress);
        }

        [Fact]
        public async Task MissingRangesAreSentOnceMoreAndThenReported()
        {
            var host = _fixture.SignedInHost();
            var path = ServerFixture.WriteFile(300 * 1024);
            using (var uploader = new VideoReviewUploader(new CloudServicesObjectFactory(), new DroppingRequestHelper { DropPuts = new[] { 0 } }, new FileWrapper()))
            {
                var file = await uploader.UploadFileAsync(new FileMetadata { FilePath = path }, host.AuthInfo, ObsaDex.WPF.Server.Environment.Development, CancellationToken.None, host);
                Assert.Equal(File.ReadAllBytes(path), _fixture.Server.GetFileContent(file.Id));
            }
            using (var uploader = new VideoReviewUploader(new CloudServicesObjectFactory(), new DroppingRequestHelper { DropPuts = new[] { 0, 2 } }, new FileWrapper()))
            {
                var missing = await Assert.ThrowsAsync<MissingChunksException>(() => uploader.UploadFileAsync(new FileMetadata { FilePath = path }, host.AuthInfo, ObsaDex.WPF.Server.Environment.Development, CancellationToken.None, host));
                Assert.Equal(0, Assert.Single(missing.MissingChunks).Offset);
            }
        }

        [Fact]
        public async Task FailedRequestIsSentAgain()
        {
            var port = Host.FreePort();
            using (var requests = new RequestHelper())
            using (var lateServer = new LoopbackCloudServer(port))
            {
                var request = requests.SendGetRequestAsync($"http://127.0.0.1:{port}/api/v1/instanceinformation");
                await Task.Delay(300);
                lateServer.Start();

                Assert.Contains("InstanceDescription", await request);
            }
        }
    }
}
