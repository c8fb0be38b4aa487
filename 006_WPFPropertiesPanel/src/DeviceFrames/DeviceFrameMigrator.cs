/*
 * Migrates device frame files into the current device frame folder from a source folder derived
 * from it, when the injected location check allows it. Migrate takes the destination from the path
 * provider and derives the source from it with MigrationPathModifier. It then hands both paths to
 * MigrateDeviceFrameFiles, which links every source file into the destination under the same file
 * name. Failures are logged and swallowed, so migration never throws to its caller.
 */
using System;
using System.IO;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Logging;
using SharedManagedTypes.UserDataMigration;
using SystemInterface.IO;
using WPFCommonFiles;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFrameMigrator : IUserDataMigrator
    {
        private readonly IDirectory _directory;
        private readonly IHardLink _hardLink;
        private readonly IDeviceFramePathProvider _deviceFramePathProvider;
        private readonly IErrorLogger _errorLogger;
        /// <summary>
        /// Decides from the source and destination paths whether migration runs at all; Migrate
        /// does nothing when it returns false.
        /// </summary>
        private readonly ShouldMigrateBasedOnLocationFunction _shouldMigrateBasedOnLocationFunc;

        public DeviceFrameMigrator(IDirectory directory, IHardLink hardLink, IDeviceFramePathProvider deviceFramePathProvider, IErrorLogger errorLogger, ShouldMigrateBasedOnLocationFunction shouldMigrateBasedOnLocationFunc)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _hardLink = hardLink ?? throw new ArgumentNullException(nameof(hardLink));
            _deviceFramePathProvider = deviceFramePathProvider ?? throw new ArgumentNullException(nameof(deviceFramePathProvider));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _shouldMigrateBasedOnLocationFunc = shouldMigrateBasedOnLocationFunc ?? throw new ArgumentNullException(nameof(shouldMigrateBasedOnLocationFunc));
        }
            
        public void Migrate()
        {
            var destinationPath = _deviceFramePathProvider.FilePath;
            var sourcePath = MigrationPathModifier.ReplaceMajorVersionInPath(destinationPath);

            if (_shouldMigrateBasedOnLocationFunc(sourcePath, destinationPath))
            {
                MigrateDeviceFrameFiles(sourcePath, destinationPath);
            }
        }

        private void MigrateDeviceFrameFiles(string sourcePath, string destinationPath)
        {
            try
            {
                // The destination is created first because each link is made inside it.
                _directory.CreateDirectory(destinationPath);
                var deviceFrameFiles = _directory.GetFiles(sourcePath);

                foreach (var deviceFrameFilePath in deviceFrameFiles)
                {
                    var newDeviceFrameFilePath = Path.Combine(destinationPath, Path.GetFileName(deviceFrameFilePath));
                    // Links are created rather than copies, so the destination entry refers to the
                    // same file data as the source. The new path comes first and the existing file
                    // second.
                    _hardLink.CreateHardLink(newDeviceFrameFilePath, deviceFrameFilePath);
                }
            }
            catch (Exception e)
            {
                // An exception on any file stops the loop. Files linked before it stay in the
                // destination, and the error is only logged, not rethrown.
                _errorLogger.LogError(NeverTranslateClass.NeverTranslate("There was a problem with trying to migrate device frames."));
                _errorLogger.LogException(e);
            }
        }
    }
}
