/*
 * Offers a command that saves a selected effect or behavior as a named preset. The command is
 * enabled only when exactly one effect of that type is selected, in a presetable category, with no
 * multiselection. Running it opens a modal name dialog over the main window with a 50-character
 * limit and a filename-character rule. The properties panel then creates the preset, and a
 * new-preset analytics event is recorded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using InteropDependencies.Effects;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ValidationRules;
using WPFCommonFiles.Wrappers;
using WPFCommonViewModel.Command;
using PropertyResources = WPFElementsRes.Properties.Resources;

namespace WPFPropertiesPanel.Presets
{
   public class PresetableEffectViewModel : IPresetableEffectViewModel
   {
      /// <summary>
      /// Passed to the name dialog as the longest preset name accepted.
      /// </summary>
      private const int _presetNameMaxLength = 50;

      private readonly IPropertiesPanel _propertiesPanel;
      private readonly ITimelineSelectionState _timelineSelectionState;
      private readonly IReusableDialogWrapper _reusableDialogWrapper;
      private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
      private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;
      private ICommand _makeEffectPresetCommand;

      public PresetableEffectViewModel(IPropertiesPanel propertiesPanel, ITimelineSelectionState timelineSelectionState,
         IReusableDialogWrapper reusableDialogWrapper, IApplicationMainWindowWrapper applicationMainWindowWrapper, IProjectAnalyticsEventTracker projectAnalyticsEventTracker)
      {
         _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
         _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
         _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
         _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
         _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
      }

      /// <summary>
      /// Created once on first access; the command parameter is the EffectType, which reaches both
      /// CanMakeEffectPreset and MakeEffectPreset.
      /// </summary>
      public ICommand MakeEffectPresetCommand => _makeEffectPresetCommand ?? (_makeEffectPresetCommand = new RelayCommand<EffectType>(MakeEffectPreset, CanMakeEffectPreset));

      private bool CanMakeEffectPreset(EffectType effectType)
      {
         // Visual, cursor and audio effects are counted in EffectsSelectedTotal and behaviors in
         // BehaviorsSelectedTotal; any other category cannot become a preset.
         var effectCategory = EffectTypeHelper.EffectCategoryFromType(effectType);

         switch (effectCategory)
         {
            case EffectCategory.Visual:
            case EffectCategory.Cursor:
            case EffectCategory.Audio:
               // The count must be exactly one: with two DropShadow effects selected the total is
               // 2 and the command is disabled, as it also is with zero.
               return _timelineSelectionState.EffectsSelectedTotal[effectType] == 1 && !_timelineSelectionState.Multiselect;
            case EffectCategory.Behavior:
               return _timelineSelectionState.BehaviorsSelectedTotal[effectType] == 1 && !_timelineSelectionState.Multiselect;
            default:
               return false;
         }
      }

      // Make a new preset if the user enters a valid name
      private void MakeEffectPreset(EffectType effectType)
      {
         var presetName = GetPresetName(effectType);
         // A null or empty name returns before anything is created, so neither a preset nor an
         // analytics event results.
         if (string.IsNullOrEmpty(presetName))
            return;

         // The preset is created before the analytics event, so the event is recorded only after
         // the panel call returns without throwing.
         _propertiesPanel.MakeEffectPreset(effectType, presetName);
         _projectAnalyticsEventTracker.NewPreset();
      }

      private string GetPresetName(EffectType effectType)
      {
         // In order, the arguments are the owner window, a category-specific title, the
         // IDS_Preset_Name label, the validation rules, the length limit and the value from
         // EffectNameFromType.
         return _reusableDialogWrapper.ShowModal(_applicationMainWindowWrapper.Window, GetDialogTitle(effectType),
                                                 PropertyResources.IDS_Preset_Name, GetAddEffectPresetValidationRules(), _presetNameMaxLength, EffectTypeHelper.EffectNameFromType(effectType));
      }

      private string GetDialogTitle(EffectType effectType)
      {
         var effectCategory = EffectTypeHelper.EffectCategoryFromType(effectType);
         switch (effectCategory)
         {
            case EffectCategory.Visual:
               return PropertyResources.IDS_Add_Visual_Effect_Preset;
            case EffectCategory.Cursor:
               return PropertyResources.IDS_Add_Cursor_Effect_Preset;
            case EffectCategory.Audio:
               return PropertyResources.IDS_Add_Audio_Effect_Preset;
            case EffectCategory.Behavior:
               return PropertyResources.IDS_Add_Behavior_Preset;
            default:
               // CanMakeEffectPreset already returns false for every category that reaches this
               // branch.
               throw new ArgumentException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("effectType is not presetable"));
         }
      }

      private IEnumerable<ValidationRule> GetAddEffectPresetValidationRules()
      {
         // A new list is built for each dialog, holding one rule that rejects characters not
         // allowed in file names, with its own error message.
         return new List<ValidationRule>
                {
                   new ContainsValidFilenameCharsValidationRule {ErrorMessage = new ErrorMessageContainer {ErrorMessage = PropertyResources.IDS_Preset_Name_Invalid_Characters}},
                };
      }
   }
}
