/*
 * Wraps a metadata service over HTTP. Each call builds a URI under the versioned base, sends it
 * through the ExecuteRequestAsync extension on the HttpClient with the token provider, and returns
 * the deserialized body or nothing. Every method catches HttpOperationException and rethrows it as
 * a typed exception chosen by status code, with the response content as its message and the
 * original as the inner exception. The client and token provider are shared by all calls on an
 * instance.
 */
using Microsoft.Rest;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Apis.Exceptions;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class FileMetadataApi : IFileMetadataApi
	{
		private readonly IOauth2AccessTokenProvider _oauth2AccessTokenProvider;
		private readonly Uri _baseUri;

		private HttpClient _httpClient;
		/// <summary>
		/// The setter rejects null; the constructor assigns the field directly.
		/// </summary>
		public HttpClient HttpClient
		{
			get => _httpClient;
			set => _httpClient = value ?? throw new ArgumentNullException(nameof(value));
		}

		public FileMetadataApi(IOauth2AccessTokenProvider oauth2AccessTokenProvider, Uri metadataApiBaseUrl, HttpClient httpClient)
		{
			_oauth2AccessTokenProvider = oauth2AccessTokenProvider;
			_httpClient = httpClient;
			// The base URL's trailing slash decides the result: a base ending in /meta/ gives
			// /meta/api/v5/, while one ending in /meta drops that segment and gives /api/v5/. The
			// slash after v5 makes ids resolve as children, so id abc becomes /meta/api/v5/abc.
			_baseUri = new Uri(metadataApiBaseUrl, "api/v5/");
		}

		public async Task<MetadataResponse> GetAsync(string id)
		{
			var uri = new Uri(_baseUri, id);

			try
			{
				using (var response = await HttpClient.ExecuteRequestAsync<MetadataResponse>(uri, HttpMethod.Get, null, _oauth2AccessTokenProvider).ConfigureAwait(false))
				{
					return response.Body;
				}
			}
			catch (HttpOperationException ex)
			{
				// 401 maps to UnauthorizedException, 404 to IdNotFoundException, 403 to
				// ForbiddenException and 422 to RequestFormatException; any other status maps to
				// FileMetadataApiException. The other methods repeat this same table.
				switch (ex.Response.StatusCode)
				{
					case System.Net.HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(ex.Response.Content, ex);
					case System.Net.HttpStatusCode.NotFound:
						throw new IdNotFoundException(ex.Response.Content, ex);
					case System.Net.HttpStatusCode.Forbidden:
						throw new ForbiddenException(ex.Response.Content, ex);
					case (System.Net.HttpStatusCode)422:
						throw new Apis.Upload.RequestFormatException(ex.Response.Content, ex);
					default:
						throw new FileMetadataApiException(ex.Response.Content, ex);
				}
			}
		}

		public async Task<List<MetadataResponse>> GetAsync(IEnumerable<string> ids)
		{
			var uri = new Uri(_baseUri, "batchQuery");

			// Ids are sent as one comma-joined string, so ["a","b"] becomes "a,b", and an empty
			// sequence sends an empty string.
			var bundle = new
			{
				Ids = string.Join(",", ids)
			};

			try
			{
				using (var response = await HttpClient.ExecuteRequestAsync<List<MultipleMetadataResponse>>(uri, HttpMethod.Post, bundle, _oauth2AccessTokenProvider).ConfigureAwait(false))
				{
					// Items whose status is not Ok are dropped without error, so the list can be
					// shorter than the ids given and does not say which ids failed; order follows
					// the response.
					return response.Body.Where(r => r.StatusCode == BatchItemResultStatusEnum.Ok).Select(r => r.Result).ToList();
				}
			}
			catch (HttpOperationException ex)
			{
				switch (ex.Response.StatusCode)
				{
					case System.Net.HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(ex.Response.Content, ex);
					case System.Net.HttpStatusCode.NotFound:
						throw new IdNotFoundException(ex.Response.Content, ex);
					case System.Net.HttpStatusCode.Forbidden:
						throw new ForbiddenException(ex.Response.Content, ex);
					case (System.Net.HttpStatusCode)422:
						throw new Apis.Upload.RequestFormatException(ex.Response.Content, ex);
					default:
						throw new FileMetadataApiException(ex.Response.Content, ex);
				}
			}
		}

		/// <summary>
		/// Wraps the single entry in a list so both overloads share one request path and its
		/// token-provider check.
		/// </summary>
		public Task SetAsync(string id, MetadataEntry metadata)
		{
			return SetAsync(id, new List<MetadataEntry> { metadata });
		}

		public async Task SetAsync(string id, IEnumerable<MetadataEntry> metadata)
		{
			// Fails before any request when no token provider was given; the Get and Xmp calls do
			// not make this check.
			if (_oauth2AccessTokenProvider == null)
			{
				throw new InvalidOperationException("Set calls to Metadata API requires an AccessTokenProvider.");
			}

			// The entries go as the PUT body to the id's metadata path.
			var uri = new Uri(_baseUri, $"{id}/metadata");
			try
			{
				// The response is only disposed; success means no HttpOperationException was
				// thrown.
				using (await HttpClient.ExecuteRequestAsync(uri, HttpMethod.Put, metadata, _oauth2AccessTokenProvider).ConfigureAwait(false))
				{
				}
			}
			catch (HttpOperationException ex)
			{
				switch (ex.Response.StatusCode)
				{
					case System.Net.HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(ex.Response.Content, ex);
					case System.Net.HttpStatusCode.NotFound:
						throw new IdNotFoundException(ex.Response.Content, ex);
					case System.Net.HttpStatusCode.Forbidden:
						throw new ForbiddenException(ex.Response.Content, ex);
					case (System.Net.HttpStatusCode)422:
						throw new Apis.Upload.RequestFormatException(ex.Response.Content, ex);
					default:
						throw new FileMetadataApiException(ex.Response.Content, ex);
				}
			}
		}

		public async Task UpdateFromXmpAsync(string id, string xmpId)
		{
			var uri = new Uri(_baseUri, $"{id}/xmp");

			var bundle = new 
			{
				XmpFileId = xmpId
			};

			try
			{
				// The body is typed as a batch list but is disposed without being read.
				using (var response = await HttpClient.ExecuteRequestAsync<List<MultipleMetadataResponse>>(uri, HttpMethod.Put, bundle, _oauth2AccessTokenProvider).ConfigureAwait(false))
				{
				}
			}
			catch (HttpOperationException ex)
			{
				switch (ex.Response.StatusCode)
				{
					case System.Net.HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(ex.Response.Content, ex);
					case System.Net.HttpStatusCode.NotFound:
						throw new IdNotFoundException(ex.Response.Content, ex);
					case System.Net.HttpStatusCode.Forbidden:
						throw new ForbiddenException(ex.Response.Content, ex);
					case (System.Net.HttpStatusCode)422:
						throw new Apis.Upload.RequestFormatException(ex.Response.Content, ex);
					default:
						throw new FileMetadataApiException(ex.Response.Content, ex);
				}
			}
		}
	}
}
