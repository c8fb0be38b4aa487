/*
 * Holds the text formatting state shown in a properties panel and passes user edits on to that
 * panel. Each formatting setter returns early on an unchanged value. Otherwise it calls the
 * matching panel method only when the panel is not updating its UI and is ready, then stores the
 * value and raises change notifications. UpdateTextProperties pushes a whole selection state from
 * TextUpdateEventArgs through those same setters, so the same guard decides whether those
 * assignments reach the panel. The font family list is rebuilt on Initialize and on every theming
 * font collection change.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using InteropDependencies.Text;
using ObsaDex.ExtensibilityFramework.Product.DataTypes;
using WPFCommonControls.ViewModels;
using WPFCommonFiles;
using WPFCommonFiles.Fonts;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.ViewModel;
using Theming;
using Theming.Colors;

namespace WPFPropertiesPanel.ViewModel.Text
{
    public class TextViewModel : ViewModelBase, ITextViewModel, IHistoryFreezerProvider
    {
        readonly IPropertiesPanel _propertiesPanel;
        readonly IAvailableFontStyles _availableFontStyles;
        private readonly IThemingFontsCollection _themingFontsCollection;
        private readonly IFontFamilyCollectionExtender _fontFamilyCollectionExtender;

        private FontFamilyMenuItemViewModel _fontFamily;
        private ObservableCollection<FontFamilyMenuItemViewModel> _availableFontFamilyMenuItems;
        private FontStyleComboxItem _fontStyle;
        /// <summary>
        /// Starting values before any UpdateTextProperties call are size 16, white text color and a
        /// visible color swatch.
        /// </summary>
        private int _fontSize = 16;
        private bool _textSelectionUnderline;
        private bool _textSelectionStrikethrough;
        private Color _textSelectionColor = Colors.White;
        private bool _showTextSelectionColorSwatch = true;
        private FontHorizontalAlignment _textSelectionHAlign;
        private FontVerticalAlignment _textSelectionVAlign;
        private bool _showHorizontalSpacing;
        private double _horizontalSpace;
        private bool _showVerticalSpacing;
        private double _verticalSpace;

        public IHistoryFreezer HistoryFreezer { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public TextViewModel(
            IPropertiesPanel propertiesPanel,
            IAvailableFontStyles availableFontStyles,
            IColorPickerStateViewModel colorPickerStateViewModel,
            IHistoryFreezer historyFreezer,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IThemingFontsCollection themingFontsCollection,
            IFontFamilyCollectionExtender fontFamilyCollectionExtender)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _availableFontStyles = availableFontStyles ?? throw new ArgumentNullException(nameof(availableFontStyles));
            _themingFontsCollection = themingFontsCollection ?? throw new ArgumentNullException(nameof(themingFontsCollection));
            _fontFamilyCollectionExtender = fontFamilyCollectionExtender ?? throw new ArgumentNullException(nameof(fontFamilyCollectionExtender));
            
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));

            // Each change in the theming fonts rebuilds the whole drop-down list through
            // GenerateFontFamilyDropDownCollection.
            _themingFontsCollection.CollectionChanged += ThemingFontsCollectionChanged;
        }

        /// <summary>
        /// Must run before UpdateTextProperties is given a non-empty font family. That lookup reads
        /// AvailableFontFamilyMenuItems, which stays null until the list is first built here or by
        /// a collection change.
        /// </summary>
        public void Initialize()
        {
            GenerateFontFamilyDropDownCollection();
        }

        private void ThemingFontsCollectionChanged(object sender, EventArgs e)
        {
            GenerateFontFamilyDropDownCollection(); 
        }

        private void GenerateFontFamilyDropDownCollection()
        {
            // The callback assigns FontFamily, so a menu item chosen through it passes through the
            // setter's guard and name conversion like any other assignment.
            var collection = _fontFamilyCollectionExtender.GetAvailableFontFamilyMenuItemCollection(_themingFontsCollection.SubCollection, (fontFamilyMenuItemViewModel => { FontFamily = fontFamilyMenuItemViewModel; }));
            // The list is replaced as a whole and announced through SetProperty rather than edited
            // in place.
            AvailableFontFamilyMenuItems = new ObservableCollection<FontFamilyMenuItemViewModel>(collection);
        }

        public FontFamilyMenuItemViewModel FontFamily
        {
            get => _fontFamily;

            set
            {
                // Compared by reference, so a different menu item object with the same name still
                // counts as a change and is forwarded.
                if (ReferenceEquals(_fontFamily, value))
                    return;

                if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
                {
                    // An item with an empty StringVal is stored and announced, but nothing is sent
                    // to the panel.
                    if (!string.IsNullOrEmpty(value.StringVal))
                    {
                        // The panel is given the name produced by ToEnglishFontFamily, while
                        // UpdateTextProperties maps incoming names with ToUIFontFamily before
                        // matching menu items.
                        string englishName = FontFamilyNameConverter.ToEnglishFontFamily(value.StringVal);
                        _propertiesPanel.SetSelectionFontName(englishName);
                    }
                }

                _fontFamily = value;
                // ShowFontNameToolTip is derived from FontFamily and has no setter, so it must be
                // announced by hand whenever the family changes.
                OnPropertyChanged(nameof(ShowFontNameToolTip));
                OnPropertyChanged(nameof(FontFamily));
            }
        }
        
        public ObservableCollection<FontFamilyMenuItemViewModel> AvailableFontFamilyMenuItems
        {
            get => _availableFontFamilyMenuItems;
            set => SetProperty(ref _availableFontFamilyMenuItems, value);
        }
        
        /// <summary>
        /// Example: a null FontFamily, or one whose StringVal is empty, gives false.
        /// </summary>
        public bool ShowFontNameToolTip => !string.IsNullOrEmpty(FontFamily?.StringVal);

        public IEnumerable<FontStyleComboxItem> AvailableFontStylesCollection => AvailableFontStyles.AvailableFontStylesCollection;

        public FontStyleComboxItem FontStyle
        {
            get => _fontStyle;

            set
            {
                if (_fontStyle == value)
                    return;


                // Unlike the other formatting setters, the style goes to IAvailableFontStyles
                // rather than to the panel, though under the same guard.
                if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
                    _availableFontStyles.SetFontStyle(value.textFontStyle);

                SetProperty(ref _fontStyle, value);
            }
        }

        public int FontSize
        {
            get => _fontSize;

            set
            {
                if (_fontSize == value)
                    return;

                // A size of -1 is stored and announced but never sent to the panel. Example: 12
                // while ready and not updating calls SetSelectionFontSize(12), while -1 does not.
                if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady && value != -1)
                    _propertiesPanel.SetSelectionFontSize(value);

                SetProperty(ref _fontSize, value);
            }
        }

        public bool TextSelectionUnderline
        {
            get => _textSelectionUnderline;

            set
            {
                if (_textSelectionUnderline == value)
                    return;

                // The panel is called before SetProperty stores the value, so the panel sees the
                // change before bindings are notified; the other formatting setters keep this same
                // order.
                if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
                    _propertiesPanel.SetSelectionUnderline(value);

                SetProperty(ref _textSelectionUnderline, value);
            }
        }

        public bool TextSelectionStrikethrough
        {
            get => _textSelectionStrikethrough;

            set
            {
                if (_textSelectionStrikethrough == value)
                    return;

                if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
                    _propertiesPanel.SetSelectionStrikethrough(value);

                SetProperty(ref _textSelectionStrikethrough, value);
            }
        }

        public Color TextSelectionColor
        {
            get => _textSelectionColor;

            set
            {
                if (_textSelectionColor == value)
                    return;

                if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
                    _propertiesPanel.SetSelectionColor(value);

                SetProperty(ref _textSelectionColor, value);
            }
        }

        /// <summary>
        /// Plain UI state with no panel call; UpdateTextProperties hides the swatch when the
        /// incoming color is indeterminate.
        /// </summary>
        public bool ShowTextSelectionColorSwatch
        {
            get => _showTextSelectionColorSwatch;
            set => SetProperty(ref _showTextSelectionColorSwatch, value);
        }

        public FontHorizontalAlignment TextSelectionHAlign
        {
            get => _textSelectionHAlign;

            set
            {
                if (_textSelectionHAlign == value)
                    return;

                if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
                    _propertiesPanel.SetSelectionHAlign(value);

                SetProperty(ref _textSelectionHAlign, value);
            }
        }

        public FontVerticalAlignment TextSelectionVAlign
        {
            get => _textSelectionVAlign;

            set
            {
                if (_textSelectionVAlign == value)
                    return;

                if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
                    _propertiesPanel.SetSelectionVAlign(value);

                SetProperty(ref _textSelectionVAlign, value);
            }
        }

        /// <summary>
        /// The spacing visibility flags only change what is shown and are never sent to the panel.
        /// </summary>
        public bool ShowHorizontalSpacing
        {
            get => _showHorizontalSpacing;
            set => SetProperty(ref _showHorizontalSpacing, value);
        }
        public double HorizontalSpace
        {
            get => _horizontalSpace;

            set
            {
                // Doubles are compared exactly, so any differing value, however small the
                // difference, counts as a change and is forwarded.
                if (_horizontalSpace == value)
                    return;

                if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
                    _propertiesPanel.SetSelectionHorizontalSpace(value);

                SetProperty(ref _horizontalSpace, value);
            }
        }

        public bool ShowVerticalSpacing
        {
            get => _showVerticalSpacing;
            set => SetProperty(ref _showVerticalSpacing, value);
        }
        public double VerticalSpace
        {
            get => _verticalSpace;

            set
            {
                if (_verticalSpace == value)
                    return;

                if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
                    _propertiesPanel.SetSelectionVerticalSpace(value);

                SetProperty(ref _verticalSpace, value);

            }
        }

        public void UpdateTextProperties(TextUpdateEventArgs args)
        {
            // An indeterminate style becomes null, leaving no style item selected; otherwise the
            // item is looked up from the bold and italic flags.
            if (args.TextStyleIsIndeterminate)
            {
                FontStyle = null;
            }
            else
            {
                FontStyle = _availableFontStyles.GetFontStyle(args.IsBold, args.IsItalic);
            }

            TextSelectionUnderline = args.IsUnderline;
            TextSelectionStrikethrough = args.IsStrikethrough;

            TextSelectionHAlign = args.HAlign;
            TextSelectionVAlign = args.VAlign;
            // Spacing values are assigned before their Show flags and are applied even when those
            // flags hide the editors.
            HorizontalSpace = args.HorizontalSpace;
            VerticalSpace = args.VerticalSpace;
            
            ShowHorizontalSpacing = args.ShowHorizontalSpace;
            ShowVerticalSpacing = args.ShowVerticalSpace;

            // The incoming name is mapped to its UI form and matched exactly against each menu
            // item's StringVal. Example: an empty args.FontFamily gives null, and a name with no
            // matching item also gives null through FirstOrDefault; either case clears the
            // tooltip.
            var UIName = FontFamilyNameConverter.ToUIFontFamily(args.FontFamily);
            FontFamily = !string.IsNullOrEmpty(args.FontFamily) ? AvailableFontFamilyMenuItems.FirstOrDefault(x => x.StringVal == UIName) : null;

            FontSize = args.FontSize;

            // Don't update the color if it's being controlled by the color picker
            if (!ColorPickerStateViewModel.IsColorPickerOpen)
            {
                TextSelectionColor = args.FontColor;
            }

            // Set on every update, even while the picker is open, so the swatch can hide while the
            // color itself is held back.
            ShowTextSelectionColorSwatch = !args.FontColorIsIndeterminate;
        }
    }
}
