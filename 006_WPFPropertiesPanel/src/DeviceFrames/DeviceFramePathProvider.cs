/*
 * Supplies the device frame directory as the product's local application data path followed by
 * DeviceFrames; the value is recomputed on every read of FilePath.
 */
using System;
using System.IO;
using WPFCommonFiles.Interfaces;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFramePathProvider : IDeviceFramePathProvider
    {
        private const string DeviceFrameFolderName = "DeviceFrames";

        public DeviceFramePathProvider(IProgramInfoGate programInfoGate)
        {
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
        }

        private readonly IProgramInfoGate _programInfoGate;

        public string FilePath => Path.Combine(_programInfoGate.GetProductLocalAppDataPath(), DeviceFrameFolderName);
    }
}
