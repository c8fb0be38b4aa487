using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace OutputWebUtils
{
    /// <summary>
    /// Retries failed requests with exponential backoff and, after the last try, asks the user
    /// whether to start the cycle again.
    /// </summary>
    internal static class WebRequestRetryer
    {
        /// <summary>
        /// With 5 tries, delays before retries are about 1, 2, 4 and 8 seconds, each plus up to one
        /// extra random second.
        /// </summary>
        private const int MaxRetries = 5;
        /// <summary>
        /// Id of the thread that owns the error dialog; -1 means no thread owns it.
        /// </summary>
        private static int _masterThreadId = -1;
        private static bool _shouldRetry = false;

        private static readonly object ThreadLock = new object();
        private static string _errorTitle;
        private static string _errorBody;

        public static void SetErrorText(string title, string body)
        {
            _errorTitle = title;
            _errorBody = body;
        }

        // Each try calls request() again, which sends a new request, because a request that
        // already ran once cannot be reused.
        public static async Task<HttpResponseMessage> DoRequestAsync(Func<Task<HttpResponseMessage>> request, CancellationToken cancelToken)
        {
            // https://docs.microsoft.com/en-us/aspnet/core/host-and-deploy/httpclient-retries
            for (int i = 0; i < MaxRetries; i++)
            {
                bool isLastTry = (i == MaxRetries - 1);

                const int DEFINITELY_HAVE_INTERNET = 0;
                const int HTTP_REQUEST_EXCEPTION = 1;
                const int TASK_CANCELED_EXCEPTION = 2;

                var exceptionType = DEFINITELY_HAVE_INTERNET; // Assume on first loop that we have internet.
                try
                {
                    var response = await request();

                    // A request succeeded, so stop attempting other requests.
                    if (_masterThreadId == Thread.CurrentThread.ManagedThreadId)
                    {
                        // Releasing ownership lets another thread show the error dialog next time.
                        _masterThreadId = -1;
                    }
                    return response;
                }
                catch (HttpRequestException) // Request failed due to network or DNS error
                {
                    exceptionType = HTTP_REQUEST_EXCEPTION;
                }
                catch (TaskCanceledException) // Request failed due to timeout... or due to having been cancelled!
                {
                    exceptionType = TASK_CANCELED_EXCEPTION;
                }
                catch
                {
                    // Anything else unexpected... do not retry.
                    isLastTry = true;
                }

                switch (exceptionType)
                {
                    case HTTP_REQUEST_EXCEPTION:
                    {
                        // Wait, and then retry the request.
                        if (!isLastTry)
                        {
                            // Example: i = 2 waits 4000 ms plus 0 to 1000 ms of jitter. The delay
                            // itself throws if the token is cancelled.
                            await Task.Delay((1 << i) * 1000 + new Random().Next(1001), cancelToken);
                        }
                        break;
                    }
                    case TASK_CANCELED_EXCEPTION:
                    {
                        // If the request exceptioned, but the cancellationtoken was cancelled...
                        // this was not a timeout. 
                        if (!cancelToken.IsCancellationRequested)
                        {
                            if (!isLastTry)
                            {
                                await Task.Delay((1 << i) * 1000 + new Random().Next(1001), cancelToken);
                            }
                        }
                        break;
                    }
                    case DEFINITELY_HAVE_INTERNET: // First loop, assume we have internet.
                        break;
                }

                // Started requests were cancelled, so stop attempting other requests.
                if (cancelToken.IsCancellationRequested)
                {
                    return null;
                }

                // Sending may have failed due to timeout or clear http send error.
                // After some time, give the user a chance to retry they things that failed
                if (isLastTry)
                {
                    ShowOrWaitForErrorMessageBox();

                    // If user wants to try again, restart entire request cycle.
                    if (_shouldRetry)
                    {
                        // The loop increment makes i 1 here, so a restarted cycle gets only four
                        // more tries.
                        i = 0;
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return null;
        }

        private static void ShowOrWaitForErrorMessageBox()
        {
            lock (ThreadLock)
            {
                // Only the owning thread, or any thread when none owns it, shows the dialog; other
                // threads skip it and reuse the last answer in _shouldRetry.
                if (_masterThreadId == -1 || _masterThreadId == Thread.CurrentThread.ManagedThreadId)
                {
                    _masterThreadId = Thread.CurrentThread.ManagedThreadId;
                    _shouldRetry = (MessageBox.Show(_errorBody, _errorTitle, MessageBoxButton.YesNo) == MessageBoxResult.Yes);
                }
            }
        }
    }
}
