/*
 * Holds the editable state of one callout quick property: its fill and outline colours and flags,
 * and the selected callout shape. It sends shape choices to the IQuickProperties gate. The
 * constructor receives the shape as a file name and maps it to a library shape name. From that it
 * decides whether the callout is a Box or a Label, then picks the matching combo-box item from
 * that category's list. CopyProperties moves all of this from another callout view model inside
 * one UI-updating batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.ViewModel;
using System.Diagnostics;
using ObsaDex.ExtensibilityFramework.Product;
using WPFSharedFiles;
using InteropDependencies.QuickProperties;
using Theming.Colors;

namespace WPFPropertiesPanel.QuickProperties
{
  [DebuggerDisplay("QuickPropertiesCalloutViewModel Label: {Label}; FillColor: {FillColor}; Callout: {SelectedRemixCallout}")]
  public class QuickPropertiesCalloutViewModel : BaseQuickPropertyViewModel, IHistoryFreezerProvider
   {
    /// <summary>
    /// Receives ChangeQuickPropertiesShape calls, keyed by Index, whenever the selected shape
    /// changes.
    /// </summary>
    private readonly IQuickProperties _quickPropertiesGate;

    /// <summary>
    /// Alpha channels taken from the fill and outline colours at construction and again on every
    /// copy.
    /// </summary>
    private byte _fillColorAlpha;
    private byte _outlineAlpha;
    private Color _fillColor;
    private bool _hasFill;
    private bool _hasOutline;
    private Color _outlineColor;
    /// <summary>
    /// Set once in the constructor; it decides whether the shape list is RemixShapes (Box) or
    /// RemixShapesWithText (Label).
    /// </summary>
    private CalloutCategory _calloutCategory;
    private readonly IFeatureSwitchAppContext _featureSwitchAppContext;
    private CalloutShapeComboBoxItem _selectedRemixShapeNoText;

    public IHistoryFreezer HistoryFreezer { get; }
    public IEnumerable<CalloutShapeComboBoxItem> RemixShapes { get; private set; }
    public IEnumerable<CalloutShapeComboBoxItem> RemixShapesWithText { get; private set; }
    public IColorPickerStateViewModel ColorPickerStateViewModel { get; private set; }
    public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; private set; }

    public QuickPropertiesCalloutViewModel(IQuickProperties quickPropertiesGate, 
      IColorPickerStateViewModel colorPickerStateViewModel, 
      IHistoryFreezer historyFreezer,
      IThemeColorPaletteFactory themeColorPaletteFactory,
      int index, 
      string label, 
      Color fillColor,
      string shape,
      Color outlineColor,
      bool hasFill,
      bool hasOutline,
      IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
      IFeatureSwitchAppContext featureSwitchAppContext)
      : base(index, label, editingAnalyticsEventTrackerTracker)
    {
      _quickPropertiesGate = quickPropertiesGate;
      RemixShapes = RemixCalloutInfoProvider.RemixShapes;
      RemixShapesWithText = RemixCalloutInfoProvider.RemixShapesWithText;
      ColorPickerStateViewModel = colorPickerStateViewModel;
      HistoryFreezer = historyFreezer;
      ThemeColorPaletteFactory = themeColorPaletteFactory;
      // Only featureSwitchAppContext is null-checked here; the other services are stored as given.
      this._featureSwitchAppContext = featureSwitchAppContext ?? throw new ArgumentNullException(nameof(featureSwitchAppContext));

      // Colours go straight into their fields without change notification, while the two flags
      // below go through their notifying setters.
      _fillColor = fillColor;
      _fillColorAlpha = fillColor.A;
      _outlineColor = outlineColor;
      _outlineAlpha = outlineColor.A;
      HasFill = hasFill;
      HasOutline = hasOutline;

      // SetCalloutCategory must run first, because SetRemixShapeFromString picks its list from
      // _calloutCategory. The shape is assigned through SelectedRemixCallout, so a shape that is
      // found is already sent to the gate during construction.
      SetCalloutCategory(shape);
      SetRemixShapeFromString(shape);
    }

    public Color FillColor
    {
      get { return _fillColor; }
      set { SetProperty(ref _fillColor, value, nameof(FillColor)); }
    }

    public bool HasFill
    {
      get { return _hasFill; }
      set { SetProperty(ref _hasFill, value, nameof(HasFill)); }
    }

    public bool HasOutline
    {
      get => _hasOutline;
      set => SetProperty(ref _hasOutline, value, nameof(HasOutline));
    }

    public Color OutlineColor
    {
      get => _outlineColor;
      set => SetProperty(ref _outlineColor, value, nameof(OutlineColor));
    }

    /// <summary>
    /// vm must be a QuickPropertiesCalloutViewModel, or the cast throws InvalidCastException.
    /// SelectedRemixCallout is assigned through its setter, so a differing shape is also pushed to
    /// the gate for this Index.
    /// </summary>
    public override void CopyProperties(BaseQuickPropertyViewModel vm)
    {
      CopyPropertiesWithUIUpdating(() =>
      {
        CopyBaseProperties(vm);

        var qpCalloutVM = (QuickPropertiesCalloutViewModel) vm;
        _fillColorAlpha = qpCalloutVM.FillColor.A;
        FillColor = qpCalloutVM.FillColor;
        _outlineAlpha = qpCalloutVM.OutlineColor.A;
        OutlineColor = qpCalloutVM.OutlineColor;
        SelectedRemixCallout = qpCalloutVM.SelectedRemixCallout;
        HasFill = qpCalloutVM.HasFill;
        HasOutline = qpCalloutVM.HasOutline;
      });
    }

    /// <summary>
    /// Recomputed on each read. The category is fixed after construction, so this instance always
    /// yields the same list.
    /// </summary>
    public IEnumerable<CalloutShapeComboBoxItem> AvailableRemixCallouts => GetRemixShapesFromCategory(_calloutCategory);

    public CalloutShapeComboBoxItem SelectedRemixCallout
    {
      get => _selectedRemixShapeNoText;
      set
      {
        // The gate is told only when SetProperty reports a change. Before the call, the shape name
        // is mapped back to its file name through RemixCalloutShapeToFileMap.
        if (SetProperty(ref _selectedRemixShapeNoText, value, nameof(SelectedRemixCallout)))
        {
          _quickPropertiesGate.ChangeQuickPropertiesShape(Index, CalloutConverter.RemixCalloutShapeToFileMap[_selectedRemixShapeNoText.CalloutShape]);
        }
      }
    }

    private IEnumerable<CalloutShapeComboBoxItem> GetRemixShapesFromCategory(CalloutCategory calloutCategory)
    {
      return calloutCategory == CalloutCategory.Box ? RemixShapes : RemixShapesWithText;
    }

    // Shape is an actual file name so we map it to the shape that is exposed by the libs
    private string GetShapeFromShapeMap(string shape)
    {
      // Null, empty and unknown file names all end as an empty string, because TryGetValue leaves
      // outString null on a miss.
      if (string.IsNullOrEmpty(shape))
      {
        return string.Empty;
      }

      CalloutConverter.RemixCalloutFileToShapeMap.TryGetValue(shape, out string outString);
      return outString ?? string.Empty;
    }

    //The Callout VM is constructed with a string. Since that string is the actual file name we
    //first need to map that to the proper shape. Then we iterate through our ViewModelList and find 
    //the shape corresponding to ShapeMap[shape] and set our SelectedCallout to that
    private void SetRemixShapeFromString(string shape)
    {
      var validShape = GetShapeFromShapeMap(shape);
      var viewmodelList = _calloutCategory == CalloutCategory.Box ? RemixShapes : RemixShapesWithText;

      // FirstOrDefault gives null when no item in the category's list has the mapped shape, for
      // example with an empty or unknown file name.
      SelectedRemixCallout =   viewmodelList.FirstOrDefault(x => x.CalloutShape == validShape);
    }

    private void SetCalloutCategory(string shape)
    {
      var validShape = GetShapeFromShapeMap(shape);
      // The callout is a Box when the mapped shape appears among RemixShapes and a Label
      // otherwise. A shape found only in RemixShapesWithText, or not found at all, is therefore
      // treated as a Label.
      _calloutCategory = RemixShapes.FirstOrDefault(c => c.CalloutShape == validShape) != null
        ? CalloutCategory.Box
        : CalloutCategory.Label;
    }

    /// <summary>
    /// Evaluated on every read, so it follows the AutoQuickProperties switch at that moment; no
    /// change notification is raised here when the switch flips.
    /// </summary>
    public bool ShouldHideShapePicker => _featureSwitchAppContext.IsFeatureEnabled(FeatureSwitchNames.AutoQuickProperties);
  }
}
