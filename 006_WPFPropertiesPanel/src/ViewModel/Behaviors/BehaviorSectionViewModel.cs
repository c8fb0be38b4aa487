/*
 * Backs one behavior section of the properties panel. It holds the behavior ids the section stands
 * for, the control blocks of its In, During and Out tabs, and whether any of those blocks can be
 * reverted. The name and effect type are read from the panel using the first id. Reverting the
 * section resets each sub-behavior of each id to its default, raises a tab refresh per
 * sub-behavior type and then reverts every block, all inside one history-freezer edit. Raw model
 * values are converted for display, turning frames into seconds or percentages and radians into
 * degrees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.Effects;
using WPFCommonFiles;
using WPFCommonFiles.AttachedProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.Behaviors
{
	public class BehaviorSectionViewModel : ViewModelBase, IHistoryFreezerProvider
	{
		#region Fields
		/// <summary>
		/// These bounds, in seconds, are used only by the Darkness conversion, which maps the 0 to
		/// 6 second range onto 100 to 0 percent.
		/// </summary>
		private const double Max_Duration = 6.0;
		private const double Min_Duration = 0.0;

		public const string DirectionParameterName = "direction";
		public const string MovementParameterName = "movement";

		/// <summary>
		/// Held by reference from the caller, so counts added to it later are seen by
		/// PanelTypeSelectedTotal.
		/// </summary>
		private readonly Dictionary<EffectType, int> _behaviorsSelectedTotal;
		#endregion


		#region Construction
		/// <summary>
		/// No argument is checked for null here, and the id list starts with the single given id.
		/// </summary>
		public BehaviorSectionViewModel(IPropertiesPanel propertiesPanel,
										IEffectModifier effectModifier,
										ObjectId behaviorId,
										IHistoryFreezer historyFreezer,
										IProjectEditRateProvider projectEditRateProvider,
										IGetPropertySetterProvider getPropertySetterProvider,
										Dictionary<EffectType, int> behaviorsSelectedTotal,
										IBypassableEffectViewModel bypassableEffectViewModel,
										IPropertiesExpander propertiesExpander,
										IPresetableEffectViewModel presetableEffectViewModel)
		{
			PropertiesPanel = propertiesPanel;
			HistoryFreezer = historyFreezer;
			BehaviorIdList = new List<ObjectId> { behaviorId };
			ProjectEditRateProvider = projectEditRateProvider;
			GetPropertySetterProvider = getPropertySetterProvider;
			_behaviorsSelectedTotal = behaviorsSelectedTotal;
			EffectModifier = effectModifier;
			BypassableEffectViewModel = bypassableEffectViewModel;
			PropertiesExpander = propertiesExpander;
			PresetableEffectViewModel = presetableEffectViewModel;
		}
		#endregion

		#region IHistoryFreezerProvider
		public IHistoryFreezer HistoryFreezer { get; }
		#endregion

		#region Properties
		/// <summary>
		/// Shown in place of a LoopIterations value of -1.
		/// </summary>
		public double PrevLoopDisplayValue { get; set; } = 1.0;

		public List<ObjectId> BehaviorIdList { get; }
		public IProjectEditRateProvider ProjectEditRateProvider { get; }
		public IGetPropertySetterProvider GetPropertySetterProvider { get; }
		public IPropertiesPanel PropertiesPanel { get; }
		public IEffectModifier EffectModifier { get; set; }
		public IBypassableEffectViewModel BypassableEffectViewModel { get; }
		public IPropertiesExpander PropertiesExpander { get; }
		public IPresetableEffectViewModel PresetableEffectViewModel { get; }
		public bool IsConstructing { get; set; } = false;
		public bool IsUpdating { get; set; } = false;

		/// <summary>
		/// Name and type come from the first id only; an empty list gives an empty string and
		/// InvalidEffect instead.
		/// </summary>
		public string BehaviorName
		{
			get
			{
				if (!BehaviorIdList.Any())
				{
					return string.Empty;
				}

				return PropertiesPanel.GetBehaviorName(BehaviorIdList.First());
			}
		}

		public string PanelName => EffectTypeHelper.BehaviorNameModelStringToDisplayString(BehaviorName);

		public EffectType PanelType
		{
			get
			{
				if (!BehaviorIdList.Any())
				{
					return EffectType.InvalidEffect;
				}

				return PropertiesPanel.EffectTypeFromId(BehaviorIdList.First());
			}
		}

		/// <summary>
		/// Builds a new list over the same three collections on every access, in the order In,
		/// During, Out.
		/// </summary>
		private List< ObservableRangeCollection<BehaviorControlBlockViewModel>> _BlockCollectionList
		{
			get
			{
				return new List<ObservableRangeCollection<BehaviorControlBlockViewModel>>()
				{
					InTabControlBlocks,
					DuringTabControlBlocks,
					OutTabControlBlocks
				};
			}
		}

		public ObservableRangeCollection<BehaviorControlBlockViewModel> InTabControlBlocks { get; } =
			new ObservableRangeCollection<BehaviorControlBlockViewModel>();

		public ObservableRangeCollection<BehaviorControlBlockViewModel> DuringTabControlBlocks { get; } =
			new ObservableRangeCollection<BehaviorControlBlockViewModel>();

		public ObservableRangeCollection<BehaviorControlBlockViewModel> OutTabControlBlocks { get; } =
			new ObservableRangeCollection<BehaviorControlBlockViewModel>();

		/// <summary>
		/// An effect type missing from the shared dictionary counts as 0.
		/// </summary>
		public int PanelTypeSelectedTotal
		{
			get
			{
				if (!_behaviorsSelectedTotal.TryGetValue(PanelType, out var result))
				{
					return 0;
				}
				return result;
			}
		}

		private bool _Revertable;
		public bool Revertable
		{
			get => _Revertable;
			set => SetProperty(ref _Revertable, value, () => Revertable);
		}

		private ICommand _RevertCommand;
		public ICommand RevertCommand => _RevertCommand ?? (_RevertCommand = new RelayCommand(() => { RevertSection(); }, () => true));
		public bool RevertPanelSectionActive { get; set; } = false;
		#endregion

		#region Update Revert State
		/// <summary>
		/// Stops at the first revertable block in any tab. With no blocks, or none that are
		/// revertable, the section is not revertable.
		/// </summary>
		public void UpdateRevertState()
		{
			foreach (var blockCollection in _BlockCollectionList)
			{
				foreach (var controlBlock in blockCollection)
				{
					if (controlBlock.Revertable)
					{
						Revertable = true;
						return;
					}
				}
			}

			Revertable = false;
		}
		#endregion

		#region Private Methods
		private void RevertSection()
		{
			HistoryFreezer.StartControlEdit(FreezeType.TextInput);

			RevertPanelSectionActive = true;

			// The outer loop runs once per sub-behavior type, so a tab refresh is raised for each
			// type even when no id had a default name to apply.
			foreach (var subBehaviorType in Enum.GetValues(typeof(SubBehaviorType)).Cast<SubBehaviorType>())
			{
				foreach (var currentBehaviorId in BehaviorIdList)
				{
					var defaultName = PropertiesPanel.GetDefaultSubBehaviorName(currentBehaviorId, subBehaviorType);
					if (!string.IsNullOrEmpty(defaultName))
					{
						PropertiesPanel.ChangeSubBehavior(currentBehaviorId, subBehaviorType, defaultName);
					}
				}

				RefreshTab(subBehaviorType);
			}

			// Block values are reverted only after every refresh has been raised, so this walks
			// the blocks the tabs hold once the refresh handlers have run.
			RevertBlockValuesToDefault();

			HistoryFreezer.EndControlEdit(FreezeType.TextInput, false);

			RevertPanelSectionActive = false;
		}

		private void RevertBlockValuesToDefault()
		{
			foreach (var blockViewModel in InTabControlBlocks.Concat(DuringTabControlBlocks).Concat(OutTabControlBlocks))
			{
				// Blocks that show a combo box with a flyout are reverted through
				// RevertComboBoxFlyout, and all others through RevertValue.
				if (blockViewModel.ShowComboBoxWithFlyoutBlock)
				{
					blockViewModel.RevertComboBoxFlyout();
				}
				else
				{
					blockViewModel.RevertValue();
				}
			}
		}

		/// <summary>
		/// Compares with the type of the first id in the list, which is InvalidEffect when the list
		/// is empty.
		/// </summary>
		public bool SectionIsRepresentativeForId(ObjectId behaviorId)
		{
			return PropertiesPanel.EffectTypeFromId(behaviorId) == PanelType;
		}
		#endregion

		#region Refresh Tab Event
		public event EventHandler<RefreshBehaviorsTabEventArgs> RefreshTabEvent;

		public void RefreshTab(SubBehaviorType subBehaviorType)
		{
			// Raised synchronously and skipped when there are no subscribers.
			RefreshTabEvent?.Invoke(this, new RefreshBehaviorsTabEventArgs(subBehaviorType));
		}
		#endregion

		#region Update Properties Event
		public event EventHandler<UpdateBehaviorPropertiesEventArgs> UpdatePropertiesEvent;

		public void UpdateProperties(List<BehaviorPropertyArgs> argsList)
		{
			UpdatePropertiesEvent?.Invoke(this, new UpdateBehaviorPropertiesEventArgs(argsList));
		}
		#endregion

		#region Convert Value Methods
		/// <summary>
		/// Example: π/2 radians shows as 90, a Percentage value of 0.25 shows as 25, and unlisted
		/// units pass through unchanged.
		/// </summary>
		public double ConvertParameterValueForView(double value, ParameterUnitType unitType)
		{
			switch (unitType)
			{
				case ParameterUnitType.Pixels:
				case ParameterUnitType.Discreet:
					return value;

				case ParameterUnitType.Radians:
					return value * 180.0 / Math.PI; // Converting radians to degrees

				case ParameterUnitType.Percentage:
					return value * 100.0; // Converting decimal to percentage

				default:
					return value;
			}
		}

		/// <summary>
		/// Duration and Offset divide frames by the edit rate, so 60 frames at an edit rate of 30
		/// show as 2 seconds. Darkness turns those seconds into an inverted share of the 0 to 6
		/// second range: 90 frames at 30 is 3 seconds, giving (1 - 3/6) * 100 = 50. Zero frames
		/// gives 100, and anything over 6 seconds goes below 0 because nothing clamps it.
		/// </summary>
		public double ConvertAttributeValueForView(double value, BehaviorAttributeType attributeType)
		{
			switch (attributeType)
			{
				case BehaviorAttributeType.Duration:
				case BehaviorAttributeType.Offset:
					return value / ProjectEditRateProvider.EditRate; // Converting frames to seconds

				case BehaviorAttributeType.Darkness:
					return (1.0 - (value / ProjectEditRateProvider.EditRate - Min_Duration) / Max_Duration) * 100.0; // Converting frames to percentage

				case BehaviorAttributeType.LoopIterations:
					return value == -1 ? PrevLoopDisplayValue : value;

				// The position of the default label among the cases does not matter, so Percentage
				// below is still matched and multiplied by 100.
				default:
					return value;

				case BehaviorAttributeType.Percentage:
					return value * 100.0;
			}
		}

		#endregion
	}
}
