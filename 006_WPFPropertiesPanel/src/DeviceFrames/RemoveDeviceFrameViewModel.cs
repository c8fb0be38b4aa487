/*
 * Drives the dialog for deleting device frame files. It copies each DeviceFrameViewModel into a
 * RemovableDeviceFrame when constructed and enables the Remove button once any entry is selected.
 * On Remove it asks for confirmation, deletes each selected file by its full path and then closes
 * through the base handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using SystemInterface.IO;
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.DeviceFrames
{
    /// <summary>
    /// Holds a fixed copy of one frame's name, path and removable flag; only IsSelected can change
    /// after construction.
    /// </summary>
    public class RemovableDeviceFrame
    {
        public bool IsSelected { get; set; }

        public string Name { get; private set; }

        public string FullPath { get; private set; }

        public bool IsRemovable { get; private set; }

        public RemovableDeviceFrame(string name, string fullPath, bool isRemovable)
        {
            Name = name;
            FullPath = fullPath;
            IsRemovable = isRemovable;
        }

        /// <summary>
        /// Removable frames show their plain name; other frames have the name inserted into the
        /// IDS_In_Use resource format.
        /// </summary>
        public string DisplayName => IsRemovable ? Name : string.Format(Resources.IDS_In_Use, Name);
    }

    public class RemoveDeviceFrameViewModel : ReusableDialogViewModel
    {
        private readonly IFile _file;
        private readonly IDeviceFrameDialogDisplayer _deviceFrameDialogDisplayer;

        public ObservableCollection<RemovableDeviceFrame> RemovableDeviceFrames
        {
            get => _removableDeviceFrames;
            set => SetProperty(ref _removableDeviceFrames, value);
        }

        public ICommand RemoveDeviceFramesCommand { get; set; }

        public RemoveDeviceFrameViewModel(IFile file, IDeviceFrameDialogDisplayer deviceFrameDialogDisplayer, IEnumerable<DeviceFrameViewModel> deviceFrames)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _deviceFrameDialogDisplayer = deviceFrameDialogDisplayer ?? throw new ArgumentNullException(nameof(deviceFrameDialogDisplayer));
            HeaderText = Resources.IDS_Remove_Device_Frames;
            PrimaryButtonText = Resources.IDS_Remove;
            SecondaryButtonText = Resources.IDS_Cancel;
            BuildRemovableDeviceFrames(deviceFrames);
        }

        /// <summary>
        /// Initialised at declaration because the constructor fills it through the
        /// RemovableDeviceFrames getter before anything else assigns it.
        /// </summary>
        private ObservableCollection<RemovableDeviceFrame> _removableDeviceFrames = new ObservableCollection<RemovableDeviceFrame>();

        protected override bool PrimaryButtonCanClick()
        {
            // With nothing selected, the Remove button stays disabled.
            return RemovableDeviceFrames.Any(rdf => rdf.IsSelected);
        }

        protected override void PrimaryButtonHandler()
        {
            // Declining the confirmation returns without deleting anything or calling the base
            // handler, leaving the dialog as it was.
            if (!_deviceFrameDialogDisplayer.ShowRemoveDeviceFrameConfirmationDialog())
            {
                return;
            }
            
            // Selection alone decides what is deleted. If a Delete throws, the loop stops before
            // the remaining files and the base handler is never reached.
            var deviceFramesThatCanBeRemoved = RemovableDeviceFrames.Where(rdf => rdf.IsSelected);
            foreach (var deviceFrame in deviceFramesThatCanBeRemoved)
            {
                _file.Delete(deviceFrame.FullPath);
            }

            base.PrimaryButtonHandler();
        }

        private void BuildRemovableDeviceFrames(IEnumerable<DeviceFrameViewModel> deviceFrames)
        {
            foreach (var deviceFrame in deviceFrames)
            {
                RemovableDeviceFrames.Add(new RemovableDeviceFrame(deviceFrame.Name, deviceFrame.Source,deviceFrame.IsRemovable));
            }
        }
    }
}
