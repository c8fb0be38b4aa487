/*
 * Backs the Remix callout section of a properties panel, which covers the shape, fill style, fill
 * colour and opacity, stroke style, and border colour, thickness and opacity. Each value setter
 * stores the new value and, when SetProperty reports a change, forwards it to the injected
 * IPropertiesPanel under CalloutType.Remix. Colour and numeric changes also pass a setter obtained
 * from the provider for PropertyCategory.Remix. UpdateRemixShapeSectionProperties loads a
 * selection through these same public setters, so any loaded value that differs from the stored
 * one is also sent back to the panel. Per-property revertable flags feed IsRemixShapeRevertable,
 * and the revert commands call the panel's revert methods with the provider's revert setter.
 */
namespace WPFPropertiesPanel.ViewModel.Annotations
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using System.Windows.Media;
    using InteropDependencies.Annotations;
    using InteropDependencies.PropertiesPanel;
    using Theming.Colors;
    using Theming.PickerControl;
    using WPFCommonFiles;
    using WPFCommonFiles.DataTypes;
    using WPFCommonFiles.Interfaces;
    using WPFCommonFiles.ViewModel;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;
    using Presets;

    /// <summary>
    /// Besides its own state, the class exposes several injected collaborators as read-only
    /// properties, so bindings can reach the colour picker, history freezer, selection states and
    /// presets through this object.
    /// </summary>
    public class RemixShapeViewModel
        : ViewModelBase, IRemixShapeViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException. The
        /// themePickerFactory check runs after the other assignments, so when several arguments are
        /// null, the first one in assignment order is the one reported.
        /// </summary>
        public RemixShapeViewModel(
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IThemePickerFactory themePickerFactory,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IHistoryFreezer historyFreezer,
            IColorPickerStateViewModel colorPickerStateViewModel,
            ICalloutSelectionStateViewModel calloutSelectionStateViewModel,
            ITimelineSelectionState timelineSelectionState,
            IPresetableAnnotationViewModel presetableAnnotationViewModel)
        {
            _propertiesPanel = propertiesPanel ??
                throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ??
                throw new ArgumentNullException(nameof(getPropertySetterProvider));
            ThemeColorPaletteFactory = themeColorPaletteFactory ??
                throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            HistoryFreezer = historyFreezer ??
                throw new ArgumentNullException(nameof(historyFreezer));
            ColorPickerStateViewModel = colorPickerStateViewModel ??
                throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ??
                throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            TimelineSelectionState =
                timelineSelectionState ??
                throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableAnnotationViewModel =
                presetableAnnotationViewModel ??
                throw new ArgumentNullException(nameof(presetableAnnotationViewModel));

            if (themePickerFactory == null)
            {
                throw new ArgumentNullException(nameof(themePickerFactory));
            }

            //Create single instance so view model would not be initialized for each call of BorderColorView
            CalloutPropertiesPanelThemePickerViewModel = themePickerFactory.CreateCalloutThemePicker();
        }

        /// <summary>
        /// Created once in the constructor from the callout theme picker factory and never
        /// replaced.
        /// </summary>
        public IThemePickerViewModel CalloutPropertiesPanelThemePickerViewModel { get; }

        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }

        /// <summary>
        /// These two are used only inside this class. The panel receives every change and revert,
        /// and the provider supplies the setter object passed with them.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private CalloutShapeComboBoxItem _currentRemixShape;
        /// <summary>
        /// The selected shape item. A non-null change tells the panel to switch to
        /// CalloutType.Remix with the file that RemixCalloutShapeToFileMap gives for the item's
        /// CalloutShape. Setting null only updates the field and raises no panel call.
        /// </summary>
        public CalloutShapeComboBoxItem CurrentRemixShape
        {
            get
            {
                return _currentRemixShape;
            }
            set
            {
                if (SetProperty(ref _currentRemixShape, value) && _currentRemixShape != null)
                {
                    // The map lookup uses the indexer, so a shape without an entry in
                    // RemixCalloutShapeToFileMap throws KeyNotFoundException here.
                    _propertiesPanel.ChangeCalloutType(CalloutType.Remix,
                        CalloutConverter.RemixCalloutShapeToFileMap[_currentRemixShape.CalloutShape],
                        "remix");
                }
            }
        }

        private bool _isRemixShapeShapeRevertable;
        /// <summary>
        /// Each of the six revertable flags raises a change notification for IsRemixShapeRevertable
        /// when it changes, because that aggregate has no backing field of its own and is
        /// recomputed on every read.
        /// </summary>
        public bool IsRemixShapeShapeRevertable
        {
            get { return _isRemixShapeShapeRevertable; }
            set
            {
                if (SetProperty(ref _isRemixShapeShapeRevertable, value))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }

        private ICommand _revertRemixShapeShapeCommand;
        /// <summary>
        /// All revert commands follow the same pattern. Each is built on first access and cached in
        /// its field, and its can-execute delegate always returns true. Reverting the shape goes
        /// through RevertCalloutShape and takes no property setter.
        /// </summary>
        public ICommand RevertRemixShapeShapeCommand =>
            _revertRemixShapeShapeCommand ?? (_revertRemixShapeShapeCommand =
                new RelayCommand(() => { _propertiesPanel.RevertCalloutShape(CalloutType.Remix); } , () => true));

        private RemixCalloutFillStyle _currentRemixShapeFillStyle;
        /// <summary>
        /// The enum value is converted to a string with CalloutConverter.FillStyleToString before
        /// it is sent as PropertyType.RemixShapeFillStyle. It goes through
        /// ChangeCalloutStringPropertyValue, which takes no property setter.
        /// </summary>
        public RemixCalloutFillStyle CurrentRemixShapeFillStyle
        {
            get
            {
                return _currentRemixShapeFillStyle;
            }
            set
            {
                if (SetProperty(ref _currentRemixShapeFillStyle, value))
                {
                    _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.Remix,
                        PropertyType.RemixShapeFillStyle,
                        CalloutConverter.FillStyleToString(_currentRemixShapeFillStyle));
                }
            }
        }

        private Color _remixShapeFillColor;
        /// <summary>
        /// Colour changes are keyed by CalloutPropertyType.FillColor, unlike the opacity and
        /// thickness setters, which use PropertyType values.
        /// </summary>
        public Color RemixShapeFillColor
        {
            get { return _remixShapeFillColor; }
            set
            {
                if (SetProperty(ref _remixShapeFillColor, value))
                {
                    _propertiesPanel.ChangeAnnotationColorProperty(
                        CalloutType.Remix,
                        CalloutPropertyType.FillColor,
                        _remixShapeFillColor,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Remix));
                }
            }
        }

        private bool _showRemixShapeFillColorSwatch = true;
        /// <summary>
        /// Only stores the flag for the view. Unlike the value setters, it sends nothing to the
        /// panel.
        /// </summary>
        public bool ShowRemixShapeFillColorSwatch
        {
            get
            {
                return _showRemixShapeFillColorSwatch;
            }
            set
            {
                SetProperty(ref _showRemixShapeFillColorSwatch, value);
            }
        }

        private bool _isRemixShapeFillColorRevertable;
        public bool IsRemixShapeFillRevertable
        {
            get
            {
                return _isRemixShapeFillColorRevertable;
            }
            set
            {
                if (SetProperty(ref _isRemixShapeFillColorRevertable, value))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }

        private ICommand _revertRemixShapeFillColorCommand;
        /// <summary>
        /// Fill colour reverts as a group: every entry in
        /// PropertyComponentsProvider.FillColorPropertyTypes is passed to
        /// RevertCalloutSectionPropertyValues in a single call.
        /// </summary>
        public ICommand RevertRemixShapeFillColorCommand => 
            _revertRemixShapeFillColorCommand ?? (_revertRemixShapeFillColorCommand = new RelayCommand(
                () =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValues(
                        PropertyComponentsProvider.FillColorPropertyTypes,
                        CalloutType.Remix,
                        _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () => true));

        private double _remixShapeFillOpacity;
        /// <summary>
        /// The panel receives the opacity divided by 100. For example, setting 40 sends 0.4. The
        /// field itself keeps the undivided value that bindings read.
        /// </summary>
        public double RemixShapeFillOpacity
        {
            get { return _remixShapeFillOpacity; }
            set
            {
                if (SetProperty(ref _remixShapeFillOpacity, value))
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(
                        CalloutType.Remix,
                        PropertyType.RemixShapeFillOpacity,
                        _remixShapeFillOpacity / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Remix));
                }
            }
        }

        private bool _isRemixShapeFillOpacityRevertable;
        public bool IsRemixShapeFillOpacityRevertable
        {
            get { return _isRemixShapeFillOpacityRevertable; }
            set
            {
                if (SetProperty(ref _isRemixShapeFillOpacityRevertable, value))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }

        private ICommand _RevertRemixShapeFillOpacityCommand;
        /// <summary>
        /// Reverts only PropertyType.RemixShapeFillOpacity, through the single-property revert
        /// method.
        /// </summary>
        public ICommand RevertRemixShapeFillOpacityCommand => 
            _RevertRemixShapeFillOpacityCommand ?? (_RevertRemixShapeFillOpacityCommand = new RelayCommand( 
                () =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.RemixShapeFillOpacity,
                        CalloutType.Remix,
                        _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () => true));

        private RemixCalloutStrokeStyle _currentRemixShapeStrokeStyle;
        /// <summary>
        /// Mirrors the fill style setter. The enum is converted with StrokeStyleToString and sent
        /// as PropertyType.RemixShapeBorderStyle.
        /// </summary>
        public RemixCalloutStrokeStyle CurrentRemixShapeStrokeStyle
        {
            get
            {
                return _currentRemixShapeStrokeStyle;
            }
            set
            {
                if (SetProperty(ref _currentRemixShapeStrokeStyle, value))
                {
                    _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.Remix,
                        PropertyType.RemixShapeBorderStyle,
                        CalloutConverter.StrokeStyleToString(_currentRemixShapeStrokeStyle));
                }
            }
        }

        private Color _remixShapeBorderColor;
        /// <summary>
        /// Sent under CalloutPropertyType.BorderColor with the same Remix setter as the fill
        /// colour.
        /// </summary>
        public Color RemixShapeBorderColor
        {
            get { return _remixShapeBorderColor; }
            set
            {
                if (SetProperty(ref _remixShapeBorderColor, value))
                {
                    _propertiesPanel.ChangeAnnotationColorProperty(
                        CalloutType.Remix,
                        CalloutPropertyType.BorderColor,
                        _remixShapeBorderColor,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Remix));
                }
            }
        }

        private bool _showRemixShapeBorderColorSwatch = true;
        /// <summary>
        /// View-only flag, set from BorderColorIsIndeterminate during an update and never sent to
        /// the panel.
        /// </summary>
        public bool ShowRemixShapeBorderColorSwatch
        {
            get
            {
                return _showRemixShapeBorderColorSwatch;
            }
            set
            {
                SetProperty(ref _showRemixShapeBorderColorSwatch, value);
            }
        }

        private bool _isRemixShapeBorderRevertable;
        public bool IsRemixShapeBorderRevertable
        {
            get
            {
                return _isRemixShapeBorderRevertable;
            }
            set
            {
                if (SetProperty(ref _isRemixShapeBorderRevertable, value))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }

        private ICommand _revertRemixShapeBorderCommand;
        /// <summary>
        /// Reverts every entry in PropertyComponentsProvider.BorderColorPropertyTypes together.
        /// </summary>
        public ICommand RevertRemixShapeBorderCommand =>
            _revertRemixShapeBorderCommand ?? (_revertRemixShapeBorderCommand = new RelayCommand(
                () =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValues(
                        PropertyComponentsProvider.BorderColorPropertyTypes,
                        CalloutType.Remix,
                        _getPropertySetterProvider.GetRevertPropertySetter());
                },  () => true));

        private double _remixShapeBorderThickness;
        /// <summary>
        /// Unlike the two opacity setters, thickness is passed to the panel unscaled. Setting 2.5
        /// sends 2.5.
        /// </summary>
        public double RemixShapeBorderThickness
        {
            get { return _remixShapeBorderThickness; }
            set
            {
                if (SetProperty(ref _remixShapeBorderThickness, value))
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.Remix,
                        PropertyType.RemixShapeBorderThickness,
                        _remixShapeBorderThickness,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Remix));
                }
            }
        }

        private bool _isRemixShapeBorderThicknessRevertable;
        public bool IsRemixShapeBorderThicknessRevertable
        {
            get { return _isRemixShapeBorderThicknessRevertable; }
            set
            {
                if (SetProperty(ref _isRemixShapeBorderThicknessRevertable, value))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }

        private ICommand _RevertRemixShapeBorderThicknessCommand;
        /// <summary>
        /// Reverts only PropertyType.RemixShapeBorderThickness.
        /// </summary>
        public ICommand RevertRemixShapeBorderThicknessCommand =>
            _RevertRemixShapeBorderThicknessCommand ??
            (_RevertRemixShapeBorderThicknessCommand = new RelayCommand(() => {
                    _propertiesPanel.RevertCalloutSectionPropertyValue(
                        PropertyType.RemixShapeBorderThickness,
                        CalloutType.Remix,
                        _getPropertySetterProvider.GetRevertPropertySetter());
                },  () =>  true));

        private double _remixShapeBorderOpacity;
        /// <summary>
        /// Scaled like fill opacity. Setting 75 sends 0.75 as PropertyType.RemixShapeBorderOpacity.
        /// </summary>
        public double RemixShapeBorderOpacity
        {
            get { return _remixShapeBorderOpacity; }
            set
            {
                if (SetProperty(ref _remixShapeBorderOpacity, value))
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.Remix,
                        PropertyType.RemixShapeBorderOpacity,
                        _remixShapeBorderOpacity / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Remix));
                }
            }
        }

        private bool _isRemixShapeBorderOpacityRevertable;
        public bool IsRemixShapeBorderOpacityRevertable
        {
            get { return _isRemixShapeBorderOpacityRevertable; }
            set
            {
                if (SetProperty(ref _isRemixShapeBorderOpacityRevertable, value))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }

        private ICommand _revertRemixShapeBorderOpacityCommand;
        /// <summary>
        /// Reverts only PropertyType.RemixShapeBorderOpacity.
        /// </summary>
        public ICommand RevertRemixShapeBorderOpacityCommand =>
            _revertRemixShapeBorderOpacityCommand ?? 
            (_revertRemixShapeBorderOpacityCommand = new RelayCommand(() => {
                    _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.RemixShapeBorderOpacity,
                            CalloutType.Remix,
                            _getPropertySetterProvider.GetRevertPropertySetter());
                }, () => true));

        /// <summary>
        /// True when any of the six section flags is true. It is refreshed for bindings only by the
        /// notifications raised from those flags' setters.
        /// </summary>
        public bool IsRemixShapeRevertable
        {
            get
            {
                return IsRemixShapeShapeRevertable ||
                       IsRemixShapeFillRevertable ||
                       IsRemixShapeFillOpacityRevertable ||
                       IsRemixShapeBorderRevertable ||
                       IsRemixShapeBorderThicknessRevertable ||
                       IsRemixShapeBorderOpacityRevertable;
            }
        }

        private ICommand _revertRemixShapeCommand;
        public ICommand RevertRemixShapeCommand =>
            _revertRemixShapeCommand ?? (_revertRemixShapeCommand = new RelayCommand(RevertRemixShape, () => true));

        /// <summary>
        /// Gathers every revertable part of the section into one RevertCallout call instead of
        /// running the individual revert commands. For example, if only fill and thickness are
        /// flagged, the list holds the FillColorPropertyTypes entries followed by
        /// RemixShapeBorderThickness, and shapeChanged is false. If nothing is flagged,
        /// RevertCallout is still called, with false and an empty list.
        /// </summary>
        private void RevertRemixShape()
        {
            // The shape is not a PropertyType, so it travels as a separate boolean rather than as
            // a list entry.
            var shapeChanged = IsRemixShapeShapeRevertable;

            var changedProperties = new List<PropertyType>();

            if (IsRemixShapeFillRevertable)
            {
                changedProperties.AddRange(PropertyComponentsProvider.FillColorPropertyTypes);
            }

            if (IsRemixShapeFillOpacityRevertable)
            {
                changedProperties.Add(PropertyType.RemixShapeFillOpacity);
            }

            if (IsRemixShapeBorderRevertable)
            {
                changedProperties.AddRange(PropertyComponentsProvider.BorderColorPropertyTypes);
            }

            // Entries are appended in this fixed order: fill colour, fill opacity, border colour,
            // border opacity, border thickness.
            if (IsRemixShapeBorderOpacityRevertable)
            {
                changedProperties.Add(PropertyType.RemixShapeBorderOpacity);
            }

            if (IsRemixShapeBorderThicknessRevertable)
            {
                changedProperties.Add(PropertyType.RemixShapeBorderThickness);
            }

            _propertiesPanel.RevertCallout(shapeChanged,
                changedProperties,
                _getPropertySetterProvider.GetRevertPropertySetter(),
                CalloutType.Remix);
        }

        /// <summary>
        /// Loads a selection's state into the section. The shape is set first, so its setter may
        /// call ChangeCalloutType before any other value is applied. The revertable flags are set
        /// after the values, and the fill and stroke styles are set last.
        /// </summary>
        public void UpdateRemixShapeSectionProperties(RemixShapeEventArgs args)
        {
            UpdateCurrentRemixShape(args);

            // A swatch shows only a determinate colour. The fill and border swatches follow the
            // same rule.
            ShowRemixShapeFillColorSwatch = !args.FillColorIsIndeterminate;
            RemixShapeFillColor = args.FillColor;
            // The setter divides by 100 before sending, so FillOpacity is read on the same scale
            // as RemixShapeFillOpacity.
            RemixShapeFillOpacity = args.FillOpacity;

            RemixShapeBorderColor = args.BorderColor;
            RemixShapeBorderOpacity = args.BorderOpacity;
            ShowRemixShapeBorderColorSwatch = !args.BorderColorIsIndeterminate;
            // Thickness is assigned as received, so a fractional thickness from the selection is
            // kept. The setter pushes any changed value back to the panel, so the loaded value
            // must match the annotation's own.
            RemixShapeBorderThickness = args.BorderThickness;

            // These assignments only update the flags and IsRemixShapeRevertable notifications.
            // None of them calls the panel.
            IsRemixShapeShapeRevertable = args.IsShapeRevertable;
            IsRemixShapeFillRevertable = args.FillRevertable;
            IsRemixShapeFillOpacityRevertable = args.IsFillOpacityRevertable;
            IsRemixShapeBorderRevertable = args.IsBorderRevertable;
            IsRemixShapeBorderThicknessRevertable = args.IsBorderThicknessRevertable;
            IsRemixShapeBorderOpacityRevertable = args.IsBorderOpacityRevertable;

            // Strings from the selection are converted back to enums. A converted value equal to
            // the current one raises no panel call.
            CurrentRemixShapeFillStyle = CalloutConverter.StringToFillStyle(args.FillStyle);
            CurrentRemixShapeStrokeStyle = CalloutConverter.StringToStrokeStyle(args.BorderStyle);
        }

        /// <summary>
        /// An empty or null shape clears the selection. Otherwise the file name is mapped to a
        /// shape and matched against RemixCalloutInfoProvider.RemixShapes, and the first item whose
        /// CalloutShape equals it becomes current.
        /// </summary>
        private void UpdateCurrentRemixShape(RemixShapeEventArgs args)
        {
            if (string.IsNullOrEmpty(args.Shape))
            {
                CurrentRemixShape = null;
                return;
            }

            // The TryGetValue result is ignored. When the file has no entry, shapeName holds its
            // type's default value and is still compared in the loop below.
            CalloutConverter.RemixCalloutFileToShapeMap.TryGetValue(args.Shape, out var shapeName);
            // If no item matches, the method returns without assigning, so CurrentRemixShape keeps
            // whatever shape it held before.
            foreach (var item in RemixCalloutInfoProvider.RemixShapes)
            {
                if (item.CalloutShape == shapeName)
                {
                    CurrentRemixShape = item;
                    return;
                }
            }
        }
    }
}
