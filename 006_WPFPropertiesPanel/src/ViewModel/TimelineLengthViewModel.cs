namespace WPFPropertiesPanel.ViewModel
{
	using System;
	using SharedManagedTypes;
	using WPFCommonFiles.ProjectEditRate;
	using WPFCommonViewModel.ViewModel;

	/// <summary>
	/// The length of the timeline in frames, as the editor reports it, and in whole minutes at the
	/// project's edit rate (the largest minute a hotspot can jump to).
	/// </summary>
	public class TimelineLengthViewModel : ViewModelBase, ITimelineLengthViewModel
	{
		private readonly IProjectEditRateProvider _projectEditRateProvider;
		private long _timelineLength;

		public TimelineLengthViewModel(IProjectEditRateProvider projectEditRateProvider)
		{
			_projectEditRateProvider = projectEditRateProvider ?? throw new ArgumentNullException(nameof(projectEditRateProvider));
		}

		public long TimelineLength
		{
			get => _timelineLength;
			set
			{
				if (SetProperty(ref _timelineLength, value))
				{
					OnPropertyChanged(nameof(TimelineLengthMinutes));
				}
			}
		}

		public int TimelineLengthMinutes => TimeHelper.GetMinutesOnly(_projectEditRateProvider.EditRate, _timelineLength);
	}
}
