/*
 * Backs the rounded corners panel, which has four on/off corner flags and one shared radius. Each
 * setter forwards a changed value to the properties panel with the RoundedCorners category setter.
 * The flags are encoded as 1.0 or 0.0 because the panel call takes doubles. The two revertable
 * flags are stored state, assigned only by UpdateRoundedCornersRevertableProperties, and the
 * setters only re-announce them so bindings read them again. Three commands revert the whole
 * effect, the radius alone, or all four corner flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
	public class RoundedCornersViewModel : ViewModelBase, IRoundedCornersViewModel, IHistoryFreezerProvider
	{
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IGetPropertySetterProvider _getPropertySetterProvider;

		public ITimelineSelectionState TimelineSelectionState { get; }
		public IPresetableEffectViewModel PresetableEffectViewModel { get; }
		public IEffectModifier EffectModifier { get; }
		public IBypassableEffectViewModel BypassableEffectViewModel { get; }
		public IPropertiesExpander PropertiesExpander { get; }
		public IHistoryFreezer HistoryFreezer { get; }
		/// <summary>
		/// All six dependencies are required. The bypass toggle is tied to EffectType.Rounding.
		/// </summary>
		public RoundedCornersViewModel(ITimelineSelectionState timelineSelectionState, IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetter, IHistoryFreezer historyFreezer, IEffectModifier effectModifier, IPresetableEffectViewModel presetableEffectViewmodel)
		{
			TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			_getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
			HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
			EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
			PresetableEffectViewModel = presetableEffectViewmodel ?? throw new ArgumentNullException(nameof(presetableEffectViewmodel));

			BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.Rounding);
			PropertiesExpander = new PropertiesExpander();
		}

		private bool _cornerRoundingTopLeft;
		public bool CornerRoundingTopLeft
		{
			get => _cornerRoundingTopLeft;
			set
			{
				if (SetProperty(ref _cornerRoundingTopLeft, value, nameof(CornerRoundingTopLeft)))
				{
					// A bool becomes a double for the panel, so true is sent as 1.0 and false as
					// 0.0.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RoundedCornersRoundingTopLeftFlag, value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RoundedCorners));
					// This only raises a notification and leaves the stored flag unchanged, so its
					// value still comes from the last UpdateRoundedCornersRevertableProperties
					// call.
					OnPropertyChanged(nameof(IsCornerRoundingCornersRevertable));
				}
			}
		}

		private bool _cornerRoundingTopRight;

		public bool CornerRoundingTopRight
		{
			get => _cornerRoundingTopRight;
			set
			{
				if (SetProperty(ref _cornerRoundingTopRight, value, nameof(CornerRoundingTopRight)))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RoundedCornersRoundingTopRightFlag, value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RoundedCorners));
					OnPropertyChanged(nameof(IsCornerRoundingCornersRevertable));
				}
			}
		}

		private bool _cornerRoundingBottomLeft;

		public bool CornerRoundingBottomLeft
		{
			get => _cornerRoundingBottomLeft;
			set
			{
				if (SetProperty(ref _cornerRoundingBottomLeft, value, nameof(CornerRoundingBottomLeft)))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RoundedCornersRoundingBottomLeftFlag, value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RoundedCorners));
					OnPropertyChanged(nameof(IsCornerRoundingCornersRevertable));
				}
			}
		}

		private bool _cornerRoundingBottomRight;

		public bool CornerRoundingBottomRight
		{
			get => _cornerRoundingBottomRight;
			set
			{
				if (SetProperty(ref _cornerRoundingBottomRight, value, nameof(CornerRoundingBottomRight)))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RoundedCornersRoundingBottomRightFlag, value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RoundedCorners));
					OnPropertyChanged(nameof(IsCornerRoundingCornersRevertable));
				}
			}
		}

		private double _cornerRoundingRadius;

		public double CornerRoundingRadius
		{
			get => _cornerRoundingRadius;
			set
			{
				if (SetProperty(ref _cornerRoundingRadius, value, nameof(CornerRoundingRadius)))
				{
					// Radius is passed unscaled. Its notification likewise re-announces the stored
					// radius flag without changing it.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RoundedCornersRoundingRadius, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RoundedCorners));
					OnPropertyChanged(nameof(IsCornerRoundingRadiusRevertable));
				}
			}
		}

		/// <summary>
		/// Set by UpdateRoundedCornersRevertableProperties when the radius property is listed.
		/// </summary>
		private bool _isCornerRoundingRadiusRevertable;

		public bool IsCornerRoundingRadiusRevertable
		{
			get => _isCornerRoundingRadiusRevertable;
			set => SetProperty(ref _isCornerRoundingRadiusRevertable, value, nameof(IsCornerRoundingRadiusRevertable));
		}

		/// <summary>
		/// One flag covers all four corners together.
		/// </summary>
		private bool _isCornerRoundingCornersRevertable;

		public bool IsCornerRoundingCornersRevertable
		{
			get => _isCornerRoundingCornersRevertable;
			set => SetProperty(ref _isCornerRoundingCornersRevertable, value, nameof(IsCornerRoundingCornersRevertable));
		}

		private ICommand _revertCornerRoundingCommand;
		public ICommand RevertCornerRoundingCommand
		{
			get
			{
				// The can-execute delegate always returns true, so this command never reports
				// itself disabled, whatever the revertable flags say.
				return _revertCornerRoundingCommand ?? (_revertCornerRoundingCommand = new RelayCommand(RevertCornerRounding,
					() => true));
			}
		}

		private void RevertCornerRounding()
		{
			// Lists the radius and all four corner flags, so the whole effect resets in one
			// RevertEffect call.
			var propertiesToRevert = new List<PropertyType>() { PropertyType.RoundedCornersRoundingRadius, PropertyType.RoundedCornersRoundingTopLeftFlag, PropertyType.RoundedCornersRoundingTopRightFlag, PropertyType.RoundedCornersRoundingBottomLeftFlag, PropertyType.RoundedCornersRoundingBottomRightFlag };
			_propertiesPanel.RevertEffect(EffectType.Rounding, propertiesToRevert, _getPropertySetterProvider.GetRevertPropertySetter());
		}

		private ICommand _revertCornerRoundingRadiusCommand;

		public ICommand RevertCornerRoundingRadiusCommand
		{
			get
			{
				return _revertCornerRoundingRadiusCommand ?? (_revertCornerRoundingRadiusCommand = new RelayCommand(() =>
				{
					// Reverts only the radius and leaves the corner flags untouched.
					_propertiesPanel.RevertPropertyValue(PropertyType.RoundedCornersRoundingRadius, _getPropertySetterProvider.GetRevertPropertySetter());

				}, () => true));
			}
		}

		private ICommand _revertCornerRoundingCornersCommand;

		public ICommand RevertCornerRoundingCornersCommand
		{
			get
			{
				return _revertCornerRoundingCornersCommand ?? (_revertCornerRoundingCornersCommand = new RelayCommand(() =>
				{
					// Four separate reverts, one per corner, each with a freshly fetched revert
					// setter.
					_propertiesPanel.RevertPropertyValue(PropertyType.RoundedCornersRoundingTopLeftFlag, _getPropertySetterProvider.GetRevertPropertySetter());
					_propertiesPanel.RevertPropertyValue(PropertyType.RoundedCornersRoundingTopRightFlag, _getPropertySetterProvider.GetRevertPropertySetter());
					_propertiesPanel.RevertPropertyValue(PropertyType.RoundedCornersRoundingBottomLeftFlag, _getPropertySetterProvider.GetRevertPropertySetter());
					_propertiesPanel.RevertPropertyValue(PropertyType.RoundedCornersRoundingBottomRightFlag, _getPropertySetterProvider.GetRevertPropertySetter());
				}, () => true));
			}
		}

		/// <summary>
		/// Accepts any sequence, which may be enumerated up to five times by Contains. A lazily
		/// evaluated query would therefore run again on each check.
		/// </summary>
		public void UpdateRoundedCornersRevertableProperties(IEnumerable<PropertyType> revertableProperties)
		{
			IsCornerRoundingRadiusRevertable = revertableProperties.Contains(PropertyType.RoundedCornersRoundingRadius);

			// True if any one corner is listed, so listing only the bottom-right flag still
			// enables reverting the corners.
			IsCornerRoundingCornersRevertable = revertableProperties.Contains(PropertyType.RoundedCornersRoundingTopLeftFlag) ||
												revertableProperties.Contains(PropertyType.RoundedCornersRoundingTopRightFlag) ||
												revertableProperties.Contains(PropertyType.RoundedCornersRoundingBottomLeftFlag) ||
												revertableProperties.Contains(PropertyType.RoundedCornersRoundingBottomRightFlag);


		}
	}
}
