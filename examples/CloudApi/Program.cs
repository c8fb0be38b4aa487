// Runs each job of ObsaDex.CloudServices.Api once against the cloud servers at the address given
// (e.g. the loopback stand-in in stubs/CloudServer), starting from a signed-in user's refresh
// token: CloudApi <server-url> <refresh-token>
namespace CloudApi
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using global::RestSharp;
    using ObsaDex.CloudServices.Api;
    using ObsaDex.CloudServices.Api.Apis.Presentation;
    using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
    using ObsaDex.CloudServices.Api.Apis.Upload;
    using ObsaDex.CloudServices.Api.Clients.Upload;
    using ObsaDex.CloudServices.Api.OAuth;
    using ObsaDex.CloudServices.Api.RestSharp;

    public static class Program
    {
        /// <summary>
        /// Returns 2 when an argument is missing and 0 once every job has run; an exception from
        /// any job is rethrown by GetResult and ends the program instead of giving an exit code.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: CloudApi <server-url> <refresh-token>");
                return 2;
            }
            // Trimming and then appending makes the base end in exactly one slash, so 'host/' and
            // 'host//' both become 'host/', and relative paths such as the profile request resolve
            // beneath it.
            RunAsync(args[0].TrimEnd('/') + "/", args[1]).GetAwaiter().GetResult();
            return 0;
        }

        private static async Task RunAsync(string server, string refreshToken)
        {
            // This one client is shared by the token provider, the API factory, storage, the
            // metadata API and the hand-built upload PUT, and it is disposed after the last job.
            using (var http = new HttpClient())
            {
                // The token server is the same address here; the given refresh token is
                // exchanged on first use, since the pair's expiry is not known.
                var tokens = new ExistingTokenPairAccessTokenProvider(
                    new AccessTokenRequestConfig("example-client", "example-secret", server), http,
                    new ObsaDexAccessToken { RefreshToken = refreshToken });
                var factory = new PresentApiFactory(new ApiConfig { BaseUrl = server }, http);

                var info = await factory.CreateInstanceInformationApi().GetInstanceInformationAsync();
                Console.WriteLine("instance: " + info.InstanceDescription);

                // The signed-in user's id comes from the token and keys the user and folder calls
                // and the email built below.
                var me = (await tokens.GetAccessTokenAsync()).ObsadexId;
                var users = factory.CreateUserApi(tokens);
                await users.EnsureUserIsProvisionedByObsaDexIdAsync(me);
                // The email is built from that id, so each run provisions the same address for the
                // same user.
                await users.EnsureUserIsProvisionedAsync(me + "@example.com", "Example User");
                var profile = await users.GetProfileAsync();
                Console.WriteLine($"user: {profile.ObsaDexId} {profile.EmailAddress} {profile.DisplayName}");

                var folders = factory.CreateFolderApi(tokens);
                var root = await folders.GetRootFolderAsync(me);
                // Each run makes another folder with this name; nothing here removes it.
                var folder = await folders.CreateFolderAsync(me, "Example folder", root.Hash);
                Console.WriteLine($"root folder {root.Hash}, new folder {folder.Hash} '{folder.Name}'");

                var mediaApi = factory.CreateMediaApi(tokens);
                var media = await mediaApi.CreateAsync(new CreateMediaRequest { Title = "Example video", ParentFolderHash = folder.Hash });
                // The file id given on completion is a fixed string, not the id of a file uploaded
                // below.
                await mediaApi.CompleteAsync(media.Hash, new CompleteMediaRequest { MediaFileId = "example-file" });
                Console.WriteLine($"media {media.Hash}: '{(await mediaApi.GetAsync(media.Hash)).Title}'");

                var groups = factory.CreateGroupApi(tokens);
                // FirstOrDefault gives null when the user belongs to no group, which leads to the
                // join below.
                var groupId = (await users.GetGroupsAsync(new GetUserGroupsRequest())).Select(g => g.Id).FirstOrDefault();
                if (groupId == null)
                {
                    // The stand-in starts with one group, "team", that users join by email.
                    groupId = "team";
                    await groups.AddMemberToGroupAsync(profile.EmailAddress, "owner", groupId);
                }
                await groups.AddMediaToGroupAsync(media.Hash, groupId);
                var members = await groups.GetGroupMembersAsync(groupId);
                // Groups are fetched again after the media was added, so Videos includes it; First
                // throws if the group is missing from the user's list.
                Console.WriteLine($"group {groupId}: {members.Count} member(s), videos: {string.Join(", ", (await users.GetGroupsAsync(new GetUserGroupsRequest())).First(g => g.Id == groupId).Videos)}");

                // Deleting comes last among the media jobs, after the title was read back and the
                // media was shared to the group.
                await mediaApi.DeleteAsync(media.Hash);
                Console.WriteLine("media deleted");

                // File metadata needs a stored file: upload a few bytes in one range first.
                var storage = new StorageClient(http, tokens, server) { MultiplexingHint = new ClientGroupMultiplexingHint("example") };
                // Creates an upload, sends the whole text in one PUT covering every byte,
                // completes the upload and returns its file id; 'example' is 7 UTF-8 bytes, so the
                // range is bytes 0-6 of 7.
                async Task<string> UploadAsync(string fileName, string text)
                {
                    var upload = await storage.CreateUploadAsync(new NewUploadDetails(fileName));
                    var bytes = System.Text.Encoding.UTF8.GetBytes(text);
                    var put = new HttpRequestMessage(HttpMethod.Put, upload.FileUri) { Content = new ByteArrayContent(bytes) };
                    put.Content.Headers.ContentRange = new ContentRangeHeaderValue(0, bytes.Length - 1, bytes.Length);
                    // The PUT is built by hand, so the bearer token is added here.
                    put.Headers.Authorization = new AuthenticationHeaderValue("Bearer", (await tokens.GetAccessTokenAsync()).AccessToken);
                    (await http.SendAsync(put)).EnsureSuccessStatusCode();
                    // A failed PUT throws in EnsureSuccessStatusCode above, so the upload is never
                    // completed.
                    await storage.CompleteUploadAsync(upload.FileId);
                    return upload.FileId;
                }
                var fileId = await UploadAsync("example.txt", "example");

                var metadataApi = new FileMetadataApi(tokens, new Uri(server), http);
                await metadataApi.SetAsync(fileId, new MetadataEntry { Name = "title", Value = "Example" });
                var metadata = await metadataApi.GetAsync(fileId);
                Console.WriteLine($"file {metadata.Id}: ready={metadata.IsReady}, " + string.Join(", ", metadata.Metadata.Select(m => m.Name + "=" + m.Value)));

                // The file's metadata can also be taken from an XMP file stored beside it.
                var xmpId = await UploadAsync("example.xmp", "<x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">"
                    + "<rdf:Description rdf:about=\"\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\" xmp:CreatorTool=\"Example\">"
                    + "<dc:title><rdf:Alt><rdf:li xml:lang=\"x-default\">Example from XMP</rdf:li></rdf:Alt></dc:title></rdf:Description></rdf:RDF></x:xmpmeta>");
                // The XMP file's id is passed as the source, and the metadata is then read again
                // to show the result.
                await metadataApi.UpdateFromXmpAsync(fileId, xmpId);
                metadata = await metadataApi.GetAsync(fileId);
                Console.WriteLine($"file {metadata.Id} from XMP {xmpId}: " + string.Join(", ", metadata.Metadata.Select(m => m.Name + "=" + m.Value)));

                var rest = RestClientFactory.Create(server);
                // The same provider authenticates the RestSharp request; the status and body are
                // printed with no check for success.
                var response = await rest.AuthenticateAndExecuteTaskAsync(new RestRequest("api/v1/user/profile"), tokens);
                Console.WriteLine($"RestSharp profile request: {(int)response.StatusCode} {response.Content}");
            }
        }
    }
}
