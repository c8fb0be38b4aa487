/*
 * Declares the HTTP operations of the request helper; VideoReviewUploader sets a bearer token with
 * AuthenticateRequests before each ranged PUT.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace OutputWebUtils
{
    /// <summary>
    /// The requests of RequestHelper: one shared client, bearer auth, ranged PUTs and GETs.
    /// </summary>
    public interface IRequestHelper : IDisposable
    {
        HttpClient GetHttpClient();
        void AuthenticateRequests(string accessToken);
        void ClearAuthentication();
        Task<string> SendPostRequestAsync(string endpoint, HttpContent content);
        Task<HttpResponseMessage> SendGetRequestResponseMessageAsync(string endpoint);
        Task<string> SendGetRequestAsync(string endpoint);
        /// <summary>
        /// VideoReviewUploader passes to as the last byte index, inclusive, so the first 256 KiB
        /// piece goes as from 0, to 262143.
        /// </summary>
        Task<string> SendPutRequestAsync(string endpoint, byte[] bytes, long from, long to, long total);
        Task SendDeleteRequestAsync(string endpoint);
        Task<Stream> DownloadFileAsync(string endpoint, long from, long to);
    }
}
