// Stand-in for the storage and file metadata servers: uploads in byte ranges, the stored bytes,
// and each file's metadata (api/v5), set directly or read from a stored XMP file.
namespace CloudServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http.Headers;
    using System.Xml;
    using System.Xml.Linq;
    using Newtonsoft.Json.Linq;

    public partial class LoopbackCloudServer
    {
        private readonly Dictionary<string, StoredFile> _files = new Dictionary<string, StoredFile>();

        /// <summary>
        /// The stored bytes of a completed upload, or null.
        /// </summary>
        public byte[] GetFileContent(string fileId)
        {
            lock (_lock)
            {
                return _files.TryGetValue(fileId, out var file) && file.IsReady ? file.Content : null;
            }
        }

        /// <summary>
        /// The ids of all files, complete or not.
        /// </summary>
        public IList<string> FileIds
        {
            get
            {
                lock (_lock)
                {
                    return _files.Keys.ToArray();
                }
            }
        }

        private void RouteStorage()
        {
            Route("POST", "api/v1/uploads/?", Authorized(NewUpload));
            Route("PUT", "api/v1/uploads/(?<id>[^/]+)", Authorized(c => WithFile(c, f => PutRange(c, f))));
            Route("POST", "api/v1/uploads/(?<id>[^/]+)/complete", Authorized(c => WithFile(c, f => CompleteUpload(f))));
            Route("GET", "api/v1/files/(?<id>[^/]+)/content", c => WithFile(c, f => f.IsReady ? new Reply(200, f.Content, f.ContentType) : Message(404, "upload not complete")));
            Route("POST", "api/v5/batchQuery", BatchQuery);
            Route("GET", "api/v5/(?<id>[^/]+)", c => WithFile(c, f => Json(200, Metadata(f))));
            Route("PUT", "api/v5/(?<id>[^/]+)/metadata", Authorized(c => WithOwnedFile(c, f => SetMetadata(c, f))));
            Route("PUT", "api/v5/(?<id>[^/]+)/xmp", Authorized(c => WithOwnedFile(c, f => SetMetadataFromXmp(c, f))));
        }

        private Reply NewUpload(Call call)
        {
            var body = call.JsonObject();
            var fileName = Str(body, "fileName");
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return Message(422, "fileName is required");
            }
            var file = new StoredFile
            {
                Id = NewId("file-"),
                OwnerId = call.UserId,
                ContentType = fileName.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png" : "application/octet-stream"
            };
            _files[file.Id] = file;
            return Json(201, new JObject { ["fileId"] = file.Id, ["fileUri"] = BaseUrl + "api/v1/uploads/" + file.Id });
        }

        /// <summary>
        /// Stores the bytes of one "Content-Range: bytes first-last/total" and answers the ranges
        /// still missing.
        /// </summary>
        private Reply PutRange(Call call, StoredFile file)
        {
            var header = call.Request.Headers["Content-Range"];
            var bytes = call.Body();
            if (file.IsReady || header == null || !ContentRangeHeaderValue.TryParse(header, out var range)
                || !range.From.HasValue || !range.To.HasValue || !range.Length.HasValue
                || range.To.Value - range.From.Value + 1 != bytes.Length || range.To.Value >= range.Length.Value
                || (file.Content != null && file.Content.Length != range.Length.Value))
            {
                return Message(400, "a PUT needs a Content-Range that matches its bytes and the file's length");
            }
            if (file.Content == null)
            {
                file.Content = new byte[range.Length.Value];
                file.Received = new bool[range.Length.Value];
            }
            Array.Copy(bytes, 0, file.Content, range.From.Value, bytes.Length);
            for (var i = range.From.Value; i <= range.To.Value; i++)
            {
                file.Received[i] = true;
            }
            return Json(200, MissingChunks(file));
        }

        private Reply CompleteUpload(StoredFile file)
        {
            if (file.Content == null || Array.IndexOf(file.Received, false) >= 0)
            {
                return Json(409, MissingChunks(file));
            }
            file.IsReady = true;
            file.UploadDateTime = DateTime.UtcNow;
            return Json(200, Metadata(file));
        }

        private static JObject MissingChunks(StoredFile file)
        {
            var chunks = new JArray();
            var received = file.Received ?? new bool[0];
            for (var i = 0; i < received.Length; i++)
            {
                if (!received[i])
                {
                    var start = i;
                    while (i < received.Length && !received[i])
                    {
                        i++;
                    }
                    chunks.Add(new JObject { ["offset"] = start, ["length"] = i - start });
                }
            }
            return new JObject { ["missingChunks"] = chunks };
        }

        private Reply BatchQuery(Call call)
        {
            var ids = (Str(call.JsonObject(), "Ids") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return Json(200, new JArray(ids.Select(id => _files.TryGetValue(id.Trim(), out var file)
                ? Found(file)
                : new JObject { ["StatusCode"] = "NotFound" })));
        }

        private Reply SetMetadata(Call call, StoredFile file)
        {
            var entries = call.Json() as JArray;
            if (entries == null || entries.Any(e => string.IsNullOrEmpty(Str(e as JObject, "Name"))))
            {
                return Message(422, "a list of entries with a Name each is required");
            }
            foreach (JObject entry in entries)
            {
                file.Metadata[Str(entry, "Name")] = Str(entry, "Value");
            }
            return new Reply(200);
        }

        /// <summary>
        /// Sets the file's metadata from the stored XMP file named by XmpFileId: each property of
        /// its rdf:Description, written as an attribute or as an element, gives a name and its text
        /// a value. Answers the file's metadata as a batch list.
        /// </summary>
        private Reply SetMetadataFromXmp(Call call, StoredFile file)
        {
            var xmpId = Str(call.JsonObject(), "XmpFileId");
            if (string.IsNullOrEmpty(xmpId))
            {
                return Message(422, "XmpFileId is required");
            }
            if (!_files.TryGetValue(xmpId, out var xmp) || !xmp.IsReady)
            {
                return Message(404, "unknown XMP file");
            }
            XDocument document;
            try
            {
                document = XDocument.Load(new System.IO.MemoryStream(xmp.Content));
            }
            catch (XmlException exception)
            {
                return Message(422, "the XMP file is no XML: " + exception.Message);
            }
            XNamespace rdf = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
            foreach (var description in document.Descendants(rdf + "Description"))
            {
                foreach (var attribute in description.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace != rdf))
                {
                    file.Metadata[attribute.Name.LocalName] = attribute.Value;
                }
                foreach (var element in description.Elements())
                {
                    // An element's Value joins the text of all its descendants, so an rdf:Bag,
                    // rdf:Seq or rdf:Alt of rdf:li items comes out as their texts run together
                    // with no separator. Because only local names are kept here, properties from
                    // different XMP namespaces that share a local name overwrite each other, and
                    // an element written later replaces an attribute of the same name.
                    file.Metadata[element.Name.LocalName] = element.Value;
                }
            }
            return Json(200, new JArray(Found(file)));
        }

        private Reply WithFile(Call call, Func<StoredFile, Reply> handler)
        {
            return _files.TryGetValue(call.Id, out var file) ? handler(file) : Message(404, "unknown file");
        }

        private Reply WithOwnedFile(Call call, Func<StoredFile, Reply> handler)
        {
            return WithFile(call, f => f.OwnerId == call.UserId ? handler(f) : Message(403, "only the owner may change a file's metadata"));
        }

        /// <summary>
        /// A found file's entry in a metadata list.
        /// </summary>
        private JObject Found(StoredFile file) => new JObject { ["Result"] = Metadata(file), ["StatusCode"] = "Ok" };

        private JObject Metadata(StoredFile file)
        {
            return new JObject
            {
                ["Id"] = file.Id,
                ["IsReady"] = file.IsReady,
                ["UploadDateTime"] = file.UploadDateTime,
                ["ViewCount"] = 0,
                ["ContentUrl"] = ContentUrl(file),
                ["Metadata"] = new JArray(file.Metadata.Select(m => new JObject { ["Name"] = m.Key, ["Value"] = m.Value })),
                ["Thumbnails"] = new JArray()
            };
        }

        private string ContentUrl(StoredFile file)
        {
            return BaseUrl + "api/v1/files/" + file.Id + "/content";
        }

        private sealed class StoredFile
        {
            public string Id;
            public string OwnerId;
            public string ContentType;
            public byte[] Content;
            public bool[] Received;
            public bool IsReady;
            public DateTime UploadDateTime;
            public readonly Dictionary<string, string> Metadata = new Dictionary<string, string>();
        }
    }
}
