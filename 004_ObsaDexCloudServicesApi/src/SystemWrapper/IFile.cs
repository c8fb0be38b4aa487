namespace ObsaDex.CloudServices.Api.SystemWrapper
{
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// The file system calls an uploader needs: whether a file is there, and reading it.
    /// </summary>
    public interface IFile
    {
        Task<bool> ExistsAsync(string filePath);
        Task<Stream> OpenReadAsync(string filePath);
    }
}
