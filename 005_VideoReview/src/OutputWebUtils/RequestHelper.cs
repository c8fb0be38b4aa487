/*
 * Wraps one HttpClient so callers can send authenticated GET, POST, PUT and DELETE calls and
 * ranged downloads, each routed through WebRequestRetryer with one cancellation token shared by
 * all calls. Every send goes through DoRequestAsync, which keeps the running task in a locked list
 * and sets a manual-reset signal once that list empties. Dispose cancels the token and then frees
 * the client, token source and signal. It does this at once when nothing is pending, or otherwise
 * from a background task that first waits up to five seconds. After Dispose the public methods
 * return empty, null or nothing without sending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.SystemWrapper;

namespace OutputWebUtils
{
    public sealed class RequestHelper : IRequestHelper, IDisposable
    {
        /// <summary>
        /// Shared by every request, so headers set on it, such as the bearer token or a download
        /// range, apply to all calls sent while they are in place.
        /// </summary>
        private readonly HttpClient _client;
        /// <summary>
        /// Its token goes both to the retryer and to each HttpClient call, so one Cancel in Dispose
        /// stops sends and retry waits alike.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly List<Task> _activeRequests = new List<Task>();
        private readonly object _activeRequestsLock = new object();
        /// <summary>
        /// Unset while any request runs and set when the last one finishes. It starts unset, so a
        /// helper that never sent anything is freed from the background only after the full 5000 ms
        /// wait.
        /// </summary>
        private readonly ManualResetEvent _requestsAllFinishedSignal = new ManualResetEvent(false);
        private bool _disposed;

        public RequestHelper()
        {
            _client = new HttpClient();
            _cancellationTokenSource = new CancellationTokenSource();
        }

        public void Dispose()
        {
            // Set first so that public methods called from here on return without sending.
            _disposed = true;

            _cancellationTokenSource.Cancel();

            // If the signal is not already set, then some requests are stil pending and this will block
            // until all the requests cancel or until it times out.
            if (!_requestsAllFinishedSignal.WaitOne(0))
            {
                // Run in a new task so it won't block the current thread.
                Task.Run(() => DisposeWhenReady());
                return;
            }

            // All requests had already finished, just dispose objects right away.
            DisposeWhenReady();
        }

        public HttpClient GetHttpClient()
        {
            return _client;
        }

        private void DisposeWhenReady()
        {
            // Wait up to X miliseconds for any pending requests to finish. If they don't, we are timing-out and
            // disposing anyway.
            _requestsAllFinishedSignal.WaitOne(5000);

            _requestsAllFinishedSignal?.Dispose();
            _cancellationTokenSource?.Dispose();
            _client?.Dispose();
        }

        /// <summary>
        /// Stored as a default header, so every later request carries the token until
        /// ClearAuthentication runs or another call replaces it.
        /// </summary>
        public void AuthenticateRequests(string accessToken)
        {
            if (_disposed) { return; }

            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        }

        public void ClearAuthentication()
        {
            if (_disposed) { return; }

            _client.DefaultRequestHeaders.Authorization = null;
        }

        /// <summary>
        /// The retryer may call sendRequest up to five times, waiting about 1–2 s, 2–3 s, 4–5 s and
        /// 8–9 s between tries. It returns null after cancellation or when the user declines to
        /// retry.
        /// </summary>
        private async Task<HttpResponseMessage> DoRequestAsync(Func<Task<HttpResponseMessage>> sendRequest)
        {
            _requestsAllFinishedSignal.Reset();
            var request = WebRequestRetryer.DoRequestAsync(sendRequest, _cancellationTokenSource.Token);

            lock (_activeRequestsLock)
            {
                _activeRequests.Add(request);
            }

            var response = await request;

            bool shouldSetRequestFinishedSignal;
            lock (_activeRequestsLock)
            {
                _activeRequests.Remove(request);
                // Only the request that empties the list sets the signal. With two requests in
                // flight, the first to finish leaves one behind and the signal stays unset.
                shouldSetRequestFinishedSignal = (_activeRequests.Count == 0);
            }
            if (shouldSetRequestFinishedSignal)
            {
                _requestsAllFinishedSignal.Set();
            }

            return response;
        }

        /// <summary>
        /// Returns the body on a success status. It returns an empty string on any other status, on
        /// a null response or after Dispose, so callers cannot tell these cases apart.
        /// </summary>
        public async Task<string> SendPostRequestAsync(string endpoint, HttpContent content)
        {
            if (_disposed) { return string.Empty; }

            var response = await DoRequestAsync(() => _client.PostAsync(endpoint, content, _cancellationTokenSource.Token));
            if (response?.IsSuccessStatusCode == true)
            {
                return await response.Content.ReadAsStringAsync();
            }
            return string.Empty;
        }

        /// <summary>
        /// Hands back the raw response whatever its status. It is null after Dispose or when the
        /// retryer gives up.
        /// </summary>
        public async Task<HttpResponseMessage> SendGetRequestResponseMessageAsync(string endpoint)
        {
            if (_disposed) { return null; }

            return await DoRequestAsync(() => _client.GetAsync(endpoint, _cancellationTokenSource.Token));
        }

        public async Task<string> SendGetRequestAsync(string endpoint)
        {
            if (_disposed) { return string.Empty; }

            var response = await DoRequestAsync(() => _client.GetAsync(endpoint, _cancellationTokenSource.Token));
            if (response?.IsSuccessStatusCode == true)
            {
                return await response.Content.ReadAsStringAsync();
            }
            return string.Empty;
        }

        /// <summary>
        /// For from 0, to 1023 and total 4096, the Content-Range header reads bytes 0-1023/4096,
        /// with both ends inclusive.
        /// </summary>
        public async Task<string> SendPutRequestAsync(string endpoint, byte[] bytes, long from, long to, long total)
        {
            if (_disposed) { return string.Empty; }

            var response = await DoRequestAsync(() =>
            {
                // New content for each try, since sending disposes the content sent.
                var byteArray = new ByteArrayContent(bytes);
                byteArray.Headers.ContentRange = new ContentRangeHeaderValue(from, to, total);
                return _client.PutAsync(endpoint, byteArray, _cancellationTokenSource.Token);
            });
            if (response?.IsSuccessStatusCode == true)
            {
                return await response.Content.ReadAsStringAsync();
            }
            return string.Empty;
        }

        public async Task SendDeleteRequestAsync(string endpoint)
        {
            if (_disposed) { return; }

            await DoRequestAsync(() => _client.DeleteAsync(endpoint, _cancellationTokenSource.Token));
        }

        /// <summary>
        /// The range is inclusive, so 0 and 499 ask for the first 500 bytes. Returns null after
        /// Dispose or on a failed or null response.
        /// </summary>
        public async Task<Stream> DownloadFileAsync(string endpoint, long from, long to)
        {
            // Some suspects of Download:
            // the only way I could think of downloading a range still seemed to be setting
            // default request headers. 
            if (_disposed) { return null; }

            // Cleared again after the call so that later requests ask for the whole resource.
            _client.DefaultRequestHeaders.Range = new RangeHeaderValue(from, to);
            var response = await DoRequestAsync(() => _client.GetAsync(endpoint, _cancellationTokenSource.Token));
            _client.DefaultRequestHeaders.Range = null;
            if (response?.IsSuccessStatusCode == true)
            {
                return await response.Content.ReadAsStreamAsync();
            }
            return null;
        }
    }
}
