/*
 * Tests the video review output path against a local cloud server held by ServerFixture, which all
 * tests in the class share. OutputModule gets the plugin's module, and UploadAsync drives the
 * uploader directly. Other tests call the creator with a fake browser. Checks read the server's
 * stored files and reviews, and the progress the host recorded. Because other tests may already
 * have stored files on the shared server, the tests compare file ids taken before and after.
 */
namespace VideoReview.Tests
{
    using System;
    using System.ComponentModel;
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
    using TestShared;
    using Xunit;

    /// <summary>
    /// Puts the class in a named xUnit collection, so it does not run in parallel with other
    /// classes of the same collection.
    /// </summary>
    [Collection("VIDEOREVIEW_REVIEW_URL")]
    public class VideoReviewTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public VideoReviewTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// A null requests argument gets a fresh RequestHelper. The using block disposes the
        /// uploader once the upload ends, which the progress test expects to dispose the helper
        /// passed in.
        /// </summary>
        private static async Task<ObsaDex.CloudServices.Api.ObsaDexFile> UploadAsync(Host host, string path, IRequestHelper requests = null, CancellationToken token = default)
        {
            using (var uploader = new VideoReviewUploader(new CloudServicesObjectFactory(), requests ?? new RequestHelper(), new FileWrapper()))
            {
                return await uploader.UploadFileAsync(new FileMetadata { FilePath = path }, host.AuthInfo, ObsaDex.WPF.Server.Environment.Development, token, host);
            }
        }

        private static ObsaDexOutput OutputModule(Host host)
        {
            // Fails unless the plugin creates exactly one module and that module is an
            // ObsaDexOutput.
            var module = Assert.Single(new VideoReviewPlugin().CreateFeatureModules(host, "video-review"));
            return Assert.IsAssignableFrom<ObsaDexOutput>(module);
        }

        [Fact]
        public async Task OutputStepUploadsThePngAndCreatesTheReviewFromTheShareData()
        {
            var host = _fixture.SignedInHost();
            var png = _fixture.WriteFile(1000);
            // The new stored file is found later by set difference against this snapshot.
            var filesBefore = _fixture.Server.FileIds;
            var output = (VideoReviewOutput)OutputModule(host);
            Assert.Equal(new[] { FileFormat.Png, FileFormat.Mp4 }, output.SupportedFileFormats);
            // The displayer's page reports share data as JSON, and the review's title must come
            // from it; Prepared must hold before the output step.
            var preparer = new VideoReviewPreparer(new Displayer { Page = page => page.VideoReviewShared("{\"Title\":\"Intro\"}") }, host, host);
            preparer.Prepare();
            Assert.True(output.Prepared(preparer));

            try
            {
                var results = await output.OutputFilesAsync(new[] { new FileMetadata { FilePath = png } }, host, CancellationToken.None);
                Assert.Equal(OutputResult.Success, Assert.Single(results).Result);
            }
            catch (Win32Exception)
            {
                // Mono cannot open the review's address here (Process.Start); the server tells what was sent.
            }

            var stored = Assert.Single(_fixture.Server.FileIds.Except(filesBefore));
            Assert.Equal(File.ReadAllBytes(png), _fixture.Server.GetFileContent(stored));
            var review = Assert.Single(_fixture.Server.Reviews.Where(r => (string)r["MediaSource"] == stored));
            Assert.Equal("Intro", (string)review["Title"]);
            // The last reported progress must be 1.0, the end of the range.
            Assert.Equal(1.0, host.Progress.Last());
        }

        [Fact]
        public async Task OutputWithoutFilesIsCancelled()
        {
            var host = _fixture.SignedInHost();
            // An empty file list still yields exactly one result, marked Cancel.
            var results = await OutputModule(host).OutputFilesAsync(new FileMetadata[0], host, CancellationToken.None);
            Assert.Equal(OutputResult.Cancel, Assert.Single(results).Result);
        }

        [Fact]
        public async Task ReviewIsCreatedFromTheShareDataAndItsAddressOpened()
        {
            var host = _fixture.SignedInHost();
            var file = await UploadAsync(host, _fixture.WriteFile(10));
            var browser = new Browser();

            new VideoReviewCreator().Create(new JObjectWrapper(), new HttpClientWrapper(), browser, "Development", host.AuthInfo.AccessToken, "{\"Title\":\"Intro\"}", file.Id);

            // The launched address must point at the review on the fixture's server, and fetching
            // it returns the review itself.
            Assert.StartsWith(_fixture.Server.BaseUrl + "review/", browser.Launched);
            using (var http = new HttpClient())
            {
                var review = JObject.Parse(await http.GetStringAsync(browser.Launched));
                Assert.Equal("Intro", (string)review["Title"]);
                Assert.Equal(file.Id, (string)review["MediaSource"]);
            }
        }

        /// <summary>
        /// Records the address instead of opening it.
        /// </summary>
        private sealed class Browser : IBrowserService
        {
            public string Launched { get; private set; }

            public void Launch(string uri) => Launched = uri;
        }

        [Fact]
        public async Task UploaderReportsProgressPerRangeAndDisposesItsRequestHelper()
        {
            var host = _fixture.SignedInHost();
            // For a 600 KiB file the test expects exactly three progress reports, in rising order
            // and ending at 1.0.
            var path = _fixture.WriteFile(600 * 1024);
            var requests = new DroppingRequestHelper();
            var file = await UploadAsync(host, path, requests);

            Assert.Equal(File.ReadAllBytes(path), _fixture.Server.GetFileContent(file.Id));
            Assert.EndsWith("/content", file.ContentUrl);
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
            // The token is already cancelled, so no file may be added and no progress reported.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => UploadAsync(host, _fixture.WriteFile(10), token: new CancellationToken(true)));
            Assert.Equal(before, _fixture.Server.FileIds.Count);
            Assert.Empty(host.Progress);
        }

        [Fact]
        public async Task MissingRangesAreSentOnceMoreAndThenReported()
        {
            var host = _fixture.SignedInHost();
            var path = _fixture.WriteFile(300 * 1024);
            // With one request dropped, the upload still completes with the full content.
            var file = await UploadAsync(host, path, new DroppingRequestHelper { DropPuts = new[] { 0 } });
            Assert.Equal(File.ReadAllBytes(path), _fixture.Server.GetFileContent(file.Id));
            // Dropping requests 0 and 2 leaves the range at offset 0 missing, and the uploader
            // reports it as the single missing chunk.
            var missing = await Assert.ThrowsAsync<MissingChunksException>(() => UploadAsync(host, path, new DroppingRequestHelper { DropPuts = new[] { 0, 2 } }));
            Assert.Equal(0, Assert.Single(missing.MissingChunks).Offset);
        }

        [Fact]
        public async Task FailedRequestIsSentAgain()
        {
            var port = FreePort.Find();
            using (var requests = new RequestHelper())
            using (var lateServer = new LoopbackCloudServer(port))
            {
                // The request goes out before the server on this free port starts listening, so it
                // only succeeds if RequestHelper sends it again after the 300 ms delay.
                var request = requests.SendGetRequestAsync($"http://127.0.0.1:{port}/api/v1/instanceinformation");
                await Task.Delay(300);
                lateServer.Start();

                Assert.Contains("InstanceDescription", await request);
            }
        }
    }
}
