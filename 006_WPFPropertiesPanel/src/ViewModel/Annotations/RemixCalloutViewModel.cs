/*
 * Backs the remix callout section of a properties panel. It holds the shape, fill and border
 * values the UI binds to, forwards each user change to the injected IPropertiesPanel, and offers
 * revert commands. Data flows both ways. UpdateRemixCalloutSectionProperties loads values and
 * revertable flags from a RemixCalloutEventArgs through the public setters. Any setter whose value
 * changes sends that value to the panel with CalloutType.REMIX_CALLOUT. The revert commands and
 * the whole-section revert call the panel with the revert property setter, and the revertable
 * flags decide what the whole-section revert includes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    /// <summary>
    /// Implements IHistoryFreezerProvider only by exposing the injected freezer through
    /// HistoryFreezer.
    /// </summary>
    public class RemixCalloutViewModel : ViewModelBase, IRemixCalloutViewModel, IHistoryFreezerProvider
    {
        #region Fields 
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IHistoryFreezer _historyFreezer;

        /// <summary>
        /// Values mirrored from the selected callout. Opacities are kept on a 0–100 scale here and
        /// divided by 100 only when sent to the panel.
        /// </summary>
        private CalloutShapeComboBoxItem _currentRemixCallout;
        private RemixCalloutFillStyle _currentRemixCalloutFillStyle;
        private Color _remixCalloutFillColor;
        private double _remixCalloutFillOpacity;
        private RemixCalloutStrokeStyle _currentRemixCalloutStrokeStyle;
        private Color _remixCalloutBorderColor;
        private double _remixCalloutBorderThickness;
        private double _remixCalloutBorderOpacity;
        /// <summary>
        /// Swatches start visible and are hidden only when an update reports an indeterminate
        /// colour.
        /// </summary>
        private bool _showRemixCalloutFillColorSwatch = true;
        private bool _showRemixCalloutBorderColorSwatch = true;

        /// <summary>
        /// Each Is...Revertable flag pairs with a revert command. The flags are set only from event
        /// args, and RevertRemixCallout reads them to choose what to reset.
        /// </summary>
        private bool _isRemixCalloutShapeRevertable;
        private ICommand _revertRemixCalloutShapeCommand;

        private bool _isRemixCalloutFillRevertable;
        private ICommand _revertRemixCalloutFillColorCommand;

        private bool _isRemixCalloutFillOpacityRevertable;
        private ICommand _revertRemixCalloutFillOpacityCommand;

        private bool _isRemixCalloutBorderRevertable;
        private ICommand _revertRemixCalloutBorderCommand;

        private bool _isRemixCalloutBorderOpacityRevertable;
        private ICommand _revertRemixCalloutBorderOpacityCommand;

        private bool _isRemixCalloutBorderThicknessRevertable;
        private ICommand _revertRemixCalloutBorderThicknessCommand;

        /// <summary>
        /// Set when any of the six section flags is set.
        /// </summary>
        private bool _isRemixCalloutRevertable;
        private ICommand _revertRemixCalloutCommand;
        #endregion

        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public Theming.PickerControl.IThemePickerViewModel CalloutPropertiesPanelThemePickerViewModel { get; }
        public Theming.Colors.IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }

        /// <summary>
        /// Every dependency is required, and a null one throws ArgumentNullException. The theme
        /// picker factory is not kept: it is used once here to build the callout theme picker.
        /// </summary>
        public RemixCalloutViewModel(IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetter,
            IHistoryFreezer historyFreezer,
            IColorPickerStateViewModel colorPickerStateViewModel,
            ICalloutSelectionStateViewModel calloutSelectionStateViewModel,
            Theming.PickerControl.IThemePickerFactory themePickerFactory,
            Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory,
            ITimelineSelectionState timelineSelectionState,
            IPresetableAnnotationViewModel presetableAnnotationViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            _historyFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
            if (themePickerFactory == null)
                throw new ArgumentNullException(nameof(themePickerFactory));
            CalloutPropertiesPanelThemePickerViewModel = themePickerFactory.CreateCalloutThemePicker();
        }

        public CalloutShapeComboBoxItem CurrentRemixCallout
        {
            get { return _currentRemixCallout; }
            set
            {
                // The panel is called only when SetProperty reports a change and the new item is
                // non-null, so clearing to null updates the binding but sends nothing. The shape
                // is turned into a file through RemixCalloutShapeToFileMap, whose indexer throws
                // KeyNotFoundException for a shape that is not in the map.
                if (SetProperty(ref _currentRemixCallout, value) && _currentRemixCallout != null)
                {
                    _propertiesPanel.ChangeCalloutType(CalloutType.REMIX_CALLOUT, CalloutConverter.RemixCalloutShapeToFileMap[_currentRemixCallout.CalloutShape], "remix");
                }
            }
        }
        
        public RemixCalloutFillStyle CurrentRemixCalloutFillStyle
        {
            get { return _currentRemixCalloutFillStyle; }
            set
            {
                if (SetProperty(ref _currentRemixCalloutFillStyle, value))
                {
                    // The enum is sent in string form, and UpdateRemixCalloutSectionProperties
                    // converts the string back with StringToFillStyle, so the two conversions must
                    // stay in step.
                    _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.REMIX_CALLOUT, PropertyType.CALLOUT_FILL_STYLE, CalloutConverter.FillStyleToString(_currentRemixCalloutFillStyle));
                }
            }
        }

        public Color RemixCalloutFillColor
        {
            get { return _remixCalloutFillColor; }
            set
            {
                if (SetProperty(ref _remixCalloutFillColor, value))
                {
                    // Colour edits go through the RemixCallout property setter from the provider,
                    // while every revert command uses GetRevertPropertySetter instead.
                    _propertiesPanel.ChangeAnnotationColorProperty(CalloutType.REMIX_CALLOUT, CalloutPropertyType.FillColor, _remixCalloutFillColor,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RemixCallout));
                }
            }
        }
        public bool ShowRemixCalloutFillColorSwatch
        {
            get { return _showRemixCalloutFillColorSwatch; }
            set { SetProperty(ref _showRemixCalloutFillColorSwatch, value); }
        }

        public double RemixCalloutFillOpacity
        {
            get { return _remixCalloutFillOpacity; }
            set
            {
                if (SetProperty(ref _remixCalloutFillOpacity, value))
                {
                    // The bound value is a percentage and the panel receives a fraction, so 80 is
                    // sent as 0.8 and 12.5 as 0.125.
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.REMIX_CALLOUT, PropertyType.CalloutFillOpacity,
                        _remixCalloutFillOpacity / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RemixCallout));
                }
            }
        }

        public RemixCalloutStrokeStyle CurrentRemixCalloutStrokeStyle
        {
            get { return _currentRemixCalloutStrokeStyle; }
            set
            {
                if (SetProperty(ref _currentRemixCalloutStrokeStyle, value))
                {
                    _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.REMIX_CALLOUT, PropertyType.CALLOUT_STROKE_STYLE, CalloutConverter.StrokeStyleToString(_currentRemixCalloutStrokeStyle));
                }
            }
        }

        public Color RemixCalloutBorderColor
        {
            get { return _remixCalloutBorderColor; }
            set
            {
                if (SetProperty(ref _remixCalloutBorderColor, value))
                {
                    _propertiesPanel.ChangeAnnotationColorProperty(CalloutType.REMIX_CALLOUT, CalloutPropertyType.BorderColor, _remixCalloutBorderColor,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RemixCallout));
                }
            }
        }
        public bool ShowRemixCalloutBorderColorSwatch
        {
            get { return _showRemixCalloutBorderColorSwatch; }
            set { SetProperty(ref _showRemixCalloutBorderColorSwatch, value); }
        }
        public double RemixCalloutBorderThickness
        {
            get { return _remixCalloutBorderThickness; }
            set
            {
                if (SetProperty(ref _remixCalloutBorderThickness, value))
                {
                    // Unlike the other setters, thickness is forwarded only once the panel reports
                    // IsReady. Before that, only the local value and its binding change.
                    if (_propertiesPanel.IsReady)
                    {
                        _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.REMIX_CALLOUT, PropertyType.CalloutBorderThickness, _remixCalloutBorderThickness,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RemixCallout));
                    }
                }
            }
        }
        public double RemixCalloutBorderOpacity
        {
            get { return _remixCalloutBorderOpacity; }
            set
            {
                if (SetProperty(ref _remixCalloutBorderOpacity, value))
                {
                    // Same scaling as fill opacity: 35 reaches the panel as 0.35.
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.REMIX_CALLOUT, PropertyType.CalloutBorderOpacity,
                        _remixCalloutBorderOpacity / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RemixCallout));
                }
            }
        }

        public bool IsRemixCalloutShapeRevertable
        {
            get { return _isRemixCalloutShapeRevertable; }
            set { SetProperty(ref _isRemixCalloutShapeRevertable, value); }
        }
        public ICommand RevertRemixCalloutShapeCommand
        {
            // Created lazily on first get and cached in its field, so every binding gets the same
            // instance. The can-execute delegate always returns true.
            get { return _revertRemixCalloutShapeCommand ?? (_revertRemixCalloutShapeCommand = new RelayCommand(() =>
                  {
                      _propertiesPanel.RevertCalloutShape(CalloutType.REMIX_CALLOUT);
                  }, () => true)); }
        }

        public bool IsRemixCalloutFillRevertable
        {
            get { return _isRemixCalloutFillRevertable; }
            set { SetProperty(ref _isRemixCalloutFillRevertable, value); }
        }
        public ICommand RevertRemixCalloutFillColorCommand
        {
            get { return _revertRemixCalloutFillColorCommand ?? (_revertRemixCalloutFillColorCommand = new RelayCommand(() =>
                {
                    // Fill colour reverts as the group of property types in
                    // FillColorPropertyTypes, while fill opacity, border opacity and thickness
                    // each revert a single PropertyType.
                    _propertiesPanel.RevertCalloutSectionPropertyValues(PropertyComponentsProvider.FillColorPropertyTypes, 
                        CalloutType.REMIX_CALLOUT, _getPropertySetterProvider.GetRevertPropertySetter());
                }, () => true)); }
        }

        public bool IsRemixCalloutFillOpacityRevertable
        {
            get { return _isRemixCalloutFillOpacityRevertable; }
            set { SetProperty(ref _isRemixCalloutFillOpacityRevertable, value); }
        }
        public ICommand RevertRemixCalloutFillOpacityCommand
        {
            get { return _revertRemixCalloutFillOpacityCommand ?? (_revertRemixCalloutFillOpacityCommand = new RelayCommand(() =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.CalloutFillOpacity, CalloutType.REMIX_CALLOUT, _getPropertySetterProvider.GetRevertPropertySetter());
                }, () => true)); }
        }

        public bool IsRemixCalloutBorderRevertable
        {
            get { return _isRemixCalloutBorderRevertable; }
            set { SetProperty(ref _isRemixCalloutBorderRevertable, value); }
        }
        public ICommand RevertRemixCalloutBorderCommand
        {
            get { return _revertRemixCalloutBorderCommand ?? (_revertRemixCalloutBorderCommand = new RelayCommand(() =>
                {
                    // Border colour reverts the group in BorderColorPropertyTypes, in the same way
                    // as the fill colour revert.
                    _propertiesPanel.RevertCalloutSectionPropertyValues(PropertyComponentsProvider.BorderColorPropertyTypes, 
                        CalloutType.REMIX_CALLOUT, _getPropertySetterProvider.GetRevertPropertySetter());
                }, () => true)); }
        }

        public bool IsRemixCalloutBorderOpacityRevertable
        {
            get { return _isRemixCalloutBorderOpacityRevertable; }
            set { SetProperty(ref _isRemixCalloutBorderOpacityRevertable, value); }
        }
        public ICommand RevertRemixCalloutBorderOpacityCommand
        {
            get { return _revertRemixCalloutBorderOpacityCommand ?? (_revertRemixCalloutBorderOpacityCommand = new RelayCommand(() =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.CalloutBorderOpacity, CalloutType.REMIX_CALLOUT, _getPropertySetterProvider.GetRevertPropertySetter());
                }, () => true)); }
        }

        public bool IsRemixCalloutBorderThicknessRevertable
        {
            get { return _isRemixCalloutBorderThicknessRevertable; }
            set { SetProperty(ref _isRemixCalloutBorderThicknessRevertable, value); }
        }
        public ICommand RevertRemixCalloutBorderThicknessCommand
        {
            get { return _revertRemixCalloutBorderThicknessCommand ?? (_revertRemixCalloutBorderThicknessCommand = new RelayCommand(() =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.CalloutBorderThickness, CalloutType.REMIX_CALLOUT, _getPropertySetterProvider.GetRevertPropertySetter());
                }, () => true)); }
        }
        public bool IsRemixCalloutRevertable
        {
            get { return _isRemixCalloutRevertable; }
            set { SetProperty(ref _isRemixCalloutRevertable, value); }
        }
        public ICommand RevertRemixCalloutCommand
        {
            get { return _revertRemixCalloutCommand ?? (_revertRemixCalloutCommand = new RelayCommand(() =>
                {
                    RevertRemixCallout();
                }, () => true)); }
        }

        public IHistoryFreezer HistoryFreezer => _historyFreezer;

        /// <summary>
        /// Builds one batch from the current flags, so that a single panel call restores everything
        /// marked revertable. Example: with only fill and border thickness flagged, the list holds
        /// the FillColorPropertyTypes entries plus CalloutBorderThickness, and the shape is passed
        /// as false.
        /// </summary>
        private void RevertRemixCallout()
        {
            var propertiesToRevert = new List<PropertyType>();
            if (IsRemixCalloutFillRevertable)
                propertiesToRevert.AddRange(PropertyComponentsProvider.FillColorPropertyTypes);
            if (IsRemixCalloutFillOpacityRevertable)
                propertiesToRevert.Add(PropertyType.CalloutFillOpacity);
            if (IsRemixCalloutBorderRevertable)
                propertiesToRevert.AddRange(PropertyComponentsProvider.BorderColorPropertyTypes);
            if (IsRemixCalloutBorderOpacityRevertable)
                propertiesToRevert.Add(PropertyType.CalloutBorderOpacity);
            if (IsRemixCalloutBorderThicknessRevertable)
                propertiesToRevert.Add(PropertyType.CalloutBorderThickness);

            // The shape is not a PropertyType, so its flag is passed as a separate argument
            // instead of going into the list.
            _propertiesPanel.RevertCallout(IsRemixCalloutShapeRevertable, propertiesToRevert, 
                _getPropertySetterProvider.GetRevertPropertySetter(), CalloutType.REMIX_CALLOUT);
        }

        /// <summary>
        /// Loads a new selection state into the section. Each assignment goes through a public
        /// setter, so any value that differs from the one held is also sent back to the panel;
        /// border thickness is sent only if the panel is ready.
        /// </summary>
        public void UpdateRemixCalloutSectionProperties(RemixCalloutEventArgs args)
        {
            UpdateCurrentCalloutShape(args);
            // A swatch shows only a determinate colour.
            ShowRemixCalloutFillColorSwatch = !args.FillColorIsIndeterminate;
            // Colour and opacity arrive separately. The colour goes through AsOpaqueColor, and the
            // opacity is kept on the same 0–100 scale that the setters divide by 100.
            RemixCalloutFillColor = args.FillColor.AsOpaqueColor();
            RemixCalloutFillOpacity = args.FillOpacity;
            RemixCalloutBorderColor = args.BorderColor.AsOpaqueColor();
            RemixCalloutBorderOpacity = args.BorderOpacity;
            ShowRemixCalloutBorderColorSwatch = !args.BorderColorIsIndeterminate;
            RemixCalloutBorderThickness = args.BorderThickness;
            // The strings from the args are converted back to the enums that the fill and stroke
            // style setters turn into strings again.
            CurrentRemixCalloutFillStyle = CalloutConverter.StringToFillStyle(args.FillStyle);
            CurrentRemixCalloutStrokeStyle = CalloutConverter.StringToStrokeStyle(args.BorderStyle);

            // Update revertable flags
            IsRemixCalloutShapeRevertable = args.ShapeRevertable;
            IsRemixCalloutFillRevertable = args.FillRevertable;
            IsRemixCalloutFillOpacityRevertable = args.FillOpacityRevertable;
            IsRemixCalloutBorderOpacityRevertable = args.BorderOpacityRevertable;
            IsRemixCalloutBorderThicknessRevertable = args.BorderThicknessRevertable;
            IsRemixCalloutBorderRevertable = args.BorderRevertable;
            // Combines the six individual flags, so the whole-section revert is offered when at
            // least one part can revert.
            IsRemixCalloutRevertable = args.ShapeRevertable || args.FillRevertable ||
                args.FillOpacityRevertable || args.BorderRevertable ||
                args.BorderOpacityRevertable || args.BorderThicknessRevertable;
        }

        /// <summary>
        /// Maps the file name in the args back to a shape key, then picks the matching item from
        /// RemixShapesWithText.
        /// </summary>
        private void UpdateCurrentCalloutShape(RemixCalloutEventArgs args)
        {
            if (args.Shape == null)
            {
                // Null clears the selection, and the setter then skips the panel call.
                CurrentRemixCallout = null;
                return;
            }
            
            // On a miss, TryGetValue leaves shape null. FirstOrDefault then returns an item only
            // if one has a null CalloutShape, and null otherwise.
            CalloutConverter.RemixCalloutFileToShapeMap.TryGetValue(args.Shape, out string shape);            
            // When the chosen item differs from the held one, the setter maps it back to a file
            // and calls ChangeCalloutType, so loading a new selection also resends the shape.
            CurrentRemixCallout = RemixCalloutInfoProvider.RemixShapesWithText.FirstOrDefault(remixCallout => remixCallout.CalloutShape == shape);
        }
    }
}
