/*
 * Holds the editable text of one quick property and its formatting: font name, colour, style,
 * size, underline, strikethrough and alignments. The constructor seeds these from an
 * AdvancedTextProperties value. It also builds the font drop-down from the theming font collection
 * and rebuilds it whenever that collection raises CollectionChanged. Font family and font style
 * are stored as a name and an enum value and turned back into list items on each read, so
 * selections survive list rebuilds. CopyProperties copies the text and all formatting from another
 * text view model.
 */
using InteropDependencies.QuickProperties;
using InteropDependencies.Text;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Theming;
using Theming.Colors;
using ObsaDex.ExtensibilityFramework.Product.DataTypes;
using WPFCommonControls.ViewModels;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Fonts;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.ViewModel.Annotations;

namespace WPFPropertiesPanel.QuickProperties
{
  [DebuggerDisplay("QuickPropertiesTextViewModelLabel: {Label}; Text: {Text}")]
  public class QuickPropertiesTextViewModel : BaseQuickPropertyViewModel, IHistoryFreezerProvider
  {
    public IColorPickerStateViewModel ColorPickerStateViewModel { get; private set; }
    public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; private set; }

    private readonly IQuickProperties _quickPropertiesGate;
    private readonly IHistoryFreezer _historyFreezer;
    private readonly IFontFamilyCollectionExtender _fontFamilyCollectionExtender;
    private readonly IThemingFontsCollection _themingFontsCollection;

    private bool _showAdvancedTextEditing;
    private string _text;
    /// <summary>
    /// Font name kept as a plain string; FontFamily resolves it to a menu item on demand.
    /// </summary>
    private string _fontName;
    private ObservableCollection<FontFamilyMenuItemViewModel> _availableFontFamilyMenuItems;
    private Color _textColor;
    /// <summary>
    /// Stored as the enum value; FontStyle maps it to a combo-box item on each read.
    /// </summary>
    private TextFontStyle _fontStyle;
    private int _fontSize;
    private bool _textSelectionUnderline;
    private bool _textSelectionStrikethrough;
    private FontHorizontalAlignment _textSelectionHAlign;
    private FontVerticalAlignment _textSelectionVAlign;

    private bool _showHorizontalSpacing;
    private bool _showVerticalSpacing;

