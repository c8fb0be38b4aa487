/*
 * Holds the editable settings of the right-click settings cursor effect and forwards each change
 * to the properties panel through the cursor-effect property setter. Each value setter stores its
 * field and converts the value to the panel's scale. It sends the value only when SetProperty
 * reports a change. The matching Is...Revertable flags are local state that
 * UpdateRevertableProperties refreshes from a list supplied by the caller. Revert commands go back
 * to the panel with the revert setter, either per property or for the whole effect through
 * RevertAll.
 */
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Theming.Colors;
using WPFCommonFiles.AttachedProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    /// <summary>
    /// Every injected dependency must be non-null, or the constructor throws ArgumentNullException.
    /// The bypass view model is built here for the right-click settings effect type and uses the
    /// same panel instance as the value setters.
    /// </summary>
    public class RightClickScopeViewModel : ViewModelBase, IRightClickScopeViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// These injected services are only stored and exposed; nothing in this class calls them.
        /// </summary>
        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Starts true and is never sent to the panel; only this view model holds it.
        /// </summary>
        private bool _shouldShowColorSwatch = true;

        public RightClickScopeViewModel(
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IColorPickerStateViewModel colorPickerStateViewModel,
            IHistoryFreezer historyFreezer,
            IPresetableEffectViewModel presetableEffectViewModel
        )
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, InteropDependencies.Effects.EffectType.eEffectType_RightClickSettings);
            PropertiesExpander = new PropertiesExpander();
        }

        private Color _color;
        public Color Color
        {
            get { return _color; }
            set
            {
                if (SetProperty(ref _color, value))
                {
                    // Each channel byte is scaled from 0–255 to 0–1, so R = 128 becomes about
                    // 0.502. The alpha byte is not sent here because opacity has its own property.
                    // All three channels go in one call, so the panel receives them together.
                    var dict = new Dictionary<PropertyType, double>
                    {
                        [PropertyType.CurrentColorRed] = value.R / 255.0,
                        [PropertyType.CurrentColorGreen] = value.G / 255.0,
                        [PropertyType.CurrentColorBlue] = value.B / 255.0
                    };
                    _propertiesPanel.ChangeEffectDoublePropertyValues(dict, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorEffect));
                }
            }
        }

        public bool ShouldShowColorSwatch
        {
            get { return _shouldShowColorSwatch; }
            set { SetProperty(ref _shouldShowColorSwatch, value); }
        }

        private bool _isColorRevertable;
        public bool IsColorRevertable
        {
            get { return _isColorRevertable; }
            set { SetProperty(ref _isColorRevertable, value); }
        }

        private double _opacity;
        public double Opacity
        {
            get { return _opacity; }
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // The stored value is a percentage and is divided by 100 before sending, so 40
                    // is sent as 0.4.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ColorOpacity, _opacity / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorEffect));
                }
            }
        }

        private bool _isOpacityRevertable;
        public bool IsOpacityRevertable
        {
            get { return _isOpacityRevertable; }
            set { SetProperty(ref _isOpacityRevertable, value); }
        }

        private double _size;
        public double Size
        {
            get { return _size; }
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size is sent as stored, with no scaling, unlike opacity and color.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.Size, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorEffect));
                }
            }
        }

        private bool _isSizeRevertable;
        public bool IsSizeRevertable
        {
            get { return _isSizeRevertable; }
            set { SetProperty(ref _isSizeRevertable, value); }
        }

        private double _duration;
        public double Duration
        {
            get { return _duration; }
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    // Duration is also sent as stored, with no scaling.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorEffect));
                }
            }
        }

        private bool _isDurationRevertable;
        public bool IsDurationRevertable
        {
            get { return _isDurationRevertable; }
            set { SetProperty(ref _isDurationRevertable, value); }
        }

        private bool? _shouldShowBefore;
        public bool? ShouldShowBefore
        {
            get { return _shouldShowBefore; }
            set
            {
                // A null value is stored but writes nothing to the panel; only true or false are
                // forwarded.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    // True maps to 25.0 and false to 100.0; these are the only two numbers this
                    // property ever writes.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickShowBeforeClick, _shouldShowBefore.Value ? 25.0 : 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorEffect));
                }
            }
        }

        private bool _isShouldShowBeforeRevertable;
        public bool IsShouldShowBeforeRevertable
        {
            get { return _isShouldShowBeforeRevertable; }
            set { SetProperty(ref _isShouldShowBeforeRevertable, value); }
        }

        /// <summary>
        /// Builds a fresh list of the three channel properties on each call. RevertAll,
        /// RevertColorCommand and UpdateRevertableProperties all use it, so they always agree on
        /// the channel set.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties()
        {
            return new List<PropertyType>
            {
                PropertyType.CurrentColorRed,
                PropertyType.CurrentColorGreen,
                PropertyType.CurrentColorBlue
            };
        }

        private void RevertAll()
        {
            // Seven properties in total: the four scalar ones plus the three color channels.
            // Unlike the single-property commands, this goes through RevertEffect and names the
            // effect type.
            var properties = new List<PropertyType>
            {
                PropertyType.ColorOpacity,
                PropertyType.Size,
                PropertyType.RightClickDuration,
                PropertyType.RightClickShowBeforeClick
            }.Concat(ColorProperties());
            _propertiesPanel.RevertEffect(InteropDependencies.Effects.EffectType.eEffectType_RightClickSettings, properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertAllCommand;
        /// <summary>
        /// Each command is created on first access and cached in its field. Its CanExecute always
        /// returns true, so the command never reports itself unavailable.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(
            () => RevertAll(),
            () => true));

        private ICommand _revertColorCommand;
        /// <summary>
        /// Reverts the three color channels together, matching how the Color setter writes them in
        /// one call.
        /// </summary>
        public ICommand RevertColorCommand => _revertColorCommand ?? (_revertColorCommand = new RelayCommand(
            () => _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter()),
            () => true));

        private ICommand _revertOpacityCommand;
        public ICommand RevertOpacityCommand => _revertOpacityCommand ?? (_revertOpacityCommand = new RelayCommand(
            () => _propertiesPanel.RevertPropertyValue(PropertyType.ColorOpacity, _getPropertySetterProvider.GetRevertPropertySetter()),
            () => true));

        private ICommand _revertSizeCommand;
        public ICommand RevertSizeCommand => _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(
            () => _propertiesPanel.RevertPropertyValue(PropertyType.Size, _getPropertySetterProvider.GetRevertPropertySetter()),
            () => true));

        private ICommand _revertDurationCommand;
        public ICommand RevertDurationCommand => _revertDurationCommand ?? (_revertDurationCommand = new RelayCommand(
            () => _propertiesPanel.RevertPropertyValue(PropertyType.RightClickDuration, _getPropertySetterProvider.GetRevertPropertySetter()),
            () => true));

        private ICommand _revertShouldShowBeforeCommand;
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ?? (_revertShouldShowBeforeCommand = new RelayCommand(
            () => _propertiesPanel.RevertPropertyValue(PropertyType.RightClickShowBeforeClick, _getPropertySetterProvider.GetRevertPropertySetter()),
            () => true));

        /// <summary>
        /// The input is enumerated once per flag, five times in all, so a deferred query is
        /// re-evaluated each time. A null argument makes the LINQ calls throw
        /// ArgumentNullException.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Color counts as revertable when any one of the three channels is in the list;
            // CurrentColorGreen alone is enough.
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.ColorOpacity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.RightClickDuration);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.Size);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RightClickShowBeforeClick);
        }
    }
}
