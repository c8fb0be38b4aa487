/*
 * View model behind the quick-properties section of the properties panel. It holds the section's
 * display state: the multiple-selection flag, the tab header tooltip and content, a formatted
 * section title, and whether the content view shows. It also owns the observable list of
 * per-property item view models, which other code fills and merges. Thumbnail-loaded notifications
 * are passed to every item in that list, and each item decides whether the result is its own. A
 * lazily built command opens the quick-property editor, and a feature switch controls whether its
 * button is shown.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using InteropDependencies;
using Theming.PickerControl;
using ObsaDex.ExtensibilityFramework.Product;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.QuickProperties;
using WPFCommonFiles.Wrappers;
using WPFSharedFiles;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.QuickProperties
{
    public class QuickPropertiesViewModel : ViewModelBase, IQuickPropertiesViewModel
    {
        private readonly IFeatureSwitchAppContext _featureSwitchAppContext;
        private readonly IQuickPropertyEditorLauncher _quickPropertyEditorLauncher;
        public IThemePickerViewModel QuickPropertiesPropertiesPanelThemePickerViewModel { get; private set; }
        private bool _multipleSelected;
        private object _TabHeaderToolTip;
        private object _TabContent;
        private string _sectionHeaderTitle;
        private bool _shouldShowContentView;
        private ICommand _launchQuickPropertyEditorCommand;

        private ObservableCollection<BaseQuickPropertyViewModel> _quickPropertyViewModels = new ObservableCollection<BaseQuickPropertyViewModel>();

        /// <summary>
        /// All three dependencies are required and checked for null. The theme picker factory is
        /// used only here to build the picker once, so it is not kept in a field.
        /// </summary>
        public QuickPropertiesViewModel(IThemePickerFactory themePickerFactory, IFeatureSwitchAppContext featureSwitchAppContext, IQuickPropertyEditorLauncher quickPropertyEditorLauncher)
        {
            if (themePickerFactory == null)
            {
                throw new ArgumentNullException(nameof(themePickerFactory));
            }

            _featureSwitchAppContext = featureSwitchAppContext ?? throw new ArgumentNullException(nameof(featureSwitchAppContext));
            _quickPropertyEditorLauncher = quickPropertyEditorLauncher ?? throw new ArgumentNullException(nameof(quickPropertyEditorLauncher));
            QuickPropertiesPropertiesPanelThemePickerViewModel = themePickerFactory.CreateQuickPropertiesThemePicker();
        }

        public bool MultipleSelected
        {
            get => _multipleSelected;
            set => SetProperty(ref _multipleSelected, value);
        }

        public object TabHeaderToolTip
        {
            get => _TabHeaderToolTip;
            set => SetProperty(ref _TabHeaderToolTip, value);
        }

        public object TabContent
        {
            get => _TabContent;
            set => SetProperty(ref _TabContent, value);
        }

        public string SectionHeaderTitle
        {
            get => _sectionHeaderTitle;
            set
            {
                // The stored value is the resource format string with the given value placed in
                // its placeholder, not the raw value. Reading the property returns the formatted
                // text, so assigning that text back would format it a second time. A null value is
                // substituted as an empty string.
                string newSectionHeaderTitle = string.Format(Resources.IDS_QuickProperties_SectionHeaderTitle, value);
                SetProperty(ref _sectionHeaderTitle, newSectionHeaderTitle);
            }
        }

        public bool ShouldShowContentView
        {
            get => _shouldShowContentView;
            set => SetProperty(ref _shouldShowContentView, value);
        }

        public ObservableCollection<BaseQuickPropertyViewModel> QuickPropertyViewModels
        {
            get => _quickPropertyViewModels;
            set
            {
                // Replacing the whole collection changes which items later ThumbnailLoaded calls
                // reach, because that method iterates whatever collection is current.
                SetProperty(ref _quickPropertyViewModels, value);
            }
        }

        public void ThumbnailLoaded(InteropDependencies.Thumbnail.ThumbnailLoadedEventArgs thumbnailLoadedArgs)
        {
            // No filtering happens here; each item checks the request tag and file path itself and
            // ignores results that are not its own.
            foreach (BaseQuickPropertyViewModel vm in QuickPropertyViewModels)
            {
                vm.ThumbnailLoaded(thumbnailLoadedArgs);
            }
        }

        /// <summary>
        /// The switch is queried on every read rather than cached, and this class raises no change
        /// notice for it.
        /// </summary>
        public bool ShouldShowQuickPropertyEditorButton => _featureSwitchAppContext.IsFeatureEnabled(FeatureSwitchNames.QuickPropertyEditor);

        public ICommand LaunchQuickPropertyEditorCommand
        {
            get
            {
                // The command is built on first read and reused afterwards; it wraps the
                // launcher's Launch method captured at that moment.
                return _launchQuickPropertyEditorCommand ?? (_launchQuickPropertyEditorCommand = new RelayCommand(_quickPropertyEditorLauncher.Launch));
            }
        }
    }
}