    public QuickPropertiesTextViewModel(IQuickProperties quickPropertiesGate, 
      IHistoryFreezer historyFreezer, 
      IFontFamilyCollectionExtender fontFamilyCollectionExtender,
      IColorPickerStateViewModel colorPickerStateViewModel,
      IThemeColorPaletteFactory themeColorPaletteFactory,
      IThemingFontsCollection themingFontsCollection,
      int index, 
      string label, 
      string text, 
      AdvancedTextProperties advancedTextProperties,
      IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker)
      : base(index, label, editingAnalyticsEventTrackerTracker)
    {
      // Every injected service except the analytics tracker, which goes to the base class, is
      // checked for null before use.
      _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
      _historyFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
      ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
      _fontFamilyCollectionExtender = fontFamilyCollectionExtender ?? throw new ArgumentNullException(nameof(fontFamilyCollectionExtender));
      _themingFontsCollection = themingFontsCollection ?? throw new ArgumentNullException(nameof(themingFontsCollection));

      ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));

      // Initial values are written to the fields directly, so no change notifications fire during
      // construction.
      _text = text;
      _fontName = advancedTextProperties.FontName;
      _textColor = advancedTextProperties.Color;
      _fontStyle = advancedTextProperties.FontStyle;
      _fontSize = advancedTextProperties.FontSize;
      _textSelectionUnderline = advancedTextProperties.Underline;
      _textSelectionStrikethrough = advancedTextProperties.Strikethrough;
      _textSelectionHAlign = advancedTextProperties.HAlign;
      _textSelectionVAlign = advancedTextProperties.VAlign;
      // Ties font list regeneration to the theming collection. The list is then built once right
      // away, so it exists before the first binding reads it.
      themingFontsCollection.CollectionChanged += FontFamilyMenuItemCollectionModule_CollectionChanged;
      GenerateFontFamilyDropDownCollection();
    }

    private void FontFamilyMenuItemCollectionModule_CollectionChanged(object sender, EventArgs e)
    {
      GenerateFontFamilyDropDownCollection();
    }

    public override void CopyProperties(BaseQuickPropertyViewModel vm)
    {
      CopyPropertiesWithUIUpdating(() =>
      {
        CopyBaseProperties(vm);

        // vm must be a QuickPropertiesTextViewModel, or the cast throws. FontFamily is copied as
        // an item and stored by its StringVal. If the source's font name is missing from the
        // source's list, its getter gives null, and this instance's font name becomes null.
        var textVM = (QuickPropertiesTextViewModel)vm;
        Text = textVM.Text;
        TextSelectionUnderline = textVM.TextSelectionUnderline;
        TextSelectionStrikethrough = textVM.TextSelectionStrikethrough;
        TextSelectionColor = textVM.TextSelectionColor;
        FontSize = textVM.FontSize;
        FontFamily = textVM.FontFamily;
        TextSelectionHAlign = textVM.TextSelectionHAlign;
        TextSelectionVAlign = textVM.TextSelectionVAlign;
        FontStyle = textVM.FontStyle;
      });
    }

    public FontStyleComboxItem GetFontStyleComboBoxItemFromFontStyle(TextFontStyle fontStyle)
    {
      // Returns null when no available style has the given TextFontStyle.
      return AvailableFontStylesCollection.FirstOrDefault(x => x.textFontStyle == fontStyle);
    }

    public bool ShowAdvancedTextEditing
    {
      get => _showAdvancedTextEditing;
      set
      {
        // The tooltip is derived from this flag, so its change is raised only when the flag
        // actually changes.
        if (SetProperty(ref _showAdvancedTextEditing, value, nameof(ShowAdvancedTextEditing)))
        {
          OnPropertyChanged(nameof(AdvancedTextEditingToggleTooltip));
        }
      }
    }

    public string Text { get => _text; set => SetProperty(ref _text, value); }

    public FontFamilyMenuItemViewModel FontFamily
    {
      // Searches the current list by name on each read. A name missing from that list yields null,
      // and setting null stores a null name.
      get => AvailableFontFamilyMenuItems.FirstOrDefault(f => f.StringVal == _fontName);
      set => SetProperty(ref _fontName, value?.StringVal);
    }

    public void GenerateFontFamilyDropDownCollection()
    {
      // Builds a fresh collection on each call and replaces the old one through the notifying
      // setter. SetSelectedFontFamily is passed in as the selection callback, so choosing an item
      // writes FontFamily.
      AvailableFontFamilyMenuItems = new ObservableCollection<FontFamilyMenuItemViewModel>(
          _fontFamilyCollectionExtender.GetAvailableFontFamilyMenuItemCollection(_themingFontsCollection.SubCollection, SetSelectedFontFamily));
    }

    public ObservableCollection<FontFamilyMenuItemViewModel> AvailableFontFamilyMenuItems
    {
      get => _availableFontFamilyMenuItems;
      set => SetProperty(ref _availableFontFamilyMenuItems, value, nameof(AvailableFontFamilyMenuItems));
    }

    /// <summary>
    /// Routes a menu item's selection through the FontFamily setter, which keeps only the item's
    /// StringVal.
    /// </summary>
    private void SetSelectedFontFamily(FontFamilyMenuItemViewModel fontFamilyMenuItemViewModel)
    {
      FontFamily = fontFamilyMenuItemViewModel;
    }

    public Color TextSelectionColor { get => _textColor; set => SetProperty(ref _textColor, value); }

    /// <summary>
    /// Constant true; the colour swatch is always shown for text properties.
    /// </summary>
    public bool ShowTextSelectionColorSwatch => true;

    public IEnumerable<FontStyleComboxItem> AvailableFontStylesCollection => AvailableFontStyles.AvailableFontStylesCollection;

    /// <summary>
    /// Setting null keeps the current style: value?.textFontStyle is null, so _fontStyle is written
    /// back to itself.
    /// </summary>
    public FontStyleComboxItem FontStyle { get => GetFontStyleComboBoxItemFromFontStyle(_fontStyle); set => SetProperty(ref _fontStyle, value?.textFontStyle ?? _fontStyle); }

    public int FontSize { get => _fontSize; set => SetProperty(ref _fontSize, value); }

    public bool TextSelectionUnderline { get => _textSelectionUnderline; set => SetProperty(ref _textSelectionUnderline, value); }

    public bool TextSelectionStrikethrough { get => _textSelectionStrikethrough; set => SetProperty(ref _textSelectionStrikethrough, value); }

    public FontHorizontalAlignment TextSelectionHAlign { get => _textSelectionHAlign; set => SetProperty(ref _textSelectionHAlign, value); }

    public FontVerticalAlignment TextSelectionVAlign { get => _textSelectionVAlign; set => SetProperty(ref _textSelectionVAlign, value); }

    /// <summary>
    /// Always null for text properties.
    /// </summary>
    public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel => null;

    //Horizontal Vertical Spacing View Model Properties
    public bool ShowHorizontalSpacing
    {
      get { return _showHorizontalSpacing; }
      set { SetProperty(ref _showHorizontalSpacing, value, nameof(ShowHorizontalSpacing)); }
    }

    /// <summary>
    /// Reads always return 0 and writes are discarded; VerticalSpace below behaves the same way.
    /// </summary>
    public double HorizontalSpace
    {
      get { return 0; }
      set { }
    }

    public bool ShowVerticalSpacing
    {
      get { return _showVerticalSpacing; }
      set { SetProperty(ref _showVerticalSpacing, value, nameof(ShowVerticalSpacing)); }
    }

    public double VerticalSpace
    {
      get { return 0; }
      set { }
    }


    public string AdvancedTextEditingToggleTooltip
    {
      get
      {
        // Shows the hide text while advanced editing is open and the show text while it is closed.
        return ShowAdvancedTextEditing ? Resources.IDS_Tooltip_Hide_Advanced_Text_Editing_Properties : Resources.IDS_Tooltip_Show_Advanced_Text_Editing_Properties;
      }
    }

    private void ToggleAdvancedTextEditing()
    {
      ShowAdvancedTextEditing = !ShowAdvancedTextEditing;
    }

    /// <summary>
    /// Created on first read and cached in _toggleAdvancedTextEditingCommand. It can always
    /// execute, and it flips ShowAdvancedTextEditing, which also refreshes the tooltip.
    /// </summary>
    public ICommand ToggleAdvancedTextEditingCommand => _toggleAdvancedTextEditingCommand ?? (_toggleAdvancedTextEditingCommand = new RelayCommand(ToggleAdvancedTextEditing, () => true));


    ICommand _toggleAdvancedTextEditingCommand;

    /// <summary>
    /// Exposes the constructor's null-checked freezer to satisfy IHistoryFreezerProvider.
    /// </summary>
    public IHistoryFreezer HistoryFreezer => _historyFreezer;
  }
}
