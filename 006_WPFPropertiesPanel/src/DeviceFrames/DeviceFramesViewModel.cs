/*
 * Backs the device frame section. It loads the available frames from a populator, tracks the
 * selected frame, and sends each new non-null selection to the properties panel as a file name and
 * a display name. After an import, ImportFinished may show a result message. On success it reloads
 * the list and, if the selection is missing, tries to reselect a frame by the last known name. A
 * selection counts as missing when none is set and the selection is not indeterminate. Removal is
 * offered only when an imported frame exists. Frames in use on the timeline are marked as not
 * removable before the removal dialog opens.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFramesViewModel : ViewModelBase, IDeviceFramesViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IDeviceFramePopulator _deviceFramePopulator;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IDeviceFrameDialogDisplayer _deviceFrameDialogDisplayer;
        private readonly IDeviceFrameImporter _deviceFrameImporter;
        private readonly WPFCommonFiles.Extensibility.Dialogs.IDialogDisplayer _dialogDisplayer;

        public ITimelineSelectionState TimelineSelectionState { get; }
        public IEffectModifier EffectModifier { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        private ObservableCollection<DeviceFrameViewModel> _deviceFrameCollection;
        /// <summary>
        /// Set by SetLastDeviceFrameName; TryToRecoverMissingDeviceFrame compares it with each
        /// frame's Name, not with its Source.
        /// </summary>
        private string _lastKnownSource;
        private DeviceFrameViewModel _selectedDeviceFrame;
        private bool _shouldShowRevertDeviceFrameType;
        private bool _isDeviceFrameTypeIndeterminate;
        private ICommand _setSelectedDeviceFrameCommand;
        private ICommand _revertDeviceFrameCommand;
        private ICommand _downloadMoreDeviceFramesCommand;
        private ICommand _LaunchLearnMoreUrlCommand;

        public DeviceFramesViewModel(IPropertiesPanel propertiesPanel,
            IDeviceFramePopulator deviceFramePopulator,
            IGetPropertySetterProvider getPropertySetter,
            ITimelineSelectionState timelineSelectionState,
            IEffectModifier effectModifier,
            IUrlLauncherGate urlLauncherGate,
            IDeviceFrameDialogDisplayer deviceFrameDialogDisplayer,
            IDeviceFrameImporter deviceFrameImporter,
            WPFCommonFiles.Extensibility.Dialogs.IDialogDisplayer dialogDisplayer,
            IPresetableEffectViewModel presetableEffectViewModel) 
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _deviceFramePopulator = deviceFramePopulator ?? throw new ArgumentNullException(nameof(deviceFramePopulator));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _deviceFrameDialogDisplayer = deviceFrameDialogDisplayer ?? throw new ArgumentNullException(nameof(deviceFrameDialogDisplayer));
            _deviceFrameImporter = deviceFrameImporter ?? throw new ArgumentNullException(nameof(deviceFrameImporter));
            _dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
            _deviceFrameImporter.ImportFinished += _deviceFrameImporter_ImportFinished;
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            // Built eagerly, unlike the other commands, and its enabled state comes from
            // CanRemoveDeviceFrames.
            RemoveDeviceFramesCommand = new RelayCommand(RemoveDeviceFrames, CanRemoveDeviceFrames);
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.DeviceFrame);
            PropertiesExpander = new PropertiesExpander();
        }

        private void _deviceFrameImporter_ImportFinished(object sender, ImportFinishedEventArgs importFinishedArgs)
        {
            // The message flag is checked apart from Success, so a failed import can still report
            // its error before the early return.
            if (importFinishedArgs.ShowImportResultMessage)
            {
                ShowImportResultMessage(importFinishedArgs.FromAssetStore, importFinishedArgs.Success,
                    importFinishedArgs.Error, importFinishedArgs.Message);
            }

            // A failed import leaves the current list and selection untouched.
            if (!importFinishedArgs.Success)
            {
                return;
            }

            // The list is reloaded first so that the recovery lookup can find a frame that was
            // just imported.
            PopulateDeviceFrames();
            if (ContainsMissingSource)
            {
                TryToRecoverMissingDeviceFrame();
            }
        }

        private void ShowImportResultMessage(bool fromAssetStore, bool success, bool error, string message)
        {
            // A successful import from the asset store shows no message. A successful local import
            // and every failure do show one.
            if (fromAssetStore && success)
            {
                return;
            }

            if (success)
            {
                _dialogDisplayer.DisplayMessageBox("ObsaDex Camtasia", message, MessageBoxImage.Information);
            }
            else
            {
                // The icon depends on the error flag: for example, Success false with Error false
                // shows a warning, and with Error true shows an error.
                _dialogDisplayer.DisplayMessageBox(
                    "ObsaDex Camtasia",
                    message,
                    error ? MessageBoxImage.Error : MessageBoxImage.Warning);
            }
        }

        public ObservableCollection<DeviceFrameViewModel> DeviceFrameCollection
        {
            get
            {
                return _deviceFrameCollection;
            }
            set
            {
                SetProperty(ref _deviceFrameCollection, value, nameof(DeviceFrameCollection));
            }
        }

        /// <summary>
        /// True when nothing is selected and the selection is not mixed, for example after
        /// SetDeviceFrame finds no matching file name. The setters of SelectedDeviceFrame and
        /// IsDeviceFrameTypeIndeterminate raise the change for this computed value.
        /// </summary>
        public bool ContainsMissingSource => (SelectedDeviceFrame == null) && !IsDeviceFrameTypeIndeterminate;

        public string LastKnownSource
        {
            get
            {
                return _lastKnownSource;
            }
            set
            {
                SetProperty(ref _lastKnownSource, value, nameof(LastKnownSource));
            }
        }

        public DeviceFrameViewModel SelectedDeviceFrame
        {
            get
            {
                return _selectedDeviceFrame;
            }
            set
            {
                // Only a changed, non-null selection reaches the panel. Clearing the selection to
                // null sends nothing but still refreshes ContainsMissingSource.
                if (SetProperty(ref _selectedDeviceFrame, value, nameof(SelectedDeviceFrame)))
                {
                    if (SelectedDeviceFrame != null)
                    {
                        // The panel receives only the file-name part of Source; for example, a
                        // Source of frames/phone.mp4 sends phone.mp4.
                        _propertiesPanel.ChangeDeviceFrame(Path.GetFileName(SelectedDeviceFrame.Source), SelectedDeviceFrame.Name);
                    }

                    OnPropertyChanged(nameof(ContainsMissingSource));
                }
            }
        }

        public bool ShouldShowRevertDeviceFrameType
        {
            get
            {
                return _shouldShowRevertDeviceFrameType;
            }
            set
            {
                SetProperty(ref _shouldShowRevertDeviceFrameType, value, nameof(ShouldShowRevertDeviceFrameType));
            }
        }

        public bool IsDeviceFrameTypeIndeterminate
        {
            get
            {
                return _isDeviceFrameTypeIndeterminate;
            }
            set
            {
                // Unlike the other setters, the steps below run even when the value is unchanged.
                SetProperty(ref _isDeviceFrameTypeIndeterminate, value, nameof(IsDeviceFrameTypeIndeterminate));

                if (value)
                {
                    // This clears the selection without telling the panel, because the selection
                    // setter skips null values.
                    SelectedDeviceFrame = null;
                }

                OnPropertyChanged(nameof(ContainsMissingSource));
            }
        }

        public ICommand SetSelectedDeviceFrameCommand => 
            _setSelectedDeviceFrameCommand ?? (_setSelectedDeviceFrameCommand = new RelayCommand<string>(SetSelectedDeviceFrame, x => true));

        public ICommand RevertDeviceFrameCommand => 
            _revertDeviceFrameCommand ?? (_revertDeviceFrameCommand = new RelayCommand(RevertDeviceFrame, () => true));

        public ICommand DownloadMoreDeviceFramesCommand => 
            _downloadMoreDeviceFramesCommand ?? (_downloadMoreDeviceFramesCommand = new RelayCommand(DownloadMoreDeviceFrames, () => true));

        public ICommand RemoveDeviceFramesCommand { get; }

        /// <summary>
        /// Looks the frame up by display name. An unknown name, or a list that has not been loaded,
        /// leaves the current selection as it is.
        /// </summary>
        public void SetSelectedDeviceFrame(string deviceFrameName)
        {
            DeviceFrameViewModel deviceFrame = GetDeviceFrameFromName(deviceFrameName);
            if (deviceFrame != null)
            {
                SelectedDeviceFrame = deviceFrame;
            }
        }

        public DeviceFrameViewModel GetDeviceFrameFromName(string deviceFrameName)
        {
            return DeviceFrameCollection?.FirstOrDefault(item => item.Name == deviceFrameName);
        }

        public DeviceFrameViewModel GetDeviceFrameFromSourceFileName(string deviceFrameVideoPath)
        {
            // Only file names are compared, so when two frames in different folders share a file
            // name, the first one in the list wins.
            return DeviceFrameCollection?.FirstOrDefault(item => Path.GetFileName(item.Source) == deviceFrameVideoPath);
        }

        /// <summary>
        /// Unlike SetSelectedDeviceFrame, a name with no match sets the selection to null, which
        /// makes ContainsMissingSource true unless the selection is indeterminate.
        /// </summary>
        public void SetDeviceFrame(string deviceFrameNameInModel)
        {
            SelectedDeviceFrame = GetDeviceFrameFromSourceFileName(deviceFrameNameInModel);
        }

        public void PopulateDeviceFrames()
        {
            try
            {
                // The whole collection is replaced and the selection is not re-resolved here. If
                // this line throws ArgumentException, the old collection and its commands stay in
                // place.
                DeviceFrameCollection = new ObservableCollection<DeviceFrameViewModel>(_deviceFramePopulator.PopulateDeviceFrames());
                // Gives each frame the shared select command, which looks a frame up by name and
                // selects it.
                SetDeviceFrameCommand();
            }
            catch (ArgumentException)
            {
            }
        }

        public void Initialize()
        {
            PopulateDeviceFrames();
        }

        private void TryToRecoverMissingDeviceFrame()
        {
            // Matches LastKnownSource against frame names. Nothing happens when the list is null
            // or no frame has that name.
            var foundSource = DeviceFrameCollection?.FirstOrDefault(dfc => dfc.Name == LastKnownSource);
            if (foundSource != null)
            {
                SelectedDeviceFrame = foundSource;
            }
        }

        private void SetDeviceFrameCommand()
        {
            if (DeviceFrameCollection is null)
            {
                return;
            }

            foreach (DeviceFrameViewModel deviceFrame in DeviceFrameCollection)
            {
                deviceFrame.SetDeviceFrameCommand = SetSelectedDeviceFrameCommand;
            }
        }

        public void RevertDeviceFrame()
        {
            var propertiesToRevert = new List<PropertyType>() { PropertyType.DeviceFrameType };
            // Reverts only the frame type, through the same effect-level revert call that the
            // other effect panels use.
            _propertiesPanel.RevertEffect(EffectType.DeviceFrame, propertiesToRevert, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public void UpdateDeviceFrameRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // The revert option shows only if the frame type is in the sequence, so an empty
            // sequence hides it.
            ShouldShowRevertDeviceFrameType = revertableProperties.Contains(PropertyType.DeviceFrameType);
        }

        private void DownloadMoreDeviceFrames()
        {
            _urlLauncherGate.LaunchDownloadMoreDeviceFrames();
        }

        /// <summary>
        /// Built-in frames cannot be removed, so the command is enabled only when at least one
        /// imported frame exists. A null collection leaves the command disabled.
        /// </summary>
        public bool CanRemoveDeviceFrames()
        {
            return DeviceFrameCollection?.Any(df => !df.IsDefaultDeviceFrame) == true;
        }

        public void RemoveDeviceFrames()
        {
            // A frame whose file name appears in this timeline list is marked as not removable
            // before the dialog shows it.
            List<string> usedDeviceFrames = _propertiesPanel.GetDeviceFramesOnTimeline();
            foreach (DeviceFrameViewModel device in DeviceFrameCollection)
            {
                device.IsRemovable = !usedDeviceFrames.Contains(Path.GetFileName(device.Source));
            }

            // The dialog receives only imported frames, and the list is reloaded only when the
            // dialog returns true.
            if (_deviceFrameDialogDisplayer.ShowRemoveDeviceFramesDialog(DeviceFrameCollection.Where(dfc => !dfc.IsDefaultDeviceFrame)))
            {
                PopulateDeviceFrames();
            }
        }

        private void LaunchLearnMoreUrl()
        {
            _urlLauncherGate.LaunchMissingDeviceFrameLearnMore();
        }

        /// <summary>
        /// Only records the name; the next successful import with a missing selection uses it for
        /// recovery.
        /// </summary>
        public void SetLastDeviceFrameName(string lastDeviceFrameName)
        {
            LastKnownSource = lastDeviceFrameName;
        }

        public ICommand LaunchLearnMoreUrlCommand => 
            _LaunchLearnMoreUrlCommand ?? (_LaunchLearnMoreUrlCommand = new RelayCommand(LaunchLearnMoreUrl, () => true));
    }
}
