/*
 * Offers a command that saves the current annotation as a preset through the properties panel and
 * then records a new-preset analytics event. The command is disabled while the timeline has a
 * multiselection.
 */
using System;
using System.Windows.Input;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;

namespace WPFPropertiesPanel.Presets
{
   public class PresetableAnnotationViewModel : IPresetableAnnotationViewModel
   {
      private readonly IPropertiesPanel _propertiesPanel;
      private readonly ITimelineSelectionState _timelineSelectionState;
      private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;
      private ICommand _makeAnnotationPresetCommand;

      public PresetableAnnotationViewModel(IPropertiesPanel propertiesPanel, ITimelineSelectionState timelineSelectionState, IProjectAnalyticsEventTracker projectAnalyticsEventTracker)
      {
         // All three dependencies are required; a null argument throws at construction rather than
         // when the command runs.
         _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
         _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
         _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
      }
      /// <summary>
      /// The command is built once on first access and cached, while the multiselect check runs
      /// each time WPF asks whether the command can execute.
      /// </summary>
      public ICommand MakeAnnotationPresetCommand => _makeAnnotationPresetCommand ?? (_makeAnnotationPresetCommand = new RelayCommand(MakeAnnotationPreset, () => !_timelineSelectionState.Multiselect));

      private void MakeAnnotationPreset()
      {
         _propertiesPanel.MakeAnnotationPreset();
         _projectAnalyticsEventTracker.NewPreset();
      }
   }
}
