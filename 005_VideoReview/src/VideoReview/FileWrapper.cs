/*
 * Exposes the file system through IFile. Both methods run synchronously and return
 * already-completed tasks, and the stream from OpenReadAsync is left for the caller to dispose.
 */
using System.IO;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.SystemWrapper;

namespace VideoReview
{
    public class FileWrapper : IFile
    {
        public Task<bool> ExistsAsync(string filePath)
        {
            return Task.FromResult(File.Exists(filePath));
        }

        public Task<Stream> OpenReadAsync(string filePath)
        {
            return Task.FromResult((Stream)File.OpenRead(filePath));
        }
    }
}
