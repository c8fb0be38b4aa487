/*
 * Binds the media matte effect settings (intensity, mode and ease-in/out) to the IPropertiesPanel.
 * MediaMatteMode wraps a MatteModes value as an int plus a localized name, so a list of modes can
 * feed the int Mode property. Each setter forwards a changed value to the panel. The update
 * methods set values and revert flags from host data, and the revert commands ask the panel to
 * reset one property or the whole effect.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Effects;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    ///     A basic wrapper for the properties we need from MatteMode.
    /// </summary>
    public class MediaMatteMode
    {
        private readonly MatteModes _matteMode;
        public MediaMatteMode(MatteModes matteMode)
        {
            _matteMode = matteMode;
        }

        /// <summary>
        ///     The MatteMode we represent.
        /// </summary>
        public int MatteMode => (int) _matteMode;

        /// <summary>
        ///     A human readable name for the MatteMode.
        /// </summary>
        public string DisplayName => ToDisplayName();

        /// <summary>
        /// Looks up the resource string for each known mode. Any other MatteModes value yields an
        /// empty string instead of throwing.
        /// </summary>
        private string ToDisplayName()
        {
            switch (_matteMode)
            {
                case MatteModes.Alpha:
                    return Resources.IDS_Matte_Alpha;
                case MatteModes.InvertAlpha:
                    return Resources.IDS_Matte_Alpha_Invert;
                case MatteModes.Luminosity:
                    return Resources.IDS_Matte_Luminosity;
                case MatteModes.InvertLuminosity:
                    return Resources.IDS_Matte_Luminosity_Invert;
                case MatteModes.None:
                    return Resources.IDS_Matte_None;
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Implements IHistoryFreezerProvider by exposing the injected HistoryFreezer.
    /// BypassableEffectViewModel and PropertiesExpander are built here rather than injected.
    /// </summary>
    public class MediaMatteViewModel : ViewModelBase, IMediaMatteViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IEffectModifier EffectModifier { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }

        public WPFPropertiesPanel.Presets.IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public IHistoryFreezer HistoryFreezer { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        private double _intensity;
        private bool _isIntensityRevertable;
        private int _mode;
        private bool _isModeRevertable;
        private double _easeIn;
        private double _easeOut;
        private ICommand _revertAllCommand;
        private ICommand _revertIntensityCommand;
        private ICommand _revertModeCommand;

        public MediaMatteViewModel(IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState, WPFPropertiesPanel.Presets.IPresetableEffectViewModel presetableEffectViewModel, IHistoryFreezer historyFreezer, IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider)
        {
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            // Bound to EffectType.MediaMatte and built over the same panel instance used by this
            // view model.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.MediaMatte);
            PropertiesExpander = new PropertiesExpander();

            // Only four modes are offered for selection. MatteModes.None has a display name but is
            // not in the list.
            MediaMatteModes = new List<MediaMatteMode>
            {
                new MediaMatteMode(MatteModes.Alpha),
                new MediaMatteMode(MatteModes.InvertAlpha),
                new MediaMatteMode(MatteModes.Luminosity),
                new MediaMatteMode(MatteModes.InvertLuminosity)
            };
        }

        /// <summary>
        /// Fixed at construction; the list never changes afterwards.
        /// </summary>
        public IEnumerable<MediaMatteMode> MediaMatteModes { get; }

        public double Intensity
        {
            get => _intensity;
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    // The slider value is divided by 100 before it is sent: 40 goes to the panel
                    // as 0.4. There is no IsReady check here.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.MediaMatteIntensity, (value / 100), _getPropertySetterProvider.GetPropertySetter(PropertyCategory.MediaMatte));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value);
        }

        public int Mode
        {
            get => _mode;
            set
            {
                if (SetProperty(ref _mode, value))
                {
                    // Sends the int taken from MediaMatteMode.MatteMode directly to the panel,
                    // with no conversion.
                    _propertiesPanel.ChangeEffectIntPropertyValue(PropertyType.MediaMatteModeValue, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.MediaMatte));
                }
            }
        }

        public bool IsModeRevertable
        {
            get => _isModeRevertable;
            set => SetProperty(ref _isModeRevertable, value);
        }

        public double EaseIn
        {
            get => _easeIn;
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    // Ease values use the panel's effect-specific ease calls rather than a
                    // property setter from the provider.
                    _propertiesPanel.ChangeEffectEaseIn(EffectType.MediaMatte, _easeIn);
                    // IsEaseInRevertable is computed on read, so it must be re-announced whenever
                    // EaseIn changes.
                    OnPropertyChanged(nameof(IsEaseInRevertable));
                }
            }
        }

        /// <summary>
        /// True once EaseIn differs from 0 by at least 1e-08.
        /// </summary>
        public bool IsEaseInRevertable => !IsAlmostTheSame(EaseIn, 0);

        public double EaseOut
        {
            get => _easeOut;
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    _propertiesPanel.ChangeEffectEaseOut(EffectType.MediaMatte, _easeOut);
                    OnPropertyChanged(nameof(IsEaseOutRevertable));
                }
            }
        }

        public bool IsEaseOutRevertable => !IsAlmostTheSame(EaseOut, 0);

        /// <summary>
        /// Compares within an absolute tolerance: 0.5 against 0 is different, while 1e-09 counts as
        /// 0.
        /// </summary>
        private bool IsAlmostTheSame(double value, double defaultValue)
        {
            return Math.Abs(value - defaultValue) < 1e-08;
        }


        /// <summary>
        /// Sets only the intensity and mode flags, each by membership in the host's list. The ease
        /// flags are computed from their values instead.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.MediaMatteIntensity);
            IsModeRevertable = revertableProperties.Contains(PropertyType.MediaMatteModeValue);
        }

        /// <summary>
        /// Assigning through the setters forwards changed ease values to the panel and refreshes
        /// their revert flags.
        /// </summary>
        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            EaseIn = args.MediaMatteEaseIn;
            EaseOut = args.MediaMatteEaseOut;
        }

        /// <summary>
        /// Resets intensity and mode in one RevertEffect call. Ease-in and ease-out are not
        /// included and have their own commands.
        /// </summary>
        private void RevertAll()
        {
            var properties = new List<PropertyType>
            {
                PropertyType.MediaMatteIntensity,
                PropertyType.MediaMatteModeValue
            };
            _propertiesPanel.RevertEffect(EffectType.MediaMatte, properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Shared by the single-property revert commands. It passes the property type with the
        /// provider's revert setter.
        /// </summary>
        private void RevertProperty(PropertyType propertyType)
        {
            _propertiesPanel.RevertPropertyValue(propertyType, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// This command and the other lazily created commands here are built with no can-execute
        /// predicate.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll));

        public ICommand RevertIntensityCommand => _revertIntensityCommand ?? (_revertIntensityCommand = new RelayCommand(() => RevertProperty(PropertyType.MediaMatteIntensity)));

        public ICommand RevertModeCommand => _revertModeCommand ?? (_revertModeCommand = new RelayCommand(() => RevertProperty(PropertyType.MediaMatteModeValue)));

        private ICommand _revertEaseInCommand;
        private ICommand _revertEaseOutCommand;

        /// <summary>
        /// Ease reverts go through the panel's ease-specific calls for EffectType.MediaMatte, not
        /// through RevertProperty.
        /// </summary>
        public ICommand RevertEaseInCommand => _revertEaseInCommand ?? (_revertEaseInCommand = new RelayCommand(() => _propertiesPanel.RevertEffectEaseIn(EffectType.MediaMatte)));

        public ICommand RevertEaseOutCommand => _revertEaseOutCommand ?? (_revertEaseOutCommand = new RelayCommand(() => _propertiesPanel.RevertEffectEaseOut(EffectType.MediaMatte)));

        public IPropertiesExpander PropertiesExpander { get; }
    }
}
