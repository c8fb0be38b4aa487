/*
 * Disposable uploader contract that uploads a file from its metadata using auth info and a server
 * environment, reports to an output listener and accepts cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using Environment = ObsaDex.WPF.Server.Environment;

namespace VideoReview
{
    public interface IUploader : IDisposable
    {
        Task<ObsaDexFile> UploadFileAsync(FileMetadata fileMetaData, OAuthAuthenticationInfo authInfo, Environment serverEnvironment, CancellationToken cancellationToken, IOutputListener listener);
    }
}
