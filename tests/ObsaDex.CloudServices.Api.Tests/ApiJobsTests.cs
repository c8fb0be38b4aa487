/*
 * Runs the cloud services API clients end to end against the loopback server that ServerFixture
 * starts once for the class. The tests cover user provisioning, groups, folders, media records,
 * chunked uploads with file metadata, and a raw RestSharp call. Each test makes a fresh signed-in
 * user, so tests share the server and its seed group but not their users. Every API object comes
 * from the fixture's factory or HttpClient, with that user's token provider.
 */
namespace ObsaDex.CloudServices.Api.Tests
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using global::RestSharp;
    using ObsaDex.CloudServices.Api.Apis.Errors;
    using ObsaDex.CloudServices.Api.Apis.Exceptions;
    using ObsaDex.CloudServices.Api.Apis.Presentation;
    using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
    using ObsaDex.CloudServices.Api.Apis.Upload;
    using ObsaDex.CloudServices.Api.Clients.Upload;
    using ObsaDex.CloudServices.Api.OAuth;
    using ObsaDex.CloudServices.Api.RestSharp;
    using Xunit;

    public class ApiJobsTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public ApiJobsTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Provisions the new user both by id and by e-mail. The second call must return the same
        /// id, which shows that both calls reach one account. The display name Ann is what the
        /// profile test expects later.
        /// </summary>
        private async Task<(IOauth2AccessTokenProvider Provider, string UserId, string Email)> ProvisionedUserAsync()
        {
            var provider = _fixture.NewUser();
            // The user id is read from the access token, and this first request of the seeded pair
            // is where it gets refreshed.
            var userId = (await provider.GetAccessTokenAsync()).ObsadexId;
            var email = userId + "@example.com";
            var users = _fixture.Factory.CreateUserApi(provider);
            Assert.True(await users.EnsureUserIsProvisionedByObsaDexIdAsync(userId));
            Assert.Equal(userId, (await users.EnsureUserIsProvisionedAsync(email, "Ann")).ObsaDexId);
            return (provider, userId, email);
        }

        [Fact]
        public async Task InstanceInformationIsReadAnonymously()
        {
            // No token provider is passed, so this call needs no signed-in user.
            var info = await _fixture.Factory.CreateInstanceInformationApi().GetInstanceInformationAsync();
            Assert.False(string.IsNullOrEmpty(info.InstanceDescription));
        }

        [Fact]
        public async Task EnsuredUserHasAProfile()
        {
            var user = await ProvisionedUserAsync();
            var profile = await _fixture.Factory.CreateUserApi(user.Provider).GetProfileAsync();
            Assert.Equal(user.UserId, profile.ObsaDexId);
            Assert.Equal(user.Email, profile.EmailAddress);
            Assert.Equal("Ann", profile.DisplayName);
        }

        [Fact]
        public async Task GroupsListMembersAndAddedVideos()
        {
            var user = await ProvisionedUserAsync();
            var groups = _fixture.Factory.CreateGroupApi(user.Provider);
            // Adding the same e-mail to the seed group a second time must fail with
            // UserAlreadyInGroupException.
            await groups.AddMemberToGroupAsync(user.Email, "owner", LoopbackCloudServerGroup);
            await Assert.ThrowsAsync<UserAlreadyInGroupException>(() => groups.AddMemberToGroupAsync(user.Email, "owner", LoopbackCloudServerGroup));

            var media = await _fixture.Factory.CreateMediaApi(user.Provider).CreateAsync(new CreateMediaRequest { Title = "clip" });
            await groups.AddMediaToGroupAsync(media.Hash, LoopbackCloudServerGroup);

            // The new user belongs only to the seed group, so exactly one group comes back, and it
            // must hold the media just added.
            var mine = await _fixture.Factory.CreateUserApi(user.Provider).GetGroupsAsync(new GetUserGroupsRequest());
            var team = Assert.Single(mine);
            Assert.Contains(media.Hash, team.Videos);
            var member = (await groups.GetGroupMembersAsync(team.Id)).Single(m => m.ObsaDexId == user.UserId);
            Assert.Equal("owner", member.Role);
        }

        /// <summary>
        /// Taken from the loopback server's constant, so it names the group that the server seeds.
        /// </summary>
        private const string LoopbackCloudServerGroup = CloudServer.LoopbackCloudServer.SeedGroupId;

        [Fact]
        public async Task CreatedFolderReadsBackUnderTheRoot()
        {
            var user = await ProvisionedUserAsync();
            var folders = _fixture.Factory.CreateFolderApi(user.Provider);
            var root = await folders.GetRootFolderAsync(user.UserId);
            // The folder is created under the root's hash. Reading the root again shows it as the
            // only subfolder, with a count of one.
            var created = await folders.CreateFolderAsync(user.UserId, "Clips", root.Hash);

            Assert.Equal(root.Hash, created.ParentFolder.Hash);
            var again = await folders.GetRootFolderAsync(user.UserId);
            Assert.Equal("Clips", Assert.Single(again.SubFolders).Name);
            Assert.Equal(1, again.SubFolderCount);
        }

        [Fact]
        public async Task MediaRecordIsCreatedCompletedAndDeleted()
        {
            var user = await ProvisionedUserAsync();
            var mediaApi = _fixture.Factory.CreateMediaApi(user.Provider);
            var created = await mediaApi.CreateAsync(new CreateMediaRequest { Title = "clip", Privacy = MediaPrivacy.Public });
            Assert.Equal(MediaPrivacy.Public, created.Privacy);

            // Completing links the record to a storage file id, which reads back as StorageFileId.
            await mediaApi.CompleteAsync(created.Hash, new CompleteMediaRequest { MediaFileId = "file-1" });
            var read = await mediaApi.GetAsync(created.Hash);
            Assert.Equal("clip", read.Title);
            Assert.Equal("file-1", read.StorageFileId);

            // After deletion a read fails with MediaNotFoundException, while a second delete
            // completes without throwing.
            await mediaApi.DeleteAsync(created.Hash);
            await Assert.ThrowsAsync<MediaNotFoundException>(() => mediaApi.GetAsync(created.Hash));
            await mediaApi.DeleteAsync(created.Hash);
        }

        [Fact]
        public async Task UploadedFileHasMetadataThatCanBeSet()
        {
            var user = await ProvisionedUserAsync();
            // Uploads go through StorageClient directly, using the fixture's HttpClient and server
            // address, with the multiplexing hint set to a group named g.
            var storage = new StorageClient(_fixture.HttpClient, user.Provider, _fixture.Server.BaseUrl) { MultiplexingHint = new ClientGroupMultiplexingHint("g") };
            var upload = await storage.CreateUploadAsync(new NewUploadDetails("a.png"));
            var token = (await user.Provider.GetAccessTokenAsync()).AccessToken;
            // Sends bytes 0 to 1 of a four-byte file and leaves bytes 2 to 3 unsent.
            await PutAsync(upload.FileUri, token, new byte[] { 1, 2 }, 0, 1, 4);

            // Completing now fails and reports one missing chunk at offset 2. After the second
            // PUT, completion succeeds and the server holds 1, 2, 3, 4.
            var missing = await Assert.ThrowsAsync<MissingChunksException>(() => storage.CompleteUploadAsync(upload.FileId));
            Assert.Equal(2, Assert.Single(missing.MissingChunks).Offset);
            await PutAsync(upload.FileUri, token, new byte[] { 3, 4 }, 2, 3, 4);
            Assert.True((await storage.CompleteUploadAsync(upload.FileId)).IsReady);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, _fixture.Server.GetFileContent(upload.FileId));

            var metadataApi = _fixture.MetadataApi(user.Provider);
            await metadataApi.SetAsync(upload.FileId, new MetadataEntry { Name = "title", Value = "A" });
            var metadata = await metadataApi.GetAsync(upload.FileId);
            Assert.True(metadata.IsReady);
            Assert.Equal("A", metadata.Metadata.Single(m => m.Name == "title").Value);
            // A batch read that includes an unknown id returns only the known file instead of
            // failing.
            var batch = await metadataApi.GetAsync(new[] { upload.FileId, "unknown" });
            Assert.Equal(upload.FileId, Assert.Single(batch).Id);

            var xmp = await storage.CreateUploadAsync(new NewUploadDetails("a.xmp"));
            // An XMP packet whose dc:title is B and whose xmp:CreatorTool attribute is Editor.
            // Updating from it must replace the title A set above and add a CreatorTool entry.
            var xmpBytes = System.Text.Encoding.UTF8.GetBytes("<x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">"
                + "<rdf:Description rdf:about=\"\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\" xmp:CreatorTool=\"Editor\">"
                + "<dc:title><rdf:Alt><rdf:li xml:lang=\"x-default\">B</rdf:li></rdf:Alt></dc:title></rdf:Description></rdf:RDF></x:xmpmeta>");
            // One PUT covers the whole packet: the inclusive range runs from 0 to length minus 1,
            // out of length.
            await PutAsync(xmp.FileUri, token, xmpBytes, 0, xmpBytes.Length - 1, xmpBytes.Length);
            await storage.CompleteUploadAsync(xmp.FileId);
            // An unknown XMP file id fails with IdNotFoundException, and the real update follows.
            await Assert.ThrowsAsync<IdNotFoundException>(() => metadataApi.UpdateFromXmpAsync(upload.FileId, "unknown"));
            await metadataApi.UpdateFromXmpAsync(upload.FileId, xmp.FileId);
            var fromXmp = (await metadataApi.GetAsync(upload.FileId)).Metadata;
            Assert.Equal("B", fromXmp.Single(m => m.Name == "title").Value);
            Assert.Equal("Editor", fromXmp.Single(m => m.Name == "CreatorTool").Value);
        }

        /// <summary>
        /// Writes one chunk by a raw HTTP PUT to the upload URI. Content-Range carries the
        /// inclusive byte span and the total size, so from 0 to 1 of 4 means two bytes. The bearer
        /// token authorises the request, and a non-success status throws at the chunk that was
        /// refused.
        /// </summary>
        private async Task PutAsync(string uri, string token, byte[] bytes, long from, long to, long total)
        {
            var request = new HttpRequestMessage(HttpMethod.Put, uri) { Content = new ByteArrayContent(bytes) };
            request.Content.Headers.ContentRange = new ContentRangeHeaderValue(from, to, total);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            (await _fixture.HttpClient.SendAsync(request)).EnsureSuccessStatusCode();
        }

        [Fact]
        public async Task RestClientSendsTheBearerToken()
        {
            var user = await ProvisionedUserAsync();
            var client = RestClientFactory.Create(_fixture.Server.BaseUrl);
            // The provider's token authenticates the request. An OK status, and the user's own id
            // in the deserialised profile, show that the server accepted it.
            var response = await client.AuthenticateAndExecuteTaskAsync<PresentProfile>(new RestRequest("api/v1/user/profile"), user.Provider);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal(user.UserId, response.Data.ObsaDexId);
        }
    }
}
