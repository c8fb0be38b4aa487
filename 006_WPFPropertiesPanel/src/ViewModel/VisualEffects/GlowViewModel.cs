/*
 * Backs the glow panel, which has two effect values, intensity and radius, plus ease-in and
 * ease-out timing. Setters forward each changed value to the properties panel with the Glow
 * category's setter. Revert commands go through the same panel using the setter from
 * GetRevertPropertySetter, for the whole effect or a single property; the ease reverts are called
 * by effect type alone. The host pushes in the intensity and radius revertable flags through
 * UpdateGlowRevertableProperties, while the ease flags are derived from the current values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
	public class GlowViewModel: ViewModelBase, IHistoryFreezerProvider
	{
		private readonly IGetPropertySetterProvider _getPropertySetterProvider;
		private readonly IPropertiesPanel _propertiesPanel;
		/// <summary>
		/// The set of properties that RevertGlow resets together. A glow property left out of this
		/// list is not reset by the whole-effect revert.
		/// </summary>
		private List<PropertyType> _glowProperties = new List<PropertyType>() { PropertyType.GlowIntensity, PropertyType.GlowRadius };

		/// <summary>
		/// All six dependencies are required. The bypass toggle is tied to EffectType.Glow.
		/// </summary>
		public GlowViewModel(IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState, IPresetableEffectViewModel presetableEffectViewModel, IHistoryFreezer historyFreezer, IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider)
		{
			EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
			TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
			PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
			HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			_getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));

			BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.Glow);
			PropertiesExpander = new PropertiesExpander();
		}

		public IEffectModifier EffectModifier { get; }
		public ITimelineSelectionState TimelineSelectionState { get; }
		public IPresetableEffectViewModel PresetableEffectViewModel { get; }
		public IBypassableEffectViewModel BypassableEffectViewModel { get; }
		public IPropertiesExpander PropertiesExpander { get; }

		private double _intensity;
		public double Intensity
		{
			get => _intensity;
			set
			{
				if (SetProperty(ref _intensity, value, nameof(Intensity)))
				{
					// Percent becomes a fraction, so 25 is sent as 0.25.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.GlowIntensity, value / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Glow));
				}
			}
		}

		private double _radius;
		public double Radius
		{
			get => _radius;
			set
			{
				if (SetProperty(ref _radius, value, nameof(Radius)))
				{
					// Radius is sent as is, with no scaling, unlike intensity.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.GlowRadius, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Glow));
				}
			}
		}

		private bool _isIntensityRevertable;
		/// <summary>
		/// Stored flags, set only by UpdateGlowRevertableProperties.
		/// </summary>
		public bool IsIntensityRevertable { get => _isIntensityRevertable; set => SetProperty(ref _isIntensityRevertable, value, nameof(IsIntensityRevertable)); }

		private bool _isRadiusRevertable;
		public bool IsRadiusRevertable { get => _isRadiusRevertable; set => SetProperty(ref _isRadiusRevertable, value, nameof(IsRadiusRevertable)); }

		/// <summary>
		/// A nonzero ease means it can be reverted. Since these flags are computed, the ease
		/// setters below raise their notifications.
		/// </summary>
		public bool IsGlowEaseInRevertable => GlowEaseIn != 0;
		public bool IsGlowEaseOutRevertable => GlowEaseOut != 0;

		private double _glowEaseIn;
		public double GlowEaseIn
		{
			get => _glowEaseIn;
			set
			{
				if (SetProperty(ref _glowEaseIn, value, nameof(GlowEaseIn)))
				{
					_propertiesPanel.ChangeEffectEaseIn(EffectType.Glow, _glowEaseIn);
					OnPropertyChanged(nameof(IsGlowEaseInRevertable));
				}
			}
		}

		private double _glowEaseOut;
		public double GlowEaseOut
		{
			get => _glowEaseOut;
			set
			{
				if (SetProperty(ref _glowEaseOut, value, nameof(GlowEaseOut)))
				{
					_propertiesPanel.ChangeEffectEaseOut(EffectType.Glow, _glowEaseOut);
					OnPropertyChanged(nameof(IsGlowEaseOutRevertable));
				}
			}
		}
		public IHistoryFreezer HistoryFreezer { get; }

		private ICommand _revertGlowCommand;
		public ICommand RevertGlowCommand
		{
			get { return _revertGlowCommand ?? (_revertGlowCommand = new RelayCommand(RevertGlow)); }
		}

		private void RevertGlow()
		{
			// Resets every property in _glowProperties in one call, using the revert setter rather
			// than the editing setter.
			_propertiesPanel.RevertEffect(EffectType.Glow, _glowProperties, _getPropertySetterProvider.GetRevertPropertySetter());
		}

		private ICommand _revertRadiusCommand;
		public ICommand RevertRadiusCommand
		{
			// Built lazily and then cached. Both per-property commands share RevertGlowProperty
			// and differ only in the property type they pass.
			get { return _revertRadiusCommand ?? (_revertRadiusCommand = new RelayCommand(() =>
			{
				RevertGlowProperty(PropertyType.GlowRadius);
			})); }
		}

		private ICommand _revertIntensityCommand;
		public ICommand RevertIntensityCommand
		{
			get { return _revertIntensityCommand ?? (_revertIntensityCommand = new RelayCommand(() =>
			{
				RevertGlowProperty(PropertyType.GlowIntensity);
			})); }
		}

		private ICommand _revertGlowEaseInCommand;
		public ICommand RevertGlowEaseInCommand
		{
			get { return _revertGlowEaseInCommand ?? (_revertGlowEaseInCommand = new RelayCommand(RevertGlowEaseIn)); }
		}

		private ICommand _revertGlowEaseOutCommand;
		public ICommand RevertGlowEaseOutCommand
		{
			get { return _revertGlowEaseOutCommand ?? (_revertGlowEaseOutCommand = new RelayCommand(RevertGlowEaseOut)); }
		}

		private void RevertGlowProperty(PropertyType propertyType)
		{
			// Fetches the revert setter again on every call.
			_propertiesPanel.RevertPropertyValue(propertyType, _getPropertySetterProvider.GetRevertPropertySetter());
		}

		/// <summary>
		/// Expects a non-null list. A property absent from the list clears its flag, so an empty
		/// list clears both flags.
		/// </summary>
		public void UpdateGlowRevertableProperties(List<PropertyType> revertableProperties)
		{
			IsIntensityRevertable = revertableProperties.Contains(PropertyType.GlowIntensity);
			IsRadiusRevertable = revertableProperties.Contains(PropertyType.GlowRadius);
		}

		private void RevertGlowEaseIn()
		{
			// Ease reverts are called by effect type alone, with no property setter.
			_propertiesPanel.RevertEffectEaseIn(EffectType.Glow);
		}

		private void RevertGlowEaseOut()
		{
			_propertiesPanel.RevertEffectEaseOut(EffectType.Glow);
		}

		public void UpdateGlowEaseInOutProperties(EaseInOutEventArgs args)
		{
			// Reads the glow-specific fields from the shared event args. As with the setters, a
			// changed value is also sent back to the panel.
			GlowEaseIn = args.GlowEaseIn;
			GlowEaseOut = args.GlowEaseOut;
		}
	}
}
