/*
 * Edits an audio compression effect through three integer settings, ratio, threshold and gain, and
 * sends each changed value to the properties panel as an effect property. A variation preset ties
 * the three together. Choosing Low, Medium or High writes that preset's fixed triple inside one
 * history-freezer edit. UpdateVariationPreset works the other way and names the preset that the
 * current triple matches. The shared _isModifying flag keeps these two paths from feeding back
 * into each other, and the revertable flags mirror what the caller passes to
 * UpdateRevertableProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
	public class AudioCompressionViewModel : ViewModelBase, IAudioCompressionViewModel
	{
		#region Fields
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IGetPropertySetterProvider _getPropertySetterProvider;

		/// <summary>
		/// A preset matches only when ratio, threshold and gain all equal the constants of the same
		/// level: Low is 5, -15 and 3; Medium is 10, -20 and 9; High is 20, -30 and 19.
		/// </summary>
		private const int RatioLow = 5;
		private const int RatioMedium = 10;
		private const int RatioHigh = 20;

		private const int ThresholdLow = -15;
		private const int ThresholdMedium = -20;
		private const int ThresholdHigh = -30;

		private const int GainLow = 3;
		private const int GainMedium = 9;
		private const int GainHigh = 19;
		#endregion

		#region Constructors
		/// <summary>
		/// Every injected dependency is required, and a null argument throws ArgumentNullException.
		/// Only the bypass view model is built here, bound to the panel and the AudioCompression
		/// effect type. Variations are listed Custom first and then from High down to Low.
		/// </summary>
		public AudioCompressionViewModel(IPropertiesPanel propertiesPanel,
			IGetPropertySetterProvider getPropertySetterProvider,
			IEffectModifier effectModifier,
			ITimelineSelectionState timelineSelectionState,
			IThemeColorPaletteFactory themeColorPaletteFactory,
			IColorPickerStateViewModel colorPickerStateViewModel,
			IHistoryFreezer historyFreezer,
			IPresetableEffectViewModel presetableEffectViewModel)
		{
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			_getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
			EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
			TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
			ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
			ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
			HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
			PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
			BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.AudioCompression);
			PropertiesExpander = new PropertiesExpander();
			VolumeVariations = new List<VolumeVariation>
			{
				new VolumeVariation(VariationPresets.Custom),
				new VolumeVariation(VariationPresets.High),
				new VolumeVariation(VariationPresets.Medium),
				new VolumeVariation(VariationPresets.Low)
			};
		}
		#endregion

		#region Properties

		public ITimelineSelectionState TimelineSelectionState { get; }
		public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
		public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
		public IHistoryFreezer HistoryFreezer { get; }
		public IBypassableEffectViewModel BypassableEffectViewModel { get; }
		public IPropertiesExpander PropertiesExpander { get; }
		public IPresetableEffectViewModel PresetableEffectViewModel { get; }
		public IEffectModifier EffectModifier { get; }

		private int _ratio;
		public int Ratio
		{
			get => _ratio;
			set
			{
				// The panel is updated only when SetProperty reports a change, and the threshold
				// and gain setters follow the same rule.
				if (SetProperty(ref _ratio, value, nameof(Ratio)))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(
						PropertyType.AudioCompressionRatio,
						_ratio,
						_getPropertySetterProvider.GetPropertySetter(PropertyCategory.AudioEffect));
				}
			}
		}

		private bool _isRatioRevertable;
		public bool IsRatioRevertable
		{
			get => _isRatioRevertable;
			set => SetProperty(ref _isRatioRevertable, value, nameof(IsRatioRevertable));
		}

		private int _threshold;
		public int Threshold
		{
			get => _threshold;
			set
			{
				if (SetProperty(ref _threshold, value, nameof(Threshold)))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(
						PropertyType.AudioCompressionThreshold,
						_threshold,
						_getPropertySetterProvider.GetPropertySetter(PropertyCategory.AudioEffect));
				}
			}
		}

		private bool _isThresholdRevertable;
		public bool IsThresholdRevertable
		{
			get => _isThresholdRevertable;
			set => SetProperty(ref _isThresholdRevertable, value, nameof(IsThresholdRevertable));
		}

		private int _gain;
		public int Gain
		{
			get => _gain;
			set
			{
				if (SetProperty(ref _gain, value, nameof(Gain)))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(
						PropertyType.AudioCompressionGain,
						_gain,
						_getPropertySetterProvider.GetPropertySetter(PropertyCategory.AudioEffect));
				}
			}
		}

		private bool _isGainRevertable;
		public bool IsGainRevertable
		{
			get => _isGainRevertable;
			set => SetProperty(ref _isGainRevertable, value, nameof(IsGainRevertable));
		}

		private VariationPresets _variationPreset;
		public VariationPresets VariationPreset
		{
			get => _variationPreset;
			set
			{
				// The preset's values are applied first, and only then is the change to
				// IsVariationPresetEditable announced.
				if (SetProperty(ref _variationPreset, value, nameof(VariationPreset)))
				{
					UpdateBasedOnPreset();
					OnPropertyChanged(nameof(IsVariationPresetEditable));
				}
			}
		}

		public bool IsVariationPresetEditable => VariationPreset == VariationPresets.Custom;

		public IEnumerable<VolumeVariation> VolumeVariations { get; }
		#endregion

		#region Revert Commands
		/// <summary>
		/// Reverts all three compression properties in one RevertEffect call with the revert
		/// setter, instead of three separate property reverts.
		/// </summary>
		private void RevertAll()
		{
			var properties = new List<PropertyType>
			{
				PropertyType.AudioCompressionRatio,
				PropertyType.AudioCompressionThreshold,
				PropertyType.AudioCompressionGain
			};
			_propertiesPanel.RevertEffect(EffectType.AudioCompression, properties, _getPropertySetterProvider.GetRevertPropertySetter());
		}

		private System.Windows.Input.ICommand _revertAllCommand;
		/// <summary>
		/// Created on first access and then cached; this command and the per-property revert
		/// commands below can always execute.
		/// </summary>
		public System.Windows.Input.ICommand RevertAllCommand
			=> _revertAllCommand ?? (_revertAllCommand = new WPFCommonViewModel.Command.RelayCommand(() =>
			{
				RevertAll();
			}, () => true));

		private System.Windows.Input.ICommand _revertRatioCommand;
		public System.Windows.Input.ICommand RevertRatioCommand
			=> _revertRatioCommand ?? (_revertRatioCommand = new WPFCommonViewModel.Command.RelayCommand(() =>
			{
				_propertiesPanel.RevertPropertyValue(PropertyType.AudioCompressionRatio, _getPropertySetterProvider.GetRevertPropertySetter());
			}, () => true));

		private System.Windows.Input.ICommand _revertThresholdCommand;
		public System.Windows.Input.ICommand RevertThresholdCommand
			=> _revertThresholdCommand ?? (_revertThresholdCommand = new WPFCommonViewModel.Command.RelayCommand(() =>
			{
				_propertiesPanel.RevertPropertyValue(PropertyType.AudioCompressionThreshold, _getPropertySetterProvider.GetRevertPropertySetter());
			}, () => true));

		private System.Windows.Input.ICommand _revertGainCommand;
		public System.Windows.Input.ICommand RevertGainCommand
			=> _revertGainCommand ?? (_revertGainCommand = new WPFCommonViewModel.Command.RelayCommand(() =>
			{
				_propertiesPanel.RevertPropertyValue(PropertyType.AudioCompressionGain, _getPropertySetterProvider.GetRevertPropertySetter());
			}, () => true));
		#endregion
		/// <summary>
		/// UpdateBasedOnPreset and UpdateVariationPreset both set this flag while they run, and
		/// each returns at once if it is already set. As a result, writing the three values cannot
		/// re-derive the preset half-way through.
		/// </summary>
		private bool _isModifying;
		private void UpdateBasedOnPreset()
		{
			if (_isModifying)
			{
				return;
			}
			_isModifying = true;

			HistoryFreezer.StartControlEdit(WPFCommonFiles.AttachedProperties.FreezeType.TextInput);

			// Custom has no case, so choosing it still opens and closes the history edit but
			// leaves ratio, threshold and gain as they are.
			switch (_variationPreset)
			{
				case VariationPresets.Low:
					Ratio = RatioLow;
					Threshold = ThresholdLow;
					Gain = GainLow;
					break;

				case VariationPresets.Medium:
					Ratio = RatioMedium;
					Threshold = ThresholdMedium;
					Gain = GainMedium;
					break;

				case VariationPresets.High:
					Ratio = RatioHigh;
					Threshold = ThresholdHigh;
					Gain = GainHigh;
					break;
			}

			HistoryFreezer.EndControlEdit(WPFCommonFiles.AttachedProperties.FreezeType.TextInput, false);
			_isModifying = false;
		}

		private bool IsLow()
		{
			return Ratio == RatioLow && Threshold == ThresholdLow && Gain == GainLow;
		}

		private bool IsMedium()
		{
			return Ratio == RatioMedium && Threshold == ThresholdMedium && Gain == GainMedium;
		}

		private bool IsHigh()
		{
			return Ratio == RatioHigh && Threshold == ThresholdHigh && Gain == GainHigh;
		}

		/// <summary>
		/// Checks Low, Medium and High in that order and otherwise falls back to Custom. It does
		/// nothing while Custom is selected, so values edited under Custom are never mapped back to
		/// a named preset here. Example: with Medium selected, changing the ratio to 20 while
		/// threshold stays -20 and gain stays 9 matches no triple, and the preset becomes Custom.
		/// </summary>
		public void UpdateVariationPreset()
		{
			if (_isModifying)
				return;

			if (VariationPreset == VariationPresets.Custom)
				return;

			// Because the flag is set, the VariationPreset assignments below skip
			// UpdateBasedOnPreset, so only the preset changes and the current values are kept.
			_isModifying = true;

			if (IsLow())
			{
				VariationPreset = VariationPresets.Low;
			}
			else if (IsMedium())
			{
				VariationPreset = VariationPresets.Medium;
			}
			else if (IsHigh())
			{
				VariationPreset = VariationPresets.High;
			}
			else
			{
				VariationPreset = VariationPresets.Custom;
			}

			_isModifying = false;
		}

		/// <summary>
		/// Each flag is true only when its property type appears in the sequence. The sequence is
		/// searched once per property, and a null argument throws from Contains.
		/// </summary>
		public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
		{
			IsGainRevertable = revertableProperties.Contains(PropertyType.AudioCompressionGain);
			IsThresholdRevertable = revertableProperties.Contains(PropertyType.AudioCompressionThreshold);
			IsRatioRevertable = revertableProperties.Contains(PropertyType.AudioCompressionRatio);
		}

		/// <summary>
		/// Writes the Medium triple first, with each value reaching the panel if it changed. When
		/// the preset then switches to Medium, UpdateBasedOnPreset assigns the same numbers again.
		/// </summary>
		public void Clear()
		{
			Ratio = RatioMedium;
			Threshold = ThresholdMedium;
			Gain = GainMedium;
			VariationPreset = VariationPresets.Medium;
		}
	}
}
