/*
 * Calls the storage service's upload endpoints over a shared HttpClient. Each request goes out
 * with the access token provider and, when a hint is set, one extra header. Failures arrive as
 * HttpOperationException, and Map turns them into this library's own exceptions by status code.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using Newtonsoft.Json;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Clients.Upload
{
    /// <summary>
    /// POST api/v1/uploads with the upload details answers 201 and a NewResult; POST
    /// api/v1/uploads/{fileId}/complete answers the file's metadata, or 409 with a
    /// MissingChunksResponse. Every call carries the bearer token and the multiplexing hint.
    /// </summary>
    public class StorageClient : IStorageClient
    {
        private readonly HttpClient _httpClient;
        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private readonly Uri _uploadsUrl;

        public StorageClient(HttpClient httpClient, IOauth2AccessTokenProvider accessTokenProvider, string baseAddress)
        {
            _httpClient = httpClient;
            _accessTokenProvider = accessTokenProvider;
            _uploadsUrl = new Uri(new Uri(baseAddress), "api/v1/uploads/");
        }

        public IMultiplexingHint MultiplexingHint { get; set; }

        public async Task<NewResult> CreateUploadAsync(NewUploadDetails uploadDetails)
        {
            // A hint on the upload details wins over the client-wide MultiplexingHint; with
            // neither set, no header is sent.
            var hint = uploadDetails.MultiplexingHint ?? MultiplexingHint;
            var body = new
            {
                fileName = uploadDetails.FileName,
                parentId = uploadDetails.ParentId,
                supportingFileType = uploadDetails.SupportingFileType,
                sharedStorageId = uploadDetails.SharedStorageId,
                shouldGenerateAssessment = uploadDetails.ShouldGenerateAssessment
            };
            try
            {
                var response = await _httpClient.ExecuteRequestAsync<NewResult>(_uploadsUrl, HttpMethod.Post, body, _accessTokenProvider, Headers(hint)).ConfigureAwait(false);
                return response.Body;
            }
            catch (HttpOperationException ex)
            {
                throw Map(ex);
            }
        }

        public async Task<MetadataResponse> CompleteUploadAsync(string fileId)
        {
            // The id is escaped before it is joined to the uploads path, so "a b" becomes "a%20b",
            // giving uploads/a%20b/complete.
            var url = new Uri(_uploadsUrl, Uri.EscapeDataString(fileId) + "/complete");
            try
            {
                var response = await _httpClient.ExecuteRequestAsync<MetadataResponse>(url, HttpMethod.Post, null, _accessTokenProvider, Headers(MultiplexingHint)).ConfigureAwait(false);
                return response.Body;
            }
            catch (HttpOperationException ex) when (ex.Response.StatusCode == HttpStatusCode.Conflict)
            {
                // An empty 409 body deserializes to null, and the exception then carries no list
                // of ranges.
                var missing = JsonConvert.DeserializeObject<MissingChunksResponse>(ex.Response.Content);
                throw new MissingChunksException($"upload {fileId} is missing ranges", ex, missing?.MissingChunks);
            }
            catch (HttpOperationException ex)
            {
                throw Map(ex);
            }
        }

        private static IList<(string, string)> Headers(IMultiplexingHint hint)
        {
            return hint == null ? null : new List<(string, string)> { (hint.GetName(), hint.GetValue()) };
        }

        /// <summary>
        /// Map returns the exception rather than throwing it, so each catch writes throw Map(ex)
        /// and keeps the HTTP exception as the inner one.
        /// </summary>
        private static Exception Map(HttpOperationException ex)
        {
            // 404 becomes InvalidCloudFileException, and 400 or 422 becomes
            // RequestFormatException, both with the response body as the message. Any other code,
            // such as 500, becomes a StorageApiException whose message holds both status and body.
            switch ((int)ex.Response.StatusCode)
            {
                case 404:
                    return new InvalidCloudFileException(ex.Response.Content, ex);
                case 400:
                case 422:
                    return new RequestFormatException(ex.Response.Content, ex);
                default:
                    return new StorageApiException($"storage request failed. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
            }
        }
    }
}
