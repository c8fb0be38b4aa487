/*
 * Backs the color tint panel, which has a light tone color, a dark tone color, intensity,
 * desaturation and ease-in/ease-out timing. Each setter stores the value and forwards it to the
 * shared properties panel, but only when SetProperty reports a change. Property values go with the
 * setter fetched for the ColorEffect category. Colors travel as four channels scaled from 0–255 to
 * 0–1, and intensity and desaturation travel as percentages divided by 100. Host code feeds state
 * back in through UpdateColorTintRevertableProperties and UpdateEaseInOutProperties, which drive
 * the revertable flags the view binds to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using Theming.Colors;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
	public class ColorTintViewModel: ViewModelBase, IColorTintViewModel, IHistoryFreezerProvider
	{
		private readonly IGetPropertySetterProvider _getPropertySetterProvider;
		private readonly IPropertiesPanel _propertiesPanel;

		public IEffectModifier EffectModifier { get; }
		public ITimelineSelectionState TimelineSelectionState { get; }
		public IPresetableEffectViewModel PresetableEffectViewModel { get; }
		public IBypassableEffectViewModel BypassableEffectViewModel { get; }
		public IPropertiesExpander PropertiesExpander { get; }
		public IHistoryFreezer HistoryFreezer { get; }
		public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
		public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

		public IPropertyReverter PropertyReverter { get; }

		/// <summary>
		/// All nine dependencies are required and null throws ArgumentNullException. The bypass
		/// toggle is built here and tied to EffectType.ColorEffect, and the expander is built here
		/// with no arguments.
		/// </summary>
		public ColorTintViewModel(IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState, IPresetableEffectViewModel presetableEffectViewModel, IHistoryFreezer historyFreezer, IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider, IThemeColorPaletteFactory themeColorPaletteFactory, IColorPickerStateViewModel colorPickerStateViewModel, IPropertyReverter propertyReverter)
		{
			EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
			TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
			PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
			HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			_getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
			ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
			ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
			PropertyReverter = propertyReverter ?? throw new ArgumentNullException(nameof(propertyReverter));

			BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.ColorEffect);
			PropertiesExpander = new PropertiesExpander();
		}

		/// <summary>
		/// Starts as opaque black, but the panel is not told about this starting value, only about
		/// later assignments that differ from it.
		/// </summary>
		private Color _lightToneColor = Colors.Black;
		public Color LightToneColor
		{
			get => _lightToneColor;
			set
			{
				// The result of SetProperty gates the push, so assigning the same color again
				// sends nothing to the panel.
				if (SetProperty(ref _lightToneColor, value, nameof(LightToneColor)))
				{
					// Each byte channel is divided by 255.0 to give a value from 0 to 1, so R =
					// 128 becomes about 0.502 and A = 255 becomes 1.0. The double literal matters:
					// dividing a byte by the integer 255 would be integer division and yield only
					// 0 or 1.
					var doublePropertyValues = new Dictionary<PropertyType, double>
					{
						[PropertyType.ColorTintLightToneRed] = (value.R / 255.0),
						[PropertyType.ColorTintLightToneGreen] = (value.G / 255.0),
						[PropertyType.ColorTintLightToneBlue] = (value.B / 255.0),
						[PropertyType.ColorTintLightToneAlpha] = (value.A / 255.0)
					};

					// All four channels go to the panel in a single call, together with a setter
					// fetched fresh for the ColorEffect category.
					_propertiesPanel.ChangeEffectDoublePropertyValues(doublePropertyValues, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ColorEffect));
				}
			}
		}

		/// <summary>
		/// Swatch visibility is view-only state and is never sent to the panel.
		/// </summary>
		private bool _showLightToneColorSwatch = true;
		public bool ShowLightToneColorSwatch
		{
			get => _showLightToneColorSwatch;
			set => SetProperty(ref _showLightToneColorSwatch, value, nameof(ShowLightToneColorSwatch));
		}

		/// <summary>
		/// Revertable flags are stored values, assigned only by
		/// UpdateColorTintRevertableProperties, and never derived from the color itself.
		/// </summary>
		private bool _isLightToneColorRevertable;
		public bool IsLightToneColorRevertable { get => _isLightToneColorRevertable; set => SetProperty(ref _isLightToneColorRevertable, value, nameof(IsLightToneColorRevertable)); }

		private Color _darkToneColor = Colors.Black;
		public Color DarkToneColor
		{
			get => _darkToneColor;
			set
			{
				if (SetProperty(ref _darkToneColor, value, nameof(DarkToneColor)))
				{
					var doublePropertyValues = new Dictionary<PropertyType, double>
					{
						[PropertyType.ColorTintDarkToneRed] = (value.R / 255.0),
						[PropertyType.ColorTintDarkToneGreen] = (value.G / 255.0),
						[PropertyType.ColorTintDarkToneBlue] = (value.B / 255.0),
						[PropertyType.ColorTintDarkToneAlpha] = (value.A / 255.0)
					};

					_propertiesPanel.ChangeEffectDoublePropertyValues(doublePropertyValues, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ColorEffect));
				}
			}
		}

		private bool _showDarkToneColorSwatch = true;
		public bool ShowDarkToneColorSwatch
		{
			get => _showDarkToneColorSwatch;
			set => SetProperty(ref _showDarkToneColorSwatch, value, nameof(ShowDarkToneColorSwatch));
		}

		private bool _isDarkToneColorRevertable;
		public bool IsDarkToneColorRevertable { get => _isDarkToneColorRevertable; set => SetProperty(ref _isDarkToneColorRevertable, value, nameof(IsDarkToneColorRevertable)); }

		private double _intensity;
		public double Intensity
		{
			get => _intensity;
			set
			{
				if (SetProperty(ref _intensity, value, nameof(Intensity)))
				{
					// The view works in percent, so 40 reaches the panel as 0.4.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ColorTintIntensity, value / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ColorEffect));
				}
			}
		}

		private double _desaturate;
		public double Desaturate
		{
			get => _desaturate;
			set
			{
				if (SetProperty(ref _desaturate, value, nameof(Desaturate)))
				{
					// Scaled the same way as intensity, so 100 reaches the panel as 1.0.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ColorTintDesaturate, value / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ColorEffect));
				}
			}
		}

		private bool _isIntensityRevertable;
		public bool IsIntensityRevertable { get => _isIntensityRevertable; set => SetProperty(ref _isIntensityRevertable, value, nameof(IsIntensityRevertable)); }

		private bool _isDesaturateRevertable;
		public bool IsDesaturateRevertable { get => _isDesaturateRevertable; set => SetProperty(ref _isDesaturateRevertable, value, nameof(IsDesaturateRevertable)); }

		/// <summary>
		/// Expects a non-null list, and any type missing from it clears the matching flag.
		/// Intensity and desaturation each map to a single property type. A tone color counts as
		/// revertable if any one of its component properties from PropertyComponentsProvider
		/// appears in the list.
		/// </summary>
		public void UpdateColorTintRevertableProperties(List<PropertyType> revertableProperties)
		{
			IsIntensityRevertable = revertableProperties.Contains(PropertyType.ColorTintIntensity);
			IsDesaturateRevertable = revertableProperties.Contains(PropertyType.ColorTintDesaturate);
			IsLightToneColorRevertable = revertableProperties.Intersect(PropertyComponentsProvider.ColorTintLightToneColorProperties).Any();
			IsDarkToneColorRevertable = revertableProperties.Intersect(PropertyComponentsProvider.ColorTintDarkToneColorProperties).Any();
		}

		/// <summary>
		/// Computed from the current value, where an ease of 0 means there is nothing to revert.
		/// Because these have no backing field, the ease setters must raise their change
		/// notifications by hand.
		/// </summary>
		public bool IsEaseInRevertable => EaseIn != 0;
		public bool IsEaseOutRevertable => EaseOut != 0;

		private double _easeIn;
		public double EaseIn
		{
			get => _easeIn;
			set
			{
				if (SetProperty(ref _easeIn, value, nameof(EaseIn)))
				{
					// Ease values go to the panel unscaled and keyed by effect type, not by
					// property type.
					_propertiesPanel.ChangeEffectEaseIn(EffectType.ColorEffect, _easeIn);
					OnPropertyChanged(nameof(IsEaseInRevertable));
				}
			}
		}

		private double _easeOut;
		public double EaseOut
		{
			get => _easeOut;
			set
			{
				if (SetProperty(ref _easeOut, value, nameof(EaseOut)))
				{
					_propertiesPanel.ChangeEffectEaseOut(EffectType.ColorEffect, _easeOut);
					OnPropertyChanged(nameof(IsEaseOutRevertable));
				}
			}
		}
		public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
		{
			// Assigning through the setters means a changed value is also sent back to the panel
			// through ChangeEffectEaseIn or ChangeEffectEaseOut, while an unchanged value is
			// dropped by SetProperty.
			EaseIn = args.ColorTintEaseIn;
			EaseOut = args.ColorTintEaseOut;
		}
		private ICommand _revertColorTintCommand;
		public ICommand RevertColorTintCommand
		{
			// Built once on first access and then cached. Reverting the whole effect is handed to
			// PropertyReverter rather than to the properties panel.
			get { return _revertColorTintCommand ?? (_revertColorTintCommand = new RelayCommand(() =>
			{
				PropertyReverter.RevertEffect(EffectType.ColorEffect);
			})); }
		}
	}
}
