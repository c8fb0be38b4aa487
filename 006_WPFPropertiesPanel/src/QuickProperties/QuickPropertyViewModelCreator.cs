/*
 * Converts interop quick-property models into two kinds of view models: items for the properties
 * panel and items for the quick-property editor. CreatePropertiesPanelViewModels type-tests each
 * property against five known kinds and builds the matching panel view model from the injected
 * services. It numbers them in order, and unknown kinds are skipped without using up an index.
 * CreateEditorViewModels maps each property, with its own linked object ids, through
 * CreateEditorViewModel and drops properties no branch handles. Most editor view models also
 * receive theme resource view models, built from a tag-to-label table, a tag name and the
 * property's theme mappings.
 */
using InteropDependencies;
using InteropDependencies.QuickProperties;
using System;
using System.Collections.Generic;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Fonts;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.QuickProperties;
using Theming.Colors;
using Theming;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.Wrappers;
using ObsaDex.ExtensibilityFramework.Product;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.QuickProperties
{
    public class QuickPropertyViewModelCreator : IQuickPropertyViewModelCreator
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IFontFamilyCollectionExtender _fontFamilyCollectionExtender;
        private readonly IHistoryFreezer _historyFreezer;
        private readonly IColorPickerStateViewModel _colorPickerStateViewModel;
        private readonly IQuickProperties _quickPropertiesGate;
        private readonly IThemingFontsCollection _themingFontsCollection;
        private readonly IThemeColorPaletteFactory _themeColorPaletteFactory;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;
        private readonly IFeatureSwitchAppContext _featureSwitchAppContext;
        private readonly IQuickPropertyEditorThemeResourcesViewModelFactory _quickPropertyEditorThemeResourcesViewModelFactory;
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;

        /// <summary>
        /// Every dependency is required; any null argument throws at construction, so later methods
        /// never need to check them.
        /// </summary>
        public QuickPropertyViewModelCreator(IPropertiesPanel propertiesPanel, IFontFamilyCollectionExtender fontFamilyCollectionExtender, IHistoryFreezer historyFreezer, IColorPickerStateViewModel colorPickerStateViewModel, IQuickProperties quickPropertiesGate, IThemingFontsCollection themingFontsCollection, IThemeColorPaletteFactory themeColorPaletteFactory, IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker, IFeatureSwitchAppContext featureSwitchAppContext, IQuickPropertyEditorThemeResourcesViewModelFactory quickPropertyEditorThemeResourcesViewModelFactory, IOpenFileDialogWrapper openFileDialogWrapper)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _fontFamilyCollectionExtender = fontFamilyCollectionExtender ?? throw new ArgumentNullException(nameof(fontFamilyCollectionExtender));
            _historyFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _colorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            _themingFontsCollection = themingFontsCollection ?? throw new ArgumentNullException(nameof(themingFontsCollection));
            _themeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
            _featureSwitchAppContext = featureSwitchAppContext ?? throw new ArgumentNullException(nameof(featureSwitchAppContext));
            _quickPropertyEditorThemeResourcesViewModelFactory = quickPropertyEditorThemeResourcesViewModelFactory ?? throw new ArgumentNullException(nameof(quickPropertyEditorThemeResourcesViewModelFactory));
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
        }

        public IEnumerable<BaseQuickPropertyViewModel> CreatePropertiesPanelViewModels(IEnumerable<BaseQuickProperty> quickProperties)
        {
            var viewModels = new List<BaseQuickPropertyViewModel>();
            // The index rises only when a view model is created. For example, [Text, unknown kind,
            // Visual] yields Text at 0 and Visual at 1. The resolver matches old and new items by
            // this Index, and the visual and audio commands pass it to the gate.
            int index = 0;

            foreach (var quickProperty in quickProperties)
            {
                BaseQuickPropertyViewModel viewModel = null;

                // For text properties, the item receives the result of
                // AdvancedTextProperties.Copy() rather than the property's own object.
                if (quickProperty is QuickPropertiesTextProperty textProperty)
                {
                    viewModel = new QuickPropertiesTextViewModel(_quickPropertiesGate, _historyFreezer, _fontFamilyCollectionExtender, _colorPickerStateViewModel,
                        _themeColorPaletteFactory, _themingFontsCollection,
                        index++, textProperty.Label, textProperty.Text,
                        textProperty.AdvancedTextProperties.Copy(), _editingAnalyticsEventTrackerTracker
                        );
                }
                else if (quickProperty is QuickPropertiesCalloutProperty calloutProperty)
                {
                    viewModel = new QuickPropertiesCalloutViewModel(_quickPropertiesGate,
                        _colorPickerStateViewModel,
                        _historyFreezer, _themeColorPaletteFactory,

                        index++, calloutProperty.Label, calloutProperty.Color,
                        calloutProperty.Shape, calloutProperty.OutlineColor, calloutProperty.HasFill, calloutProperty.HasOutline, _editingAnalyticsEventTrackerTracker, _featureSwitchAppContext
                        );
                }
                else if (quickProperty is QuickPropertiesVisualProperty visualProperty)
                {
                    // Visual items are the only kind here given the properties panel, which they
                    // use to request thumbnails; they also get the file dialog wrapper for
                    // replacing media.
                    viewModel = new QuickPropertiesVisualViewModel(
                        _openFileDialogWrapper,
                        _quickPropertiesGate, _propertiesPanel, index++, visualProperty.Label,
                        visualProperty.Filepath, visualProperty.Dimensions, visualProperty.Online, _editingAnalyticsEventTrackerTracker);
                }
                else if (quickProperty is QuickPropertiesAudioProperty audioProperty)
                {
                    // Audio items get the dialog wrapper for replacement but no properties panel,
                    // so they request no thumbnails.
                    viewModel = new QuickPropertiesAudioViewModel(
                        _openFileDialogWrapper,
                        _quickPropertiesGate, index++, audioProperty.Label,
                        audioProperty.Filepath, audioProperty.Online, _editingAnalyticsEventTrackerTracker);
                }
                else if (quickProperty is QuickPropertiesArrowProperty arrowProperty)
                {
                    // Arrow items take colour, stroke width and style, plus the feature switch
                    // context, as callout items do.
                    viewModel = new QuickPropertiesArrowViewModel(_quickPropertiesGate, _colorPickerStateViewModel,
                        _historyFreezer, _themeColorPaletteFactory, index++, arrowProperty.Label, arrowProperty.Color,
                        arrowProperty.StrokeWidth, arrowProperty.Style, _editingAnalyticsEventTrackerTracker, _featureSwitchAppContext);
                }

                // A null here means no branch matched, so unknown kinds are left out of the
                // result.
                if (viewModel != null)
                {
                    viewModels.Add(viewModel);
                }
            }

            // The result is a fully built list, so callers that count or search it several times
            // do not rebuild the view models.
            return viewModels;
        }

        /// <summary>
        /// Unlike the panel path, no index is assigned. Properties that yield null are dropped, so
        /// the result can be shorter than the input.
        /// </summary>
        public IEnumerable<IQuickPropertyEditorQuickProperty> CreateEditorViewModels(IList<BaseQuickProperty> quickProperties)
        {
            var viewModels = new List<IQuickPropertyEditorQuickProperty>();

            foreach (var quickProperty in quickProperties)
            {
                // Each property is paired with its own LinkedObjectIds; callers with other ids can
                // call CreateEditorViewModel directly.
                var viewModel = CreateEditorViewModel(quickProperty, quickProperty.LinkedObjectIds);

                if (viewModel != null)
                {
                    viewModels.Add(viewModel);
                }
            }

            return viewModels;
        }

        public IQuickPropertyEditorQuickProperty CreateEditorViewModel(BaseQuickProperty quickProperty, IEnumerable<ObjectId> linkedObjectIds)
        {
            if (quickProperty is QuickPropertiesTextProperty textProperty)
            {
                // Text gets two resource sets from the same theme mappings: colours under the
                // "font-color" tag and fonts under the "font-family" tag.
                var colorResources =
                    _quickPropertyEditorThemeResourcesViewModelFactory.Create(
                        ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels, "font-color",
                        textProperty.ThemeMappings);

                var fontResources =
                    _quickPropertyEditorThemeResourcesViewModelFactory.Create(
                        ThemeTagToUserLabelProvider.ThemeFontResourceTagToUserLabels, "font-family",
                        textProperty.ThemeMappings);

                // The editor colour is read from AdvancedTextProperties.Color, not from a
                // top-level property.
                return new QuickPropertyEditorTextViewModel(textProperty.Label, linkedObjectIds.ToObservableCollection(), QuickPropertyType.Text, textProperty.Text, textProperty.AdvancedTextProperties.Color, colorResources, fontResources);
            }
            
            if (quickProperty is QuickPropertiesCalloutProperty calloutProperty)
            {
                // Callouts get separate colour resource sets for the "fill" and "outline" tags,
                // matching their separate fill and outline colours.
                var fillResources =
                    _quickPropertyEditorThemeResourcesViewModelFactory.Create(
                        ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels, "fill",
                        calloutProperty.ThemeMappings);

                var outlineResources =
                    _quickPropertyEditorThemeResourcesViewModelFactory.Create(
                        ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels, "outline",
                        calloutProperty.ThemeMappings);

                return new QuickPropertyEditorCalloutViewModel(calloutProperty.Label, linkedObjectIds.ToObservableCollection(), QuickPropertyType.Callout, 
                    calloutProperty.Color, calloutProperty.OutlineColor, calloutProperty.HasFill, calloutProperty.HasOutline, fillResources, outlineResources);
            }

            if (quickProperty is QuickPropertiesArrowProperty arrowProperty)
            {
                // The arrow's single colour is mapped under the "outline" tag of the colour table.
                var colorResources =
                    _quickPropertyEditorThemeResourcesViewModelFactory.Create(
                        ThemeTagToUserLabelProvider.ThemeColorResourceTagToUserLabels, "outline",
                        arrowProperty.ThemeMappings);

                return new QuickPropertyEditorArrowViewModel(arrowProperty.Label, linkedObjectIds.ToObservableCollection(), QuickPropertyType.Arrow,
                    arrowProperty.Color, colorResources);
            }

            if (quickProperty is QuickPropertiesVisualProperty visualProperty)
            {
                // Visuals draw on the logo table rather than the colour table, under the "logo-1"
                // tag.
                var visualResources =
                    _quickPropertyEditorThemeResourcesViewModelFactory.Create(
                        ThemeTagToUserLabelProvider.ThemeLogoResourceTagToUserLabels, "logo-1",
                        visualProperty.ThemeMappings);

                // Only the visual editor item receives the properties panel.
                return new QuickPropertyEditorVisualMediaViewModel(_propertiesPanel, visualProperty.Label, linkedObjectIds.ToObservableCollection(), QuickPropertyType.Visual,
                    visualProperty.Filepath, visualResources);
            }

            if (quickProperty is QuickPropertiesAudioProperty audioProperty)
            {
                // Audio is the only kind with no theme resources.
                return new QuickPropertyEditorAudioMediaViewModel(audioProperty.Label, linkedObjectIds.ToObservableCollection(), QuickPropertyType.Audio,
                    audioProperty.Filepath);
            }
            // Unknown kinds return null, which CreateEditorViewModels filters out.
            return null;
        }
    }
}
