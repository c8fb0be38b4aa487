/*
 * Builds the list of device frame view models shown to the user from the .mp4 files in the default
 * and downloaded device frame folders. The folder list is fixed when the populator is constructed.
 * Each call to PopulateDeviceFrames skips folders that do not exist and asks the properties panel
 * to cache each file's metadata, dropping files it rejects. It then names each frame from that
 * metadata in the current UI language.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SystemInterface.IO;
using WPFCommonFiles.Interfaces;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFramePopulator : IDeviceFramePopulator
    {
        public DeviceFramePopulator(IDirectory directory, IPropertiesPanel propertiesPanel, IProgramInfoGate programInfoGate)
        {
            _directory = directory ?? throw new System.ArgumentNullException(nameof(directory));
            _propertiesPanel = propertiesPanel ?? throw new System.ArgumentNullException(nameof(propertiesPanel));
            _programInfoGate = programInfoGate ?? throw new System.ArgumentNullException(nameof(programInfoGate));
            BuildDeviceFrameValidDirectoriesArray();
        }

        /// <summary>
        /// Order matters: default frames come first in the populated list, then downloaded ones.
        /// The folders are read only once here, so later changes to what the program info gate
        /// returns are not picked up.
        /// </summary>
        private void BuildDeviceFrameValidDirectoriesArray()
        {
            _deviceFrameDirectories = new List<string>()
            {
                _programInfoGate.GetDeviceFrameFolder()
            };
            _deviceFrameDirectories.Add(_programInfoGate.GetDownloadedDeviceFrameFolder());
        }

        public List<DeviceFrameViewModel> PopulateDeviceFrames()
        {
            var deviceFrameViewModels = new List<DeviceFrameViewModel>();
            foreach (var deviceFrameDirectory in _deviceFrameDirectories)
            {
                // Either folder may be absent, for instance before anything has been imported, and
                // a missing folder contributes no frames instead of throwing.
                if (!_directory.Exists(deviceFrameDirectory))
                {
                    continue;
                }
                deviceFrameViewModels.AddRange(Populate(deviceFrameDirectory));
            }

            return deviceFrameViewModels;
        }

        private List<DeviceFrameViewModel> Populate(string deviceFrameDirectory)
        {
            var deviceFrameViewModels = new List<DeviceFrameViewModel>();
            // Plain string equality with the default folder path marks the frame as a built-in
            // one. IsRemovable is not set here and keeps its default false.
            var isDefaultDeviceFrame = deviceFrameDirectory == _programInfoGate.GetDeviceFrameFolder();
            var deviceFramesInDirectory = _directory.GetFiles(deviceFrameDirectory, mp4FileExtension);
            foreach (var deviceFrameFile in deviceFramesInDirectory)
            {
                // The file name is passed as the key and the full path as the source. A false
                // return means the metadata could not be cached, and the file is left out of the
                // list.
                if (!_propertiesPanel.CacheDeviceFrameMetaDataForFile(Path.GetFileName(deviceFrameFile), deviceFrameFile))
                {
                    continue;
                }

                var name = GetDeviceFrameNameForCurrentCulture(deviceFrameFile);

                var deviceFrameViewModel = new DeviceFrameViewModel
                {
                    Name = name,
                    Source = deviceFrameFile,
                    IsDefaultDeviceFrame = isDefaultDeviceFrame
                };
                deviceFrameViewModels.Add(deviceFrameViewModel);
            }

            return deviceFrameViewModels;
        }

        private string GetDeviceFrameNameForCurrentCulture(string deviceFramePathOnDisk)
        {
            // The UI culture name must match a dictionary key exactly: "de-DE" finds "DEU:", while
            // "de-AT" finds nothing and the frame gets an empty name rather than a fallback
            // language.
            var currentLanguageUI = Thread.CurrentThread.CurrentUICulture.Name;
            SupportedDeviceFrameLanguages.CulturePrefixToMetadataPrefixDictionary.TryGetValue(currentLanguageUI,
                out var deviceFrameMetadataPrefix);

            if (string.IsNullOrEmpty(deviceFrameMetadataPrefix))
            {
                return string.Empty;
            }

            return _propertiesPanel.GetDeviceFrameDisplayName(deviceFrameMetadataPrefix, deviceFramePathOnDisk);
        }

        private List<string> _deviceFrameDirectories;
        private const string mp4FileExtension = "*.mp4";
        private readonly IDirectory _directory;
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IProgramInfoGate _programInfoGate;
    }
}
