/*
 * Reads the whole output file into memory, asks the storage client for a new upload, sends the
 * bytes as PUTs of at most 256 KiB, then completes the upload and returns its id and content URL.
 * The factory builds the token provider and storage client on the request helper's HttpClient,
 * while the ranged PUTs go through the helper itself, which is given a token from the provider
 * before each piece. If completion throws MissingChunksException carrying a chunk list, only those
 * chunks are resent and completion is tried a second time; any failure of that second try
 * propagates.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemWrapper;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using OutputWebUtils;
using Environment = ObsaDex.WPF.Server.Environment;

namespace VideoReview
{
    /// <summary>
    /// Uploads the output file to storage: a new upload, its bytes PUT in ranges, then completed.
    /// Ranges that storage reports missing on completion are sent once more.
    /// </summary>
    public class VideoReviewUploader : IUploader
    {
        /// <summary>
        /// Largest piece per PUT is 262144 bytes; a 600000-byte file goes as 262144, 262144 and
        /// 75712 bytes.
        /// </summary>
        private const int RangeSize = 256 * 1024;

        private readonly ICloudServicesObjectFactory _cloudServicesObjectFactory;
        private readonly IRequestHelper _requestHelper;
        private readonly IFile _file;

        public VideoReviewUploader(ICloudServicesObjectFactory cloudServicesObjectFactory, IRequestHelper requestHelper, IFile file)
        {
            _cloudServicesObjectFactory = cloudServicesObjectFactory;
            _requestHelper = requestHelper;
            _file = file;
        }

        public async Task<ObsaDexFile> UploadFileAsync(FileMetadata fileMetaData, OAuthAuthenticationInfo authInfo, Environment serverEnvironment, CancellationToken cancellationToken, IOutputListener listener)
        {
            // A missing file stops the upload before any request is made.
            if (!await _file.ExistsAsync(fileMetaData.FilePath).ConfigureAwait(false))
            {
                throw new FileNotFoundException("The output file is not there.", fileMetaData.FilePath);
            }

            byte[] bytes;
            // The whole file is kept in memory because chunks reported missing at completion are
            // resent from the same bytes.
            using (var stream = await _file.OpenReadAsync(fileMetaData.FilePath).ConfigureAwait(false))
            using (var buffer = new MemoryStream())
            {
                await stream.CopyToAsync(buffer).ConfigureAwait(false);
                bytes = buffer.ToArray();
            }

            var httpClient = _requestHelper.GetHttpClient();
            var tokenProvider = _cloudServicesObjectFactory.CreateExistingTokenPairAccessTokenProvider(httpClient, authInfo);
            var storageClient = _cloudServicesObjectFactory.CreateStorageClient(httpClient, tokenProvider, serverEnvironment);

            // Cancellation is checked only here and before each piece; no request is handed the
            // token, so one already in flight runs on.
            cancellationToken.ThrowIfCancellationRequested();
            var upload = await storageClient.CreateUploadAsync(new NewUploadDetails(Path.GetFileName(fileMetaData.FilePath))).ConfigureAwait(false);

            var whole = new ChunkMetadata { Offset = 0, Length = bytes.Length };
            // The whole file is sent as one range, which SendRangesAsync cuts into pieces.
            await SendRangesAsync(upload.FileUri, bytes, new[] { whole }, tokenProvider, cancellationToken, listener).ConfigureAwait(false);

            MetadataResponse uploaded;
            try
            {
                uploaded = await storageClient.CompleteUploadAsync(upload.FileId).ConfigureAwait(false);
            }
            catch (MissingChunksException missingChunks) when (missingChunks.MissingChunks != null)
            {
                // Only the reported chunks are resent; the exception filter lets a
                // MissingChunksException without a list propagate.
                await SendRangesAsync(upload.FileUri, bytes, missingChunks.MissingChunks, tokenProvider, cancellationToken, listener).ConfigureAwait(false);
                uploaded = await storageClient.CompleteUploadAsync(upload.FileId).ConfigureAwait(false);
            }

            // ContentUrl stays null when storage returns none.
            return new ObsaDexFile { Id = uploaded.Id, ContentUrl = uploaded.ContentUrl?.ToString() };
        }

        private async Task SendRangesAsync(string uploadUri, byte[] bytes, System.Collections.Generic.IEnumerable<ChunkMetadata> ranges, IOauth2AccessTokenProvider tokenProvider, CancellationToken cancellationToken, IOutputListener listener)
        {
            foreach (var range in ranges)
            {
                for (var from = range.Offset; from < range.Offset + range.Length; from += RangeSize)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // The last piece of a range is shorter: for a range at offset 0 with length
                    // 300000, the second piece starts at 262144 and has 37856 bytes.
                    var length = (int)Math.Min(RangeSize, range.Offset + range.Length - from);
                    var piece = new byte[length];
                    Array.Copy(bytes, from, piece, 0, length);

                    // The token is fetched from the provider for every piece, not once per upload.
                    _requestHelper.AuthenticateRequests((await tokenProvider.GetAccessTokenAsync().ConfigureAwait(false)).AccessToken);
                    // Total is always the whole file length, even when a missing chunk is resent.
                    await _requestHelper.SendPutRequestAsync(uploadUri, piece, from, from + length - 1, bytes.Length).ConfigureAwait(false);
                    // Progress is the end of this piece over the file length, so resent chunks
                    // report earlier fractions again; an empty file sends no piece and reports
                    // nothing.
                    listener?.ReportProgress((double)(from + length) / bytes.Length);
                }
            }
        }

        /// <summary>
        /// Disposing the uploader disposes the request helper it was given.
        /// </summary>
        public void Dispose()
        {
            _requestHelper.Dispose();
        }
    }
}
