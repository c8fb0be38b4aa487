// Stand-in for the SystemWrapper library's file-system interfaces (SystemInterface.IO), which is
// not served here: the members that the parts call, passed on to System.IO.
namespace SystemInterface.IO
{
    using System.IO;

    public interface IFile
    {
        bool Exists(string path);

        void Copy(string sourceFileName, string destFileName);

        void Delete(string path);

        void Move(string sourceFileName, string destFileName);
    }

    public interface IDirectory
    {
        bool Exists(string path);

        DirectoryInfo CreateDirectory(string path);

        void Delete(string path, bool recursive);

        string[] GetFiles(string path);

        string[] GetFiles(string path, string searchPattern);
    }

    public class FileWrap : IFile
    {
        public bool Exists(string path) => File.Exists(path);

        public void Copy(string sourceFileName, string destFileName) => File.Copy(sourceFileName, destFileName);

        public void Delete(string path) => File.Delete(path);

        public void Move(string sourceFileName, string destFileName) => File.Move(sourceFileName, destFileName);
    }

    public class DirectoryWrap : IDirectory
    {
        public bool Exists(string path) => Directory.Exists(path);

        public DirectoryInfo CreateDirectory(string path) => Directory.CreateDirectory(path);

        public void Delete(string path, bool recursive) => Directory.Delete(path, recursive);

        public string[] GetFiles(string path) => Directory.GetFiles(path);

        public string[] GetFiles(string path, string searchPattern) => Directory.GetFiles(path, searchPattern);
    }
}

namespace SystemInterface.IO.Compression
{
    using System.IO.Compression;

    public interface IZipFile
    {
        void ExtractToDirectory(string sourceArchiveFileName, string destinationDirectoryName);
    }

    public class ZipFileWrap : IZipFile
    {
        public void ExtractToDirectory(string sourceArchiveFileName, string destinationDirectoryName) =>
            ZipFile.ExtractToDirectory(sourceArchiveFileName, destinationDirectoryName);
    }
}
