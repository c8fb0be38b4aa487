// Stand-in for the cloud servers behind 004 and 005: one HttpListener on 127.0.0.1 that answers
// the presentation API (api/v1, api/v3/media), the file metadata API (api/v5), the storage upload
// (api/v1/uploads, api/v1/files), the token endpoint (oauth2/token, a plain stand-in of the sign-in service) and
// the video review API (api/v1/<name>/reviews). It keeps everything in memory.
namespace CloudServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public partial class LoopbackCloudServer : IDisposable
    {
        /// <summary>
        /// The one group the server starts with; users join it through the add-member call.
        /// </summary>
        public const string SeedGroupId = "team";

        private const int TokenLifetimeSeconds = 3600;

        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();
        private readonly List<(string Method, Regex Path, Func<Call, Reply> Handler)> _routes = new List<(string, Regex, Func<Call, Reply>)>();

        private readonly Dictionary<string, (string UserId, DateTime ExpiresUtc)> _accessTokens = new Dictionary<string, (string, DateTime)>();
        private readonly Dictionary<string, string> _refreshTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, JObject> _users = new Dictionary<string, JObject>();
        private readonly Dictionary<string, Group> _groups = new Dictionary<string, Group>();
        private readonly Dictionary<string, Folder> _folders = new Dictionary<string, Folder>();
        private readonly Dictionary<string, JObject> _media = new Dictionary<string, JObject>();
        private int _nextId;

        public LoopbackCloudServer(int port)
        {
            BaseUrl = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(BaseUrl);
            _groups[SeedGroupId] = new Group { Id = SeedGroupId, Name = "Team" };

            Route("POST", "oauth2/token", Token);
            Route("GET", "api/v1/instanceinformation", c => Json(200, new JObject { ["InstanceDescription"] = "Loopback cloud server stand-in", ["TenantId"] = "local", ["ClientId"] = "local-client" }));
            Route("POST", "api/v1/user/?", Authorized(ProvisionUser));
            Route("GET", "api/v1/user/profile", Authorized(GetProfile));
            Route("GET", "api/v1/user/(?<id>[^/]+)/groups", Authorized(GetUserGroups));
            Route("GET", "api/v1/group/(?<id>[^/]+)/members", Authorized(c => WithGroup(c, GetMembers)));
            Route("POST", "api/v1/group/(?<id>[^/]+)/members", Authorized(AddMember));
            Route("POST", "api/v1/group/(?<id>[^/]+)/videos", Authorized(c => GroupVideo(c, add: true)));
            Route("DELETE", "api/v1/group/(?<id>[^/]+)/videos", Authorized(c => GroupVideo(c, add: false)));
            Route("GET", "api/v1/folder/root", Authorized(GetRootFolder));
            Route("POST", "api/v1/folder/(?<id>[^/]*)", Authorized(CreateFolder));
            Route("POST", "api/v3/media/?", Authorized(CreateMedia));
            Route("GET", "api/v3/media/(?<id>[^/]+)", Authorized(c => WithMedia(c, m => Json(200, MediaDto(m)))));
            Route("PUT", "api/v3/media/(?<id>[^/]+)", Authorized(c => WithMedia(c, m => CompleteMedia(c, m))));
            Route("DELETE", "api/v3/media/(?<id>[^/]+)", Authorized(c => WithMedia(c, m => DeleteMedia(c.Id))));
            RouteStorage();
            RouteReviews();
        }

        public string BaseUrl { get; }

        public void Start()
        {
            _listener.Start();
            Task.Run(ListenAsync);
        }

        public void Dispose()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
            _listener.Close();
        }

        /// <summary>
        /// Signs a user in as the sign-in service would and returns the token pair issued; the
        /// refresh token is the one given, or a new one.
        /// </summary>
        public (string AccessToken, string RefreshToken) SignIn(string userId, string refreshToken = null)
        {
            lock (_lock)
            {
                var tokens = IssueTokens(userId, refreshToken);
                return ((string)tokens["access_token"], (string)tokens["refresh_token"]);
            }
        }

        private async Task ListenAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception e) when (!_listener.IsListening || e is HttpListenerException || e is ObjectDisposedException)
                {
                    return;
                }
                var _ = Task.Run(() => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            Reply reply;
            try
            {
                var call = new Call(context.Request);
                var path = context.Request.Url.AbsolutePath.TrimStart('/');
                var routes = _routes.Select(r => (r.Method, r.Handler, Match: r.Path.Match(path))).Where(r => r.Match.Success).ToList();
                var route = routes.FirstOrDefault(r => r.Method == context.Request.HttpMethod);
                if (route.Handler == null)
                {
                    reply = Message(routes.Count == 0 ? 404 : 405, "no such endpoint: " + context.Request.HttpMethod + " /" + path);
                }
                else
                {
                    call.Id = Uri.UnescapeDataString(route.Match.Groups["id"].Value);
                    lock (_lock)
                    {
                        reply = route.Handler(call);
                    }
                }
            }
            catch (JsonException exception)
            {
                reply = Message(400, "malformed JSON: " + exception.Message);
            }
            catch (Exception exception)
            {
                reply = Message(500, exception.Message);
            }

            try
            {
                context.Response.StatusCode = reply.Status;
                if (reply.Body != null)
                {
                    context.Response.ContentType = reply.ContentType;
                    context.Response.ContentLength64 = reply.Body.Length;
                    context.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                }
                context.Response.Close();
            }
            catch (HttpListenerException)
            {
                // The client went away.
            }
        }

        private void Route(string method, string pattern, Func<Call, Reply> handler)
        {
            _routes.Add((method, new Regex("^" + pattern + "$", RegexOptions.IgnoreCase), handler));
        }

        private string NewId(string prefix)
        {
            return prefix + (++_nextId).ToString("x6") + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        // ---- token endpoint: a plain sign-in stand-in ----

        /// <summary>
        /// Answers a refresh grant for a refresh token that the server issued (see SignIn) with a
        /// new token pair for the same user. The client reads OAuth errors from the body of a
        /// successful answer (see AbstractTokenProvider), so errors come with status 200 and an
        /// OAuth error body.
        /// </summary>
        private Reply Token(Call call)
        {
            var form = call.Form();
            if (form["grant_type"] != "refresh_token")
            {
                return OAuthError("unsupported_grant_type", null);
            }
            if (string.IsNullOrEmpty(form["client_id"]))
            {
                return OAuthError("invalid_client", null);
            }
            var refreshToken = form["refresh_token"];
            if (string.IsNullOrEmpty(refreshToken))
            {
                return OAuthError("invalid_request", null);
            }
            if (!_refreshTokens.TryGetValue(refreshToken, out var userId))
            {
                return OAuthError("invalid_grant", "unknown refresh token");
            }
            return Json(200, IssueTokens(userId, null));
        }

        private JObject IssueTokens(string userId, string refreshToken)
        {
            var accessToken = Guid.NewGuid().ToString("N");
            refreshToken = refreshToken ?? Guid.NewGuid().ToString("N");
            _accessTokens[accessToken] = (userId, DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds));
            _refreshTokens[refreshToken] = userId;
            return new JObject
            {
                ["access_token"] = accessToken,
                ["refresh_token"] = refreshToken,
                ["token_type"] = "Bearer",
                ["expires_in"] = TokenLifetimeSeconds,
                ["user_id"] = userId
            };
        }

        private static Reply OAuthError(string error, string description)
        {
            var body = new JObject { ["error"] = error };
            if (description != null)
            {
                body["error_description"] = description;
            }
            // The OAuth 2.0 token endpoint answers these errors with status 400, or 401 when
            // client authentication fails, where this stub answers 200.
            return Json(200, body);
        }

        /// <summary>
        /// Lets the handler run only for a bearer token that the token endpoint issued and that
        /// has not expired; anything else gets 401.
        /// </summary>
        private Func<Call, Reply> Authorized(Func<Call, Reply> handler)
        {
            return call =>
            {
                call.UserId = UserOf(call);
                return call.UserId == null ? Message(401, "missing or unknown bearer token") : handler(call);
            };
        }

        private string UserOf(Call call)
        {
            var header = call.Request.Headers["Authorization"] ?? string.Empty;
            if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return _accessTokens.TryGetValue(header.Substring(7).Trim(), out var token) && token.ExpiresUtc > DateTime.UtcNow
                ? token.UserId
                : null;
        }

        // ---- users and groups ----

        private Reply ProvisionUser(Call call)
        {
            var body = call.JsonObject();
            var id = Str(body, "obsaDexId");
            var email = Str(body, "emailAddress");
            if (string.IsNullOrEmpty(id) && string.IsNullOrEmpty(email))
            {
                return Message(400, "obsaDexId or emailAddress is required");
            }
            if (string.IsNullOrEmpty(id))
            {
                id = (string)UserByEmail(email)?["ObsaDexId"] ?? call.UserId;
            }
            if (!_users.TryGetValue(id, out var user))
            {
                user = new JObject { ["ObsaDexId"] = id, ["FirstAccess"] = DateTime.UtcNow };
                _users[id] = user;
            }
            if (!string.IsNullOrEmpty(email))
            {
                user["EmailAddress"] = email;
            }
            if (Str(body, "displayName") != null)
            {
                user["DisplayName"] = Str(body, "displayName");
            }
            return Json(200, new JObject { ["obsaDexId"] = id });
        }

        private Reply GetProfile(Call call)
        {
            if (!_users.TryGetValue(call.UserId, out var user))
            {
                return Message(404, "user is not provisioned");
            }
            return Json(200, new JObject
            {
                ["ObsaDexId"] = user["ObsaDexId"],
                ["EmailAddress"] = user["EmailAddress"],
                ["DisplayName"] = user["DisplayName"],
                ["UserCanCreate"] = true
            });
        }

        private Reply GetUserGroups(Call call)
        {
            if (!_users.ContainsKey(call.Id))
            {
                return Message(404, "unknown user");
            }
            if (call.Id != call.UserId)
            {
                return Message(403, "only the user's own groups can be listed");
            }
            IEnumerable<Group> groups = _groups.Values.Where(g => g.Members.ContainsKey(call.Id)).OrderBy(g => g.Id, StringComparer.Ordinal);
            var from = call.Request.QueryString["from"];
            if (!string.IsNullOrEmpty(from))
            {
                groups = groups.Where(g => string.CompareOrdinal(g.Id, from) >= 0);
            }
            if (int.TryParse(call.Request.QueryString["take"], out var take))
            {
                groups = groups.Take(take);
            }
            return Json(200, new JArray(groups.Select(g => new JObject
            {
                ["Id"] = g.Id,
                ["Name"] = g.Name,
                ["Members"] = new JArray(g.Members.Keys),
                ["Videos"] = new JArray(g.Videos)
            })));
        }

        private Reply GetMembers(Group group)
        {
            return Json(200, new JArray(group.Members.Select(m => new JObject
            {
                ["Id"] = group.Id + ":" + m.Key,
                ["ObsaDexId"] = m.Key,
                ["EmailAddress"] = _users[m.Key]["EmailAddress"],
                ["Role"] = m.Value
            })));
        }

        private Reply AddMember(Call call)
        {
            var body = call.JsonObject();
            var email = Str(body, "memberEmail");
            return WithGroup(call, group =>
            {
                var user = UserByEmail(email);
                if (user == null)
                {
                    return Message(400, "no provisioned user has that email address");
                }
                var id = (string)user["ObsaDexId"];
                if (group.Members.ContainsKey(id))
                {
                    return Message(409, "already a member");
                }
                group.Members[id] = Str(body, "role") ?? "member";
                return new Reply(200);
            });
        }

        private Reply GroupVideo(Call call, bool add)
        {
            var hash = Str(call.JsonObject(), "hash");
            return WithGroup(call, group =>
            {
                if (!group.Members.ContainsKey(call.UserId))
                {
                    return Message(403, "not a member of the group");
                }
                if (hash == null || !_media.ContainsKey(hash))
                {
                    return Message(422, "unknown media");
                }
                if (add && !group.Videos.Contains(hash))
                {
                    group.Videos.Add(hash);
                }
                if (!add)
                {
                    group.Videos.Remove(hash);
                }
                return new Reply(200);
            });
        }

        private Reply WithGroup(Call call, Func<Group, Reply> handler)
        {
            return _groups.TryGetValue(call.Id, out var group) ? handler(group) : Message(404, "unknown group");
        }

        private JObject UserByEmail(string email)
        {
            return _users.Values.FirstOrDefault(u => string.Equals((string)u["EmailAddress"], email, StringComparison.OrdinalIgnoreCase));
        }

        // ---- folders and media ----

        private Reply GetRootFolder(Call call)
        {
            var userId = call.Request.QueryString["userId"];
            if (string.IsNullOrEmpty(userId) || !_users.ContainsKey(userId))
            {
                return Message(404, "unknown user");
            }
            return Json(200, FolderDto(RootOf(userId)));
        }

        private Folder RootOf(string userId)
        {
            var root = _folders.Values.FirstOrDefault(f => f.OwnerId == userId && f.ParentHash == null);
            if (root == null)
            {
                root = new Folder { Hash = NewId("folder-"), Name = "root", OwnerId = userId };
                _folders[root.Hash] = root;
            }
            return root;
        }

        private Reply CreateFolder(Call call)
        {
            var body = call.JsonObject();
            var owner = Str(body, "ObsaDexId") ?? call.UserId;
            var name = Str(body, "Name");
            if (string.IsNullOrWhiteSpace(name) || !_users.ContainsKey(owner))
            {
                return Message(400, "a folder needs a name and a provisioned owner");
            }
            Folder parent;
            if (string.IsNullOrEmpty(call.Id))
            {
                parent = RootOf(owner);
            }
            else if (!_folders.TryGetValue(call.Id, out parent))
            {
                return Message(404, "unknown parent folder");
            }
            var folder = new Folder { Hash = NewId("folder-"), Name = name, OwnerId = owner, ParentHash = parent.Hash };
            _folders[folder.Hash] = folder;
            return Json(200, FolderDto(folder));
        }

        private Reply CreateMedia(Call call)
        {
            var body = call.JsonObject();
            var parentHash = Str(body, "parentFolderHash");
            Folder parent;
            if (string.IsNullOrEmpty(parentHash))
            {
                if (!_users.ContainsKey(call.UserId))
                {
                    return Message(404, "user is not provisioned");
                }
                parent = RootOf(call.UserId);
            }
            else if (!_folders.TryGetValue(parentHash, out parent))
            {
                return Message(404, "unknown parent folder");
            }
            var media = new JObject
            {
                ["Hash"] = NewId("media-"),
                ["StorageFileId"] = Str(body, "mediaFileId"),
                ["Title"] = Str(body, "title"),
                ["Description"] = Str(body, "description"),
                ["Privacy"] = Str(body, "privacy") ?? "Private",
                ["TranscriptionOption"] = Str(body, "transcriptionOption"),
                ["ShareDateTime"] = DateTime.UtcNow,
                ["OwnerId"] = call.UserId,
                ["ParentFolderHash"] = parent.Hash,
                ["ViewCount"] = 0
            };
            _media[(string)media["Hash"]] = media;
            return Json(201, MediaDto(media));
        }

        private Reply WithMedia(Call call, Func<JObject, Reply> handler)
        {
            return _media.TryGetValue(call.Id, out var media) ? handler(media) : Message(404, "unknown media");
        }

        private Reply CompleteMedia(Call call, JObject media)
        {
            var body = call.JsonObject();
            foreach (var field in new[] { "mediaFileId", "posterFileId", "xmpFileId", "spritesFileId", "description" })
            {
                if (Str(body, field) != null)
                {
                    media[field == "mediaFileId" ? "StorageFileId" : char.ToUpperInvariant(field[0]) + field.Substring(1)] = Str(body, field);
                }
            }
            media["UploadDateTime"] = DateTime.UtcNow;
            return new Reply(202);
        }

        private Reply DeleteMedia(string hash)
        {
            _media.Remove(hash);
            foreach (var group in _groups.Values)
            {
                group.Videos.Remove(hash);
            }
            return new Reply(204);
        }

        private JObject MediaDto(JObject media)
        {
            return new JObject
            {
                ["Hash"] = media["Hash"],
                ["StorageFileId"] = media["StorageFileId"],
                ["Title"] = media["Title"],
                ["Privacy"] = media["Privacy"],
                ["ShareDateTime"] = media["ShareDateTime"],
                ["UploadDateTime"] = media["UploadDateTime"],
                ["Owner"] = UserDto((string)media["OwnerId"]),
                ["ViewCount"] = media["ViewCount"],
                ["ParentFolder"] = BaseFolderDto(_folders[(string)media["ParentFolderHash"]])
            };
        }

        private JObject UserDto(string userId)
        {
            return _users.TryGetValue(userId, out var user) ? (JObject)user.DeepClone() : new JObject { ["ObsaDexId"] = userId };
        }

        private JObject BaseFolderDto(Folder folder)
        {
            var dto = new JObject
            {
                ["Owner"] = UserDto(folder.OwnerId),
                ["Hash"] = folder.Hash,
                ["Name"] = folder.Name,
                ["SubFolderCount"] = _folders.Values.Count(f => f.ParentHash == folder.Hash),
                ["MediaCount"] = _media.Values.Count(m => (string)m["ParentFolderHash"] == folder.Hash)
            };
            if (folder.ParentHash != null)
            {
                dto["ParentFolder"] = BaseFolderDto(_folders[folder.ParentHash]);
            }
            return dto;
        }

        private JObject FolderDto(Folder folder)
        {
            var dto = BaseFolderDto(folder);
            dto["SubFolders"] = new JArray(_folders.Values.Where(f => f.ParentHash == folder.Hash).Select(BaseFolderDto));
            dto["Media"] = new JArray(_media.Values.Where(m => (string)m["ParentFolderHash"] == folder.Hash).Select(MediaDto));
            return dto;
        }

        // ---- helpers ----

        private static string Str(JObject body, string name)
        {
            return (string)body?.GetValue(name, StringComparison.OrdinalIgnoreCase);
        }

        private static Reply Json(int status, JToken body)
        {
            return new Reply(status, Encoding.UTF8.GetBytes(body.ToString(Formatting.None)), "application/json; charset=utf-8");
        }

        private static Reply Message(int status, string message)
        {
            return Json(status, new JObject { ["message"] = message });
        }

        private sealed class Group
        {
            public string Id;
            public string Name;
            public readonly Dictionary<string, string> Members = new Dictionary<string, string>();
            public readonly List<string> Videos = new List<string>();
        }

        private sealed class Folder
        {
            public string Hash;
            public string Name;
            public string OwnerId;
            public string ParentHash;
        }

        private sealed class Call
        {
            private byte[] _body;

            public Call(HttpListenerRequest request)
            {
                Request = request;
            }

            public HttpListenerRequest Request { get; }
            public string Id { get; set; }
            public string UserId { get; set; }

            public byte[] Body()
            {
                if (_body == null)
                {
                    using (var buffer = new MemoryStream())
                    {
                        Request.InputStream.CopyTo(buffer);
                        _body = buffer.ToArray();
                    }
                }
                return _body;
            }

            public JToken Json()
            {
                var text = Encoding.UTF8.GetString(Body());
                return string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text);
            }

            public JObject JsonObject()
            {
                return Json() as JObject;
            }

            public System.Collections.Specialized.NameValueCollection Form()
            {
                return System.Web.HttpUtility.ParseQueryString(Encoding.UTF8.GetString(Body()));
            }
        }

        private sealed class Reply
        {
            public Reply(int status, byte[] body = null, string contentType = null)
            {
                Status = status;
                Body = body;
                ContentType = contentType;
            }

            public int Status { get; }
            public byte[] Body { get; }
            public string ContentType { get; }
        }
    }
}
