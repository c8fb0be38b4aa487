/*
 * Backs the remix line section of the properties panel: border colour, opacity and thickness,
 * stroke style, left and right line ends, and revert state. UpdateRemixLineSectionProperties fills
 * it from RemixLineEventArgs. Each value setter forwards a change to IPropertiesPanel, and the
 * border values also pass a setter that IGetPropertySetterProvider gives for the RemixLine
 * category. Four per-part revertable flags feed the computed IsRemixLineRevertable, and
 * RevertRemixLine uses the same flags to choose which properties to revert. Revert commands pass
 * the provider's revert setter instead.
 */
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Theming;
using Theming.Colors;
using Theming.PickerControl;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    /// <summary>
    /// Implements IHistoryFreezerProvider by exposing the injected HistoryFreezer.
    /// </summary>
    public class RemixArrowAndLineViewModel : ViewModelBase, IRemixArrowAndLineViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IThemePickerViewModel CalloutPropertiesPanelThemePickerViewModel { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }

        private CalloutStyle _remixLineStyle;
        private double _remixLineBorderThickness;
        private ICommand _revertRemixLineBorderThicknessCommand;
        private System.Windows.Media.Color _remixLineBorderColor;
        private ICommand _revertRemixLineBorderCommand;
        /// <summary>
        /// Starts true, so the swatch shows until the first update reports the colour as
        /// indeterminate.
        /// </summary>
        private bool _showRemixLineBorderColorSwatch = true;
        private double _remixLineBorderOpacity;
        private ICommand _revertRemixLineBorderOpacityCommand;
        private RemixCalloutStrokeStyle _currentRemixLineRemixStrokeStyle;
        /// <summary>
        /// Starts as an empty collection, while _availableRemixLineEnds stays null until the first
        /// UpdateRemixLineSectionProperties call.
        /// </summary>
        private ObservableCollection<RemixCalloutStrokeStyle> _availableRemixLineRemixStrokeStyles = new ObservableCollection<RemixCalloutStrokeStyle>();
        private ObservableCollection<RemixLineEnds> _availableRemixLineEnds;
        private RemixLineEnds _currentRemixLineLeftEnd;
        private RemixLineEnds _currentRemixLineRightEnd;
        private bool _isRemixLineStyleRevertable;
        private bool _isRemixLineBorderThicknessRevertable;
        private bool _isRemixLineBorderColorRevertable;
        private bool _isRemixLineBorderOpacityRevertable;
        private ICommand _revertRemixLineStyleCommand;
        private ICommand _revertRemixLineCommand;

        public RemixArrowAndLineViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider,
            IThemePickerFactory themePickerFactory, IThemeColorPaletteFactory themeColorPaletteFactory, IHistoryFreezer historyFreezer,
            IColorPickerStateViewModel colorPickerStateViewModel, ICalloutSelectionStateViewModel calloutSelectionStateViewModel, 
            ITimelineSelectionState timelineSelectionState, IPresetableAnnotationViewModel presetableAnnotationViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));

            // themePickerFactory is only used to build the theme picker here and is not kept.
            if (themePickerFactory == null) throw new ArgumentNullException(nameof(themePickerFactory));
            CalloutPropertiesPanelThemePickerViewModel = themePickerFactory.CreateCalloutThemePicker();
        }

        #region Remix Line Properties

        public CalloutStyle RemixLineStyle
        {
            get => _remixLineStyle;
            set
            {
                // A changed style only raises a change notice for AvailableRemixLineEnds so
                // bindings reread it; unlike the other setters, nothing is sent to the panel.
                if (SetProperty(ref _remixLineStyle, value))
                {
                    OnPropertyChanged(nameof(AvailableRemixLineEnds));
                }
            }
        }
        public double RemixLineBorderThickness
        {
            get => _remixLineBorderThickness;
            set
            {
                // Each border setter sends its value, with a property setter the provider gives
                // for the RemixLine category, and only when SetProperty reports a change.
                if (SetProperty(ref _remixLineBorderThickness, value))
                {
                    // Thickness is sent unchanged, unlike opacity below.
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.RemixLine, PropertyType.CalloutStrokeThickness, _remixLineBorderThickness, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RemixLine));
                }
            }
        }
        /// <summary>
        /// Revert commands are built on first read and cached; each passes the provider's revert
        /// setter and can always execute.
        /// </summary>
        public ICommand RevertRemixLineBorderThicknessCommand => _revertRemixLineBorderThicknessCommand ?? (_revertRemixLineBorderThicknessCommand = new RelayCommand(() => { _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.CalloutStrokeThickness, CalloutType.RemixLine, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => { return true; }));

        public System.Windows.Media.Color RemixLineBorderColor
        {
            get => _remixLineBorderColor;
            set
            {
                // Colour goes through ChangeAnnotationColorProperty under
                // CalloutPropertyType.BorderColor, with the same RemixLine setter.
                if (SetProperty(ref _remixLineBorderColor, value))
                    _propertiesPanel.ChangeAnnotationColorProperty(CalloutType.RemixLine, CalloutPropertyType.BorderColor, _remixLineBorderColor, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RemixLine)); ;
            }
        }

        /// <summary>
        /// Bound flag only; it is not sent to the panel.
        /// </summary>
        public bool ShowRemixLineBorderColorSwatch
        {
            get => _showRemixLineBorderColorSwatch;
            set => SetProperty(ref _showRemixLineBorderColorSwatch, value);
        }
        /// <summary>
        /// Reverts the whole RemixLineData.ColorPropertyTypes set for the border colour rather than
        /// a single property.
        /// </summary>
        public ICommand RevertRemixLineBorderCommand => _revertRemixLineBorderCommand ?? (_revertRemixLineBorderCommand = new RelayCommand(() => { _propertiesPanel.RevertCalloutSectionPropertyValues(RemixLineData.ColorPropertyTypes, CalloutType.RemixLine, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => { return true; }));
        public double RemixLineBorderOpacity
        {
            get => _remixLineBorderOpacity;
            set
            {
                // The bound value is divided by 100 before it is sent, so 75 goes out as 0.75.
                if (SetProperty(ref _remixLineBorderOpacity, value))
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.RemixLine, PropertyType.CalloutStrokeOpacity, _remixLineBorderOpacity / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RemixLine));
            }
        }
        public ICommand RevertRemixLineBorderOpacityCommand => _revertRemixLineBorderOpacityCommand ?? (_revertRemixLineBorderOpacityCommand = new RelayCommand(() => { _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.CalloutStrokeOpacity, CalloutType.RemixLine, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => { return true; }));

        /// <summary>
        /// Setting a new collection notifies the bindings; nothing is sent to the panel.
        /// </summary>
        public ObservableCollection<RemixCalloutStrokeStyle> AvailableRemixLineRemixStrokeStyles
        {
            get => _availableRemixLineRemixStrokeStyles;
            set => SetProperty(ref _availableRemixLineRemixStrokeStyles, value);
        }
        public RemixCalloutStrokeStyle CurrentRemixLineRemixStrokeStyle
        {
            get => _currentRemixLineRemixStrokeStyle;
            set
            {
                // Stroke style and both line ends travel to the panel as strings built by
                // CalloutConverter.
                if (SetProperty(ref _currentRemixLineRemixStrokeStyle, value))
                    _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.RemixLine, PropertyType.RemixLinearStrokeStyle, CalloutConverter.StrokeStyleToString(_currentRemixLineRemixStrokeStyle));
            }
        }

        public ObservableCollection<RemixLineEnds> AvailableRemixLineEnds
        {
            get => _availableRemixLineEnds;
            set => SetProperty(ref _availableRemixLineEnds, value);
        }

        public RemixLineEnds CurrentRemixLineLeftEnd
        {
            get => _currentRemixLineLeftEnd;
            set
            {
                // The left end is sent as the anchor style.
                if (SetProperty(ref _currentRemixLineLeftEnd, value))
                    _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.RemixLine, PropertyType.RemixLinearAnchorStyle, CalloutConverter.LineEndToString(_currentRemixLineLeftEnd));
            }
        }
        public RemixLineEnds CurrentRemixLineRightEnd
        {
            get => _currentRemixLineRightEnd;
            set
            {
                // The right end is sent as the tail style.
                if (SetProperty(ref _currentRemixLineRightEnd, value))
                    _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.RemixLine, PropertyType.RemixLinearTailStyle, CalloutConverter.LineEndToString(_currentRemixLineRightEnd));
            }
        }

        public bool IsRemixLineStyleRevertable
        {
            get => _isRemixLineStyleRevertable;
            set
            {
                // IsRemixLineRevertable has no backing field, so each of the four part flags
                // raises its change notice whenever that part flag changes.
                if (SetProperty(ref _isRemixLineStyleRevertable, value))
                    OnPropertyChanged(nameof(IsRemixLineRevertable));
            }
        }
        public bool IsRemixLineBorderThicknessRevertable
        {
            get => _isRemixLineBorderThicknessRevertable;
            set
            {
                if (SetProperty(ref _isRemixLineBorderThicknessRevertable, value))
                    OnPropertyChanged(nameof(IsRemixLineRevertable));
            }
        }
        public bool IsRemixLineBorderColorRevertable
        {
            get => _isRemixLineBorderColorRevertable;
            set
            {
                if (SetProperty(ref _isRemixLineBorderColorRevertable, value))
                    OnPropertyChanged(nameof(IsRemixLineRevertable));
            }
        }
        public bool IsRemixLineBorderOpacityRevertable
        {
            get => _isRemixLineBorderOpacityRevertable;
            set
            {
                if(SetProperty(ref _isRemixLineBorderOpacityRevertable, value))
                    OnPropertyChanged(nameof(IsRemixLineRevertable));
            }
        }
        /// <summary>
        /// True when at least one of the four parts can be reverted.
        /// </summary>
        public bool IsRemixLineRevertable => IsRemixLineBorderOpacityRevertable || IsRemixLineBorderColorRevertable || IsRemixLineBorderThicknessRevertable || IsRemixLineStyleRevertable;
        
        /// <summary>
        /// Reverts every RemixLineData.StylePropertyTypes entry, the same set RevertRemixLine adds
        /// when the style flag is set.
        /// </summary>
        public ICommand RevertRemixLineStyleCommand => _revertRemixLineStyleCommand ?? (_revertRemixLineStyleCommand = new RelayCommand(() => { _propertiesPanel.RevertCalloutSectionPropertyValues(RemixLineData.StylePropertyTypes, CalloutType.RemixLine, _getPropertySetterProvider.GetRevertPropertySetter()); }, () => { return true; }));
        /// <summary>
        /// Section-wide revert; it is enabled regardless of IsRemixLineRevertable and builds its
        /// list in RevertRemixLine.
        /// </summary>
        public ICommand RevertRemixLineCommand => _revertRemixLineCommand ?? (_revertRemixLineCommand = new RelayCommand(() => { RevertRemixLine(); }, () => { return true; }));

        /// <summary>
        /// Collects only the properties of parts flagged revertable and reverts them in one
        /// RevertCallout call. With opacity and thickness revertable and colour and style not, the
        /// list is CalloutStrokeOpacity then CalloutStrokeThickness; with no flag set, the call
        /// still goes out with an empty list.
        /// </summary>
        private void RevertRemixLine()
        {
            List<PropertyType> ptList = new List<PropertyType>();

            if (IsRemixLineBorderColorRevertable)
            {
                // Colour uses AnnotationComponentData.BorderColorProperties here, not the
                // RemixLineData.ColorPropertyTypes set used by RevertRemixLineBorderCommand.
                ptList.AddRange(AnnotationComponentData.BorderColorProperties);
            }

            if (IsRemixLineBorderOpacityRevertable)
            {
                ptList.Add(PropertyType.CalloutStrokeOpacity);
            }

            if (IsRemixLineBorderThicknessRevertable)
            {
                ptList.Add(PropertyType.CalloutStrokeThickness);
            }

            if (IsRemixLineStyleRevertable)
            {
                ptList.AddRange(RemixLineData.StylePropertyTypes);
            }

            _propertiesPanel.RevertCallout(false, ptList, _getPropertySetterProvider.GetRevertPropertySetter(), CalloutType.RemixLine);
        }

        #endregion
        /// <summary>
        /// Refreshes the section from the editor's RemixLineEventArgs: values first, then the
        /// available choice lists, then the revert flags.
        /// </summary>
        public void UpdateRemixLineSectionProperties(RemixLineEventArgs args)
        {
            // Colour and opacity are copied as given; a changed opacity is forwarded by its setter
            // and so is again divided by 100 on the way out.
            RemixLineBorderColor = args.BorderColor;
            RemixLineBorderOpacity = args.BorderOpacity;
            // The swatch shows only a determinate colour.
            ShowRemixLineBorderColorSwatch = !args.BorderColorIsIndeterminate;
            // The thickness is taken as reported, so 2.7 shows as 2.7. Because every setter
            // above pushes its value when it changes, refreshing from the editor also sends these
            // values back out to it.
            RemixLineBorderThickness = args.BorderThickness;
            // Stroke style and line ends are parsed from strings by CalloutConverter; once
            // changed, their setters send them back as strings too.
            CurrentRemixLineRemixStrokeStyle = CalloutConverter.StringToStrokeStyle(args.BorderStyle);
            CurrentRemixLineLeftEnd = CalloutConverter.StringToLineEnd(args.AnchorStyle);
            CurrentRemixLineRightEnd = CalloutConverter.StringToLineEnd(args.TailStyle);

            // Both choice lists depend on args.Style and are replaced with fresh collections on
            // every call.
            AvailableRemixLineRemixStrokeStyles = RemixLineDataIntersectionResolver.GetAvailableRemixStrokeStyles(args.Style).ToObservableCollection();
            AvailableRemixLineEnds = RemixLineDataIntersectionResolver.GetAvailableRemixLineEnds(args.Style).ToObservableCollection();

            // Flags are set last; each one that changes also raises the IsRemixLineRevertable
            // notice.
            IsRemixLineBorderOpacityRevertable = args.BorderOpacityIsRevertable;
            IsRemixLineBorderColorRevertable = args.BorderColorIsRevertable;
            IsRemixLineBorderThicknessRevertable = args.BorderThicknessIsRevertable;
            IsRemixLineStyleRevertable = args.LineStyleIsRevertable;
        }
    }

    /// <summary>
    /// Plain data pair of a fill style and the text shown for it.
    /// </summary>
    public class RemixCalloutStyleComboBoxItem
    {
        public RemixCalloutFillStyle Style { get; set; }
        public string DisplayString { get; set; }
    }
}
