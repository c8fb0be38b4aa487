/*
 * Keeps the sketch-motion callout settings in the properties panel in step with the selected
 * callout. Values flow in through UpdateSketchMotionCalloutSectionProperties, which assigns each
 * bindable property. Each setter whose SetProperty call returns true then pushes the value back to
 * the IPropertiesPanel with the SketchMotion callout type and a setter from the provider, so edits
 * made in the UI and updates from the host take the same path. The revert flags arrive from the
 * host and decide which properties RevertSketchMotion resets. The revert commands hand the reset
 * work to the panel with the provider's revert setter.
 */
using System;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;
using Theming.Colors;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    /// <summary>
    /// Implements IHistoryFreezerProvider by exposing the injected HistoryFreezer. The other
    /// injected view models are exposed read-only, so bindings can reach them through this object.
    /// </summary>
    public class SketchMotionViewModel : ViewModelBase, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private double _sketchMotionCalloutBorderThickness;
        private bool _isSketchMotionBorderThicknessRevertable;
        private ICommand _revertSketchMotionBorderThicknessCommand;

        private Color _sketchMotionCalloutBorderColor;
        /// <summary>
        /// Starts true, so the color swatch shows until an update reports the border color as
        /// indeterminate.
        /// </summary>
        private bool _showSketchMotionCalloutBorderColorSwatch = true;
        private bool _isSketchMotionBorderRevertable;
        private ICommand _revertSketchMotionBorderCommand;

        /// <summary>
        /// Nullable so that a null value can be stored and bound without being sent to the panel;
        /// only true or false reach the panel.
        /// </summary>
        private bool? _sketchMotionCalloutFlipHorizontally;
        private bool? _sketchMotionCalloutFlipVertically;

        private double _sketchMotionDrawTimeDuration;
        private bool _isSketchMotionDrawTimeRevertable;
        private ICommand _revertSketchMotionDrawTimeCommand;
        /// <summary>
        /// Holds 5 until the first update replaces it with args.DrawTimeSliderMax.
        /// </summary>
        private double _sketchMotionDrawTimeSliderMax = 5d;
        /// <summary>
        /// Aggregate flag for the whole section. It is computed in
        /// UpdateSketchMotionCalloutSectionProperties and is not derived on read.
        /// </summary>
        private bool _isSketchMotionRevertable;
        private ICommand _revertSketchMotionCommand;

        public SketchMotionViewModel(
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IHistoryFreezer historyFreezer,
            WPFCommonFiles.ViewModel.IColorPickerStateViewModel colorPickerStateViewModel,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IPresetableAnnotationViewModel presetableAnnotationViewModel,
            ICalloutSelectionStateViewModel calloutSelectionStateViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
        }

        public IHistoryFreezer HistoryFreezer { get; }

        public WPFCommonFiles.ViewModel.IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }

        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }

        public double SketchMotionCalloutBorderThickness
        {
            get => _sketchMotionCalloutBorderThickness;
            set
            {
                // The value is stored whether or not the panel is ready, but it is forwarded only
                // when the field changed and _propertiesPanel.IsReady is true.
                if (SetProperty(ref _sketchMotionCalloutBorderThickness, value) && _propertiesPanel.IsReady)
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.SketchMotion, PropertyType.CalloutSectionProperties_SketchMotionWidth, _sketchMotionCalloutBorderThickness, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.SketchMotion));
                }
            }
        }

        public bool IsSketchMotionBorderThicknessRevertable
        {
            get => _isSketchMotionBorderThicknessRevertable;
            set => SetProperty(ref _isSketchMotionBorderThicknessRevertable, value);
        }

        /// <summary>
        /// Created on first access and cached, so every binding gets the same command instance; the
        /// predicate () =&gt; true keeps it enabled at all times.
        /// </summary>
        public ICommand RevertSketchMotionBorderThicknessCommand =>
            _revertSketchMotionBorderThicknessCommand ??
            (_revertSketchMotionBorderThicknessCommand = new RelayCommand(
                () => _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.CalloutSectionProperties_SketchMotionWidth, CalloutType.SketchMotion, _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        public Color SketchMotionCalloutBorderColor
        {
            get => _sketchMotionCalloutBorderColor;
            set
            {
                // This setter forwards the color whenever SetProperty returns true. It has no
                // IsReady condition.
                if (SetProperty(ref _sketchMotionCalloutBorderColor, value))
                {
                    _propertiesPanel.ChangeAnnotationColorProperty(CalloutType.SketchMotion, CalloutPropertyType.SketchMotionColor, _sketchMotionCalloutBorderColor, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.SketchMotion));
                }
            }
        }

        public bool ShowSketchMotionCalloutBorderColorSwatch
        {
            get => _showSketchMotionCalloutBorderColorSwatch;
            set => SetProperty(ref _showSketchMotionCalloutBorderColorSwatch, value);
        }

        public bool IsSketchMotionBorderRevertable
        {
            get => _isSketchMotionBorderRevertable;
            set => SetProperty(ref _isSketchMotionBorderRevertable, value);
        }

        /// <summary>
        /// Resets the whole group listed in AnnotationComponentData.BorderColorProperties in a
        /// single call, rather than one property.
        /// </summary>
        public ICommand RevertSketchMotionBorderCommand =>
            _revertSketchMotionBorderCommand ??
            (_revertSketchMotionBorderCommand = new RelayCommand(
                () => _propertiesPanel.RevertCalloutSectionPropertyValues(AnnotationComponentData.BorderColorProperties, CalloutType.SketchMotion, _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        public bool? SketchMotionCalloutFlipHorizontally
        {
            get => _sketchMotionCalloutFlipHorizontally;
            set
            {
                // A null flip value is stored but sends nothing. A change from true to null
                // updates the binding only.
                if (SetProperty(ref _sketchMotionCalloutFlipHorizontally, value) && _sketchMotionCalloutFlipHorizontally.HasValue)
                {
                    // The panel receives the flip as a double: true becomes 1 and false becomes 0.
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.SketchMotion, PropertyType.CalloutSectionProperties_SketchMotionFlipHorizontal, _sketchMotionCalloutFlipHorizontally.Value ? 1 : 0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.SketchMotion));
                }
            }
        }

        public bool? SketchMotionCalloutFlipVertically
        {
            get => _sketchMotionCalloutFlipVertically;
            set
            {
                if (SetProperty(ref _sketchMotionCalloutFlipVertically, value) && _sketchMotionCalloutFlipVertically.HasValue)
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.SketchMotion, PropertyType.CalloutSectionProperties_SketchMotionFlipVertical, _sketchMotionCalloutFlipVertically.Value ? 1 : 0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.SketchMotion));
                }
            }
        }

        public double SketchMotionDrawTimeDuration
        {
            get => _sketchMotionDrawTimeDuration;
            set
            {
                if (SetProperty(ref _sketchMotionDrawTimeDuration, value))
                {
                    // The panel call is gated on IsReady, but the change notification below is
                    // raised whenever the value changed.
                    if (_propertiesPanel.IsReady)
                    {
                        _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.SketchMotion, PropertyType.CalloutSectionProperties_SketchMotionDrawTimeDuration, _sketchMotionDrawTimeDuration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.SketchMotion));
                    }

                    // Raises a change notification for the revert flag, although the flag's stored
                    // value only changes through its own setter.
                    OnPropertyChanged(nameof(IsSketchMotionDrawTimeRevertable));
                }
            }
        }

        public bool IsSketchMotionDrawTimeRevertable
        {
            get => _isSketchMotionDrawTimeRevertable;
            set => SetProperty(ref _isSketchMotionDrawTimeRevertable, value);
        }

        public ICommand RevertSketchMotionDrawTimeCommand =>
            _revertSketchMotionDrawTimeCommand ??
            (_revertSketchMotionDrawTimeCommand = new RelayCommand(
                () => _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.CalloutSectionProperties_SketchMotionDrawTimeDuration, CalloutType.SketchMotion, _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        public double SketchMotionDrawTimeSliderMax
        {
            get => _sketchMotionDrawTimeSliderMax;
            set => SetProperty(ref _sketchMotionDrawTimeSliderMax, value);
        }

        public bool IsSketchMotionRevertable
        {
            get => _isSketchMotionRevertable;
            set => SetProperty(ref _isSketchMotionRevertable, value);
        }

        /// <summary>
        /// Bound to the section-wide reset. It calls RevertSketchMotion, which decides which
        /// properties to include from the current revert flags.
        /// </summary>
        public ICommand RevertSketchMotionCommand =>
            _revertSketchMotionCommand ??
            (_revertSketchMotionCommand = new RelayCommand(
                RevertSketchMotion,
                () => true));

        /// <summary>
        /// Builds one list of properties to reset and passes it to the panel in a single
        /// RevertCalloutSectionPropertyValues call. For example, with only the thickness flag set,
        /// the list is SketchMotionWidth, FlipHorizontal and FlipVertical.
        /// </summary>
        private void RevertSketchMotion()
        {
            var revertableProperties = new List<PropertyType>();
            if (IsSketchMotionBorderRevertable)
            {
                revertableProperties.AddRange(AnnotationComponentData.BorderColorProperties);
            }

            if (IsSketchMotionBorderThicknessRevertable)
            {
                revertableProperties.Add(PropertyType.CalloutSectionProperties_SketchMotionWidth);
            }

            if (IsSketchMotionDrawTimeRevertable)
            {
                revertableProperties.Add(PropertyType.CalloutSectionProperties_SketchMotionDrawTimeDuration);
            }

            // The two flip properties are added on every call, whatever the flags say.
            revertableProperties.Add(PropertyType.CalloutSectionProperties_SketchMotionFlipHorizontal);
            revertableProperties.Add(PropertyType.CalloutSectionProperties_SketchMotionFlipVertical);

            // The list may hold the two flips alone when no flag is set.
            _propertiesPanel.RevertCalloutSectionPropertyValues(revertableProperties, CalloutType.SketchMotion, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Called with host data for the current callout. Each assignment goes through the public
        /// setters, so changed values are sent back to the panel under the same IsReady and null
        /// rules as UI edits.
        /// </summary>
        public void UpdateSketchMotionCalloutSectionProperties(SketchMotionCalloutEventArgs args)
        {
            SketchMotionCalloutBorderColor = args.BorderColor;
            // The swatch is hidden when the host reports the border color as indeterminate.
            ShowSketchMotionCalloutBorderColorSwatch = !args.BorderColorIsIndeterminate;

            SketchMotionCalloutBorderThickness = args.SketchMotionThickness;
            SketchMotionCalloutFlipHorizontally = args.FlipX;
            SketchMotionCalloutFlipVertically = args.FlipY;
            // The draw time is assigned before DrawTimeRevertable. The notification that this
            // setter raises therefore reports the old flag, and the assignment further down
            // updates it.
            SketchMotionDrawTimeDuration = args.DrawTime;
            SketchMotionDrawTimeSliderMax = args.DrawTimeSliderMax;

            IsSketchMotionBorderRevertable = args.BorderRevertable;
            IsSketchMotionBorderThicknessRevertable = args.SketchMotionThicknessRevertable;
            IsSketchMotionDrawTimeRevertable = args.DrawTimeRevertable;

            // The result is true if any single part can be reverted. For example, FlipXRevertable
            // alone makes it true even though no per-property flag is set.
            IsSketchMotionRevertable = IsSketchMotionBorderRevertable
                || IsSketchMotionBorderThicknessRevertable
                || IsSketchMotionDrawTimeRevertable
                || args.FlipXRevertable
                || args.FlipYRevertable;
        }
    }
}
