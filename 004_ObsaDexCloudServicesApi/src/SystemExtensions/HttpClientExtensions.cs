/*
 * Sends HTTP requests and returns Microsoft.Rest `HttpOperationResponse` objects with a typed
 * body. Both builders copy extra headers, add a bearer token from the optional provider, attach a
 * JSON or form body, send with an optional timeout, and read the response as text. A success
 * status gives a deserialized body, falling back to the raw string when `T` is string. Any other
 * status throws `HttpOperationException` carrying the request and response text. On success the
 * caller owns the request and response; on failure both are disposed.
 */
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.SystemExtensions
{
    using Microsoft.Rest;
    using System.Threading;

    public static class HttpClientExtensions
    {
        /// <summary>
        /// Public and mutable, so a change here affects every JSON body later sent through
        /// `AddRequestBody`. Null properties are left out of the output.
        /// </summary>
        public static JsonSerializerSettings SerializationSettings = new JsonSerializerSettings
        {
            Formatting = Newtonsoft.Json.Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>
        /// Returns the body as a string, which also works for bodies that are not valid JSON.
        /// </summary>
        public static async Task<HttpOperationResponse<string>> ExecuteRequestAsync(this HttpClient client, Uri requestUri, HttpMethod method, object serializableBody = null, IOauth2AccessTokenProvider accessTokenProvider = null, IList<(string, string)> additionalHeaders = null, TimeSpan? timeout = null)
        {
            return await client.ExecuteRequestAsync<string>(requestUri, method, serializableBody, accessTokenProvider, additionalHeaders, timeout).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Headers are added before authentication, so a bearer token from the provider replaces
        /// any `Authorization` entry in `additionalHeaders`.
        /// </summary>
        public static async Task<HttpOperationResponse<T>> ExecuteRequestAsync<T>(this HttpClient client, Uri requestUri, HttpMethod method, object serializableBody = null, IOauth2AccessTokenProvider accessTokenProvider = null, IList<(string, string)> additionalHeaders = null, TimeSpan? timeout = null)
        {
            HttpRequestMessage request = null;
            HttpResponseMessage response = null;
            try
            {
                request = new HttpRequestMessage(method, requestUri)
                    .AddAdditionalRequestHeaders(additionalHeaders);

                await AddAuthHeaderAsync(request, accessTokenProvider).ConfigureAwait(false);

                // Keeps the serialized text so a failure can report exactly what was sent.
                var requestContent = AddRequestBody(serializableBody, request);

                // Without a timeout the token never cancels. With one, cancellation makes
                // `SendAsync` throw, and the outer catch disposes the request and response.
                var cts = new CancellationTokenSource();
                if (timeout.HasValue)
                {
                    cts.CancelAfter(timeout.Value);
                }

                response = await client.SendAsync(request, cts.Token).ConfigureAwait(false);

                var result = new HttpOperationResponse<T>
                {
                    Request = request,
                    Response = response
                };

                // A response without content is treated as an empty body.
                var responseContent = response.Content != null
                    ? await response.Content.ReadAsStringAsync().ConfigureAwait(false)
                    : string.Empty;

                if (response.IsSuccessStatusCode)
                {
                    try
                    {
                        // A JSON string literal body such as `"abc"` becomes `abc`. Plain text
                        // such as `abc` throws `JsonException`, and is then kept verbatim when `T`
                        // is string.
                        result.Body = SafeJsonConvert.DeserializeObject<T>(responseContent);
                    }
                    catch (JsonException exception)
                    {
                        // If body is string, T should be string type for deserialization error
                        if (typeof(T) == typeof(string))
                        {
                            result.Body = (T)(object)responseContent;
                        }
                        else
                        {
                            // Thrown inside the outer try, so the outer catch still disposes the
                            // request and response.
                            throw new SerializationException("Unable to deserialize the response.", responseContent, exception);
                        }
                    }

                    // On success nothing is disposed here; the returned result owns the request
                    // and response, and the caller should dispose it.
                    return result;
                }

                // The wrappers copy the request and response text, so the exception stays readable
                // after the messages are disposed in the finally block.
                try
                {
                    throw new HttpOperationException($"Operation returned a failure status code '{response.StatusCode}'")
                    {
                        Request = new HttpRequestMessageWrapper(request, requestContent),
                        Response = new HttpResponseMessageWrapper(response, responseContent),
                    };
                }
                finally
                {
                    request.Dispose();
                    response?.Dispose();
                }
            }
            catch (Exception exception)
            {
                // The messages may already have been disposed by the inner finally block;
                // disposing an `HttpRequestMessage` or `HttpResponseMessage` again has no effect.
                request?.Dispose();
                response?.Dispose();

                throw exception;
            }
        }
        /// <summary>
        /// String-body variant of the form POST, used for the token endpoint.
        /// </summary>
        public static async Task<HttpOperationResponse<string>> ExecuteFormDataRequestAsync(
            this HttpClient client,
            Uri requestUri,
            IEnumerable<KeyValuePair<string, string>> formData,
            IOauth2AccessTokenProvider accessTokenProvider = null,
            IList<(string, string)> additionalHeaders = null,
            TimeSpan? timeout = null)
        {
            return await client
                .ExecuteFormDataRequestAsync<string>(requestUri, formData, accessTokenProvider, additionalHeaders, timeout)
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Same flow and ownership rules as `ExecuteRequestAsync&lt;T&gt;`, but always a POST with
        /// a form-urlencoded body.
        /// </summary>
        public static async Task<HttpOperationResponse<T>> ExecuteFormDataRequestAsync<T>(
            this HttpClient client,
            Uri requestUri,
            IEnumerable<KeyValuePair<string, string>> formData,
            IOauth2AccessTokenProvider accessTokenProvider = null,
            IList<(string, string)> additionalHeaders = null,
            TimeSpan? timeout = null
            )
        {
            HttpRequestMessage request = null;
            HttpResponseMessage response = null;
            try
            {
                request = new HttpRequestMessage(HttpMethod.Post, requestUri)
                    .AddAdditionalRequestHeaders(additionalHeaders);

                await AddAuthHeaderAsync(request, accessTokenProvider).ConfigureAwait(false);

                var requestContent = await AddRequestBodyAsync(formData, request).ConfigureAwait(false);

                var cts = new CancellationTokenSource();
                if (timeout.HasValue)
                {
                    cts.CancelAfter(timeout.Value);
                }

                response = await client.SendAsync(request, cts.Token).ConfigureAwait(false);

                var result = new HttpOperationResponse<T>
                {
                    Request = request,
                    Response = response
                };

                var responseContent = response.Content != null
                    ? await response.Content.ReadAsStringAsync().ConfigureAwait(false)
                    : string.Empty;

                if (response.IsSuccessStatusCode)
                {
                    try
                    {
                        result.Body = SafeJsonConvert.DeserializeObject<T>(responseContent);
                    }
                    catch (JsonException exception)
                    {
                        // If body is string, T should be string type for deserialization error
                        if (typeof(T) == typeof(string))
                        {
                            result.Body = (T)(object)responseContent;
                        }
                        else
                        {
                            throw new SerializationException("Unable to deserialize the response.", responseContent, exception);
                        }
                    }

                    return result;
                }
                try
                {
                    throw new HttpOperationException($"Operation returned a failure status code '{response.StatusCode}'")
                    {
                        Request = new HttpRequestMessageWrapper(request, requestContent),
                        Response = new HttpResponseMessageWrapper(response, responseContent),
                    };
                }
                finally
                {
                    request.Dispose();
                    response?.Dispose();
                }
            }
            catch (Exception exception)
            {
                request?.Dispose();
                response?.Dispose();

                throw exception;
            }
        }

        /// <summary>
        /// A header already on the request is removed before the new value is added, so in a list
        /// with `X-A: 1` then `X-A: 2` the value `2` wins. Names that are invalid for request
        /// headers, such as content headers, are rejected by `TryAddWithoutValidation` and skipped
        /// without error.
        /// </summary>
        private static HttpRequestMessage AddAdditionalRequestHeaders(this HttpRequestMessage request, IList<(string, string)> additionalHeaders)
        {
            if (additionalHeaders == null)
            {
                return request;
            }

            foreach (var header in additionalHeaders)
            {
                var key = header.Item1;
                var value = header.Item2;

                if (request.Headers.Contains(key))
                {
                    request.Headers.Remove(key);
                }

                request.Headers.TryAddWithoutValidation(key, value);
            }

            return request;
        }

        /// <summary>
        /// Asks the provider on every request, so its caching and refresh logic decides which token
        /// is sent.
        /// </summary>
        private static async Task AddAuthHeaderAsync(HttpRequestMessage request, IOauth2AccessTokenProvider accessTokenProvider)
        {
            if (accessTokenProvider != null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", (await accessTokenProvider.GetAccessTokenAsync().ConfigureAwait(false)).AccessToken);
            }
        }

        /// <summary>
        /// A null body leaves the request without content and returns null. Otherwise the body is
        /// sent as UTF-8 JSON with an explicit content type.
        /// </summary>
        private static string AddRequestBody(object serializableBody, HttpRequestMessage request)
        {
            string requestContent = null;
            if (serializableBody != null)
            {
                requestContent = SafeJsonConvert.SerializeObject(serializableBody, SerializationSettings);
                request.Content = new StringContent(requestContent, Encoding.UTF8);
                request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json; charset=utf-8");
            }
            return requestContent;
        }

        /// <summary>
        /// Reading the encoded form text back does not consume it, because the form content is
        /// buffered and can be read again when the request is sent.
        /// </summary>
        private static async Task<string> AddRequestBodyAsync(IEnumerable<KeyValuePair<string, string>> formData, HttpRequestMessage request)
        {

            FormUrlEncodedContent formDataToSend = new FormUrlEncodedContent(formData);
            request.Content = formDataToSend;
            request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");
            return await formDataToSend.ReadAsStringAsync().ConfigureAwait(false);
        }
    }
}
