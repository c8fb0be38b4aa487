/*
 * Holds the editable state of one arrow quick property, identified by the Index passed to the base
 * class, and sends stroke style and width changes to the quick-properties gate. The constructor
 * checks its dependencies, writes the color fields directly, and assigns style and width through
 * their setters so the gate also gets those starting values. CopyProperties replays another arrow
 * view model's values through the same setters inside the base class's UI-updating wrapper.
 */
using System;
using System.Windows;
using System.Windows.Media;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using Theming.Colors;
using WPFCommonFiles.ViewModel;
using InteropDependencies.QuickProperties;
using ObsaDex.ExtensibilityFramework.Product;
using WPFSharedFiles;

namespace WPFPropertiesPanel.QuickProperties
{
	public partial class QuickPropertiesArrowViewModel : BaseQuickPropertyViewModel, IHistoryFreezerProvider
	{
		private readonly IQuickProperties _quickPropertiesGate;
		private readonly IFeatureSwitchAppContext _featureSwitchAppContext;
		public IHistoryFreezer HistoryFreezer { get; }

		public IColorPickerStateViewModel ColorPickerStateViewModel { get; private set; }
		public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; private set; }

		public QuickPropertiesArrowViewModel(IQuickProperties quickPropertiesGate, IColorPickerStateViewModel colorPickerStateViewModel, 
												IHistoryFreezer historyFreezer, IThemeColorPaletteFactory themeColorPaletteFactory, 
												int index, string label, Color strokeColor, double strokeWidth, RemixCalloutStrokeStyle style, 
                                                IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker, IFeatureSwitchAppContext featureSwitchAppContext)
			: base(index, label, editingAnalyticsEventTrackerTracker)
		{
			_quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
			_featureSwitchAppContext = featureSwitchAppContext ?? throw new ArgumentNullException(nameof(featureSwitchAppContext));
			ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
			HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
			ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
			// The color goes straight into its fields; unlike style and width, it is not sent to
			// the gate.
			_strokeColor = strokeColor;
			_strokeColorAlpha = strokeColor.A;
			SelectedArrowStyle = style; //do not set the private version since we need to call to the gateproperties
			StrokeWidth = strokeWidth;//do not set the private version since we need to call to the gateproperties
		}

		/// <summary>
		/// Read from the feature switch on every access, not cached.
		/// </summary>
		public bool ShouldShowArrowQuickProperties => _featureSwitchAppContext.IsFeatureEnabled(FeatureSwitchNames.ArrowQuickProperties);

		private RemixCalloutStrokeStyle _selectedArrowStyle;

		public RemixCalloutStrokeStyle SelectedArrowStyle
		{
			get { return _selectedArrowStyle; }
			set
			{
				// The gate gets the style as a string from CalloutConverter, tagged with this
				// property's Index, and only when SetProperty reports a change.
				if (SetProperty(ref _selectedArrowStyle, value))//do not set the private because we need to call the call to set the gateproperties
				{
					_quickPropertiesGate.ChangeQuickPropertiesStrokeStyle(Index, CalloutConverter.StrokeStyleToString(_selectedArrowStyle));	
				}
			}
		}

		private double _strokeWidth;
		public double StrokeWidth
		{
			get { return _strokeWidth; }
			set
			{
				// As with the style, the gate is only called when SetProperty reports a new width.
				if (SetProperty(ref _strokeWidth, value))
				{
					_quickPropertiesGate.ChangeQuickPropertiesStrokeWidth(Index, _strokeWidth);
				}
			}
		}

		/// <summary>
		/// Alpha of the stroke color, captured in the constructor and again in CopyProperties.
		/// </summary>
		private byte _strokeColorAlpha;
		private Color _strokeColor;
		public Color StrokeColor
		{
			get { return _strokeColor; }
			// Only raises the change through SetProperty; no gate call is made for color.
			set { SetProperty(ref _strokeColor, value); }
		}

		public override void CopyProperties(BaseQuickPropertyViewModel vm)
		{
			CopyPropertiesWithUIUpdating(() =>
			{
				CopyBaseProperties(vm);
				// The cast throws InvalidCastException if vm is a different quick-property view
				// model type.
				var arrowVm = (QuickPropertiesArrowViewModel) vm;
				_strokeColorAlpha = arrowVm.StrokeColor.A;

				// Going through the setters means width and style reach the gate under this
				// instance's Index, while color does not.
				StrokeWidth = arrowVm.StrokeWidth;
				StrokeColor = arrowVm.StrokeColor;
				SelectedArrowStyle = arrowVm.SelectedArrowStyle;
			});
		}
	}
}
