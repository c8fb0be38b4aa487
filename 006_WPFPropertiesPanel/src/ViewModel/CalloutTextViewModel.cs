/*
 * Holds the state behind the callout text section of the properties panel: the auto-rotate and
 * auto-resize settings, their revert flags and a revert command. It also exposes the text, theme,
 * header and preset view models to the view. Incoming state arrives through UpdateTextProperties
 * and UpdateAutoRotateAndResizeProperties, while user edits to the two settings are forwarded to
 * IPropertiesPanel from the property setters. IsCalloutTextSectionRevertable combines the three
 * revert flags, and each of their setters raises a change for it so the section's revert state
 * stays in step.
 */
using InteropDependencies;
using InteropDependencies.Annotations;
using System;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.ViewModel.Text;
using WPFPropertiesPanel.ViewModel.Annotations;
using WPFPropertiesPanel.Presets;
using Theming.PickerControl;
using Theming.Colors;

namespace WPFPropertiesPanel.ViewModel
{
    public class CalloutTextViewModel : ViewModelBase, ICalloutTextViewModel, IHistoryFreezerProvider
    {
        public IHistoryFreezer HistoryFreezer { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IHeaderTitleViewModel HeaderTitleViewModel { get; }
        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
        public IThemePickerViewModel CalloutPropertiesPanelThemePickerViewModel { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
        public ITextViewModel TextViewModel { get; }

        private readonly IPropertiesPanel _propertiesPanel;
        private bool? _autoRotateText;

        private bool _isAutoRotateTextRevertable;

        private bool? _autoResizeText;
        private bool _isAutoResizeTextRevertable;
        private bool _isCalloutTextRevertable;
        private ICommand _revertCalloutTextCommand;
        private bool _hasAutoRotateText;

        public CalloutTextViewModel(
            ITimelineSelectionState timelineSelectionState,
            IPropertiesPanel propertiesPanel,
            IHistoryFreezer historyFreezer,
            IHeaderTitleViewModel headerTitleViewModel,
            ICalloutSelectionStateViewModel calloutSelectionStateViewModel,
            IThemePickerFactory themePickerFactory,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IPresetableAnnotationViewModel presetableAnnotationViewModel,
            ITextViewModel textViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            HeaderTitleViewModel = headerTitleViewModel ?? throw new ArgumentNullException(nameof(headerTitleViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
            TextViewModel = textViewModel ?? throw new ArgumentNullException(nameof(textViewModel));
            // The text view model is initialized as soon as it is assigned, before the theme
            // picker is created.
            TextViewModel.Initialize();
            if (themePickerFactory == null)
            {
                throw new ArgumentNullException(nameof(themePickerFactory));
            }

            // The theme picker is built once here from the factory and kept for the life of this
            // view model.
            CalloutPropertiesPanelThemePickerViewModel = themePickerFactory.CreateCalloutThemePicker();
        }

        /// <summary>
        /// Null is stored and announced to the view but not sent to the panel, since
        /// ChangeAutoRotateText takes a plain bool. Setting the same value again returns early and
        /// raises nothing.
        /// </summary>
        public bool? AutoRotateText
        {
            get { return _autoRotateText; }
            set
            {
                if (_autoRotateText == value)
                {
                    return;
                }
                _autoRotateText = value;
                if (_autoRotateText != null)
                {
                    _propertiesPanel.ChangeAutoRotateText((bool)_autoRotateText);
                }
                OnPropertyChanged(nameof(AutoRotateText));
            }
        }

        public bool IsAutoRotateTextRevertable
        {
            get { return _isAutoRotateTextRevertable; }
            set
            {
                if (SetProperty(ref _isAutoRotateTextRevertable, value))
                {
                    OnPropertyChanged(nameof(IsCalloutTextSectionRevertable));
                }
            }
        }

        /// <summary>
        /// Sent to the panel only when the value actually changes, the panel reports IsReady and
        /// the value is not null. Otherwise it is only stored.
        /// </summary>
        public bool? AutoResizeText
        {
            get { return _autoResizeText; }
            set
            {
                if (SetProperty(ref _autoResizeText, value) && _propertiesPanel.IsReady && value != null)
                {
                    _propertiesPanel.ChangeAutoResizeText((bool)value);
                }
            }
        }

        /// <summary>
        /// A real change raises IsCalloutTextSectionRevertable, since that getter reads it.
        /// </summary>
        public bool IsAutoResizeTextRevertable
        {
            get { return _isAutoResizeTextRevertable; }
            set
            {
                if (SetProperty(ref _isAutoResizeTextRevertable, value))
                {
                    OnPropertyChanged(nameof(IsCalloutTextSectionRevertable));
                }
            }
        }

        /// <summary>
        /// A read-only aggregate with no backing field, refreshed by the change notifications that
        /// the three revert setters raise.
        /// </summary>
        public bool IsCalloutTextSectionRevertable
        {
            get { return IsCalloutTextRevertable || IsAutoRotateTextRevertable || IsAutoResizeTextRevertable; }
        }

        public bool IsCalloutTextRevertable
        {
            get { return _isCalloutTextRevertable; }
            set
            {
                // The aggregate notification is raised even when the value did not change.
                SetProperty(ref _isCalloutTextRevertable, value);
                OnPropertyChanged(nameof(IsCalloutTextSectionRevertable));
            }
        }

        /// <summary>
        /// Created lazily on first read and then reused. It can always execute and hands the revert
        /// to the panel.
        /// </summary>
        public ICommand RevertCalloutTextCommand
        {
            get
            {
                return _revertCalloutTextCommand ??
                       (_revertCalloutTextCommand = new RelayCommand(() => _propertiesPanel.RevertCalloutText(), () => true));
            }
        }

        public bool HasAutoRotateText
        {
            get { return _hasAutoRotateText; }
            set { SetProperty(ref _hasAutoRotateText, value); }
        }

        /// <summary>
        /// The text view model is updated first, then the revert flag, which also refreshes the
        /// section's aggregate flag.
        /// </summary>
        public void UpdateTextProperties(TextUpdateEventArgs args)
        {
            TextViewModel.UpdateTextProperties(args);
            IsCalloutTextRevertable = args.IsRevertable;
        }

        /// <summary>
        /// These assignments go through the public setters. An AutoRotateText that differs from the
        /// stored one is therefore also sent back through ChangeAutoRotateText, and an
        /// AutoResizeText likewise when the panel is ready. HasAutoRotateText is set first.
        /// </summary>
        public void UpdateAutoRotateAndResizeProperties(RemixCalloutEventArgs args)
        {
            HasAutoRotateText = args.HasAutoRotateText;
            AutoRotateText = args.AutoRotateText;
            IsAutoRotateTextRevertable = args.IsAutoRotateRevertable;
            AutoResizeText = args.AutoResizeText;
            IsAutoResizeTextRevertable = args.AutoResizeTextRevertable;
        }
    }
}
