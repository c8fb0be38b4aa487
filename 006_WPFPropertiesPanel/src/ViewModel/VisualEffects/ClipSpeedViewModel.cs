/*
 * Keeps a clip's playback speed and its resulting duration in step. The duration is shown both as
 * a frame count and as minutes, seconds and frames parts. Setting ClipSpeedValue pushes the speed
 * to the IPropertiesPanel and derives the duration as the original frame count divided by the
 * speed. Setting the duration then splits it into parts using the project edit rate. Editing any
 * one part rebuilds a frame count from the three parts and turns it back into a speed. That speed
 * is assigned through ClipSpeedValue, so all edits pass through one setter.
 * ClipSpeedOriginalDurationFrames must be set before speed or part edits are made, because every
 * conversion divides by or into it.
 */
using System;
using System.Windows.Input;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using SharedManagedTypes;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    /// Unlike the effect view models, there is no history freezer or per-property revertable list.
    /// Revert state comes from comparing the speed with 1.0.
    /// </summary>
    public class ClipSpeedViewModel : ViewModelBase, IClipSpeedViewModel
    {
        #region Fields

        readonly IPropertiesPanel _propertiesPanel;
        readonly IProjectEditRateProvider _projectEditRateProvider;

        #region Max height items

        /// <summary>
        /// Starts false. The ClipSpeedValue setter sets it to true and then back to false within
        /// the same call.
        /// </summary>
        bool _shouldChangeClipSpeed = false;
        double _clipSpeedValue;
        long _mediaDurationFrames;
        int _mediaDurationMinutesPart;
        int _mediaDurationSecondsPart;
        int _mediaDurationFramesPart;
        /// <summary>
        /// This is the duration at speed 1.0. Every speed-to-duration and duration-to-speed
        /// conversion is based on it.
        /// </summary>
        long _clipSpeedOriginalDurationFrames;

        #endregion

        #region Other items

        /// <summary>
        /// A speed of 1.0 is the reference value. It decides whether the revert button shows and is
        /// the value the revert command restores.
        /// </summary>
        const double _clipSpeedValueDefault = 1.0;
        ICommand _revertClipSpeedCommand;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// All four dependencies are required and are checked for null.
        /// </summary>
        public ClipSpeedViewModel(ITimelineSelectionState timelineSelectionState, IPropertiesPanel propertiesPanel,
                                  IProjectEditRateProvider projectEditRateProvider, IEffectModifier effectModifier)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _projectEditRateProvider = projectEditRateProvider ?? throw new ArgumentNullException(nameof(projectEditRateProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PropertiesExpander = new PropertiesExpander();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Unlike the other dependencies, this one has a public setter, so it can be replaced after
        /// construction.
        /// </summary>
        public ITimelineSelectionState TimelineSelectionState { get; set; }

        public IEffectModifier EffectModifier { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        /// <summary>
        /// There is no validation beyond rejecting zero, so negative speeds reach the panel and the
        /// duration calculation.
        /// </summary>
        public double ClipSpeedValue
        {
            get => _clipSpeedValue;
            set
            {
                // Returns early on an unchanged value and on zero. Zero would otherwise divide the
                // original duration by zero below.
                if (_clipSpeedValue == value || value == 0) return;
                if (!_shouldChangeClipSpeed) 
                {
                    _shouldChangeClipSpeed = true;
                }
                _clipSpeedValue = value;
                // The panel is told before the duration is recalculated.
                _propertiesPanel.ChangeClipSpeedValue(value);
                
                if (_shouldChangeClipSpeed)
                {
                    OnPropertyChanged(nameof(ClipSpeedValue));
                    // Rounds to whole frames. For example, 300 original frames at speed 2.0 gives
                    // 150, and at 0.75 gives 400.
                    MediaDurationFrames = (long)Math.Round((ClipSpeedOriginalDurationFrames / value));
                    _shouldChangeClipSpeed = false;
                }
                // Raised on every accepted change so the revert button's visibility is
                // re-evaluated.
                OnPropertyChanged(nameof(ShowClipSpeedRevertButton));
            }
        }

        /// <summary>
        /// Computed on each read. It is true for any speed other than exactly 1.0.
        /// </summary>
        public bool ShowClipSpeedRevertButton
        {
            get => ClipSpeedValue != _clipSpeedValueDefault;
        }

        /// <summary>
        /// Setting this property does not change the speed. Only the ClipSpeedValue setter links
        /// the two.
        /// </summary>
        public long MediaDurationFrames
        {
            get => _mediaDurationFrames;
            set
            {
                // A zero duration is ignored, so the parts and ClipSpeedDurationEditable keep
                // their previous values.
                if (_mediaDurationFrames == value || value == 0) return;
                _mediaDurationFrames = value;

                // The three parts are cached here so the part getters and setters can reuse them
                // without recomputing.
                _mediaDurationMinutesPart = TimeHelper.GetMinutesOnly(_projectEditRateProvider.EditRate, MediaDurationFrames);
                _mediaDurationSecondsPart = TimeHelper.GetSecondsOnly(_projectEditRateProvider.EditRate, MediaDurationFrames);
                _mediaDurationFramesPart = TimeHelper.GetFramesOnly(_projectEditRateProvider.EditRate, MediaDurationFrames);

                OnPropertyChanged(nameof(MediaDurationFrames));
                OnPropertyChanged(nameof(MediaDurationSeconds));
                OnPropertyChanged(nameof(MediaDurationMinutesPart));
                OnPropertyChanged(nameof(MediaDurationSecondsPart));
                OnPropertyChanged(nameof(MediaDurationFramesPart));
                OnPropertyChanged(nameof(ClipSpeedDurationEditable));
            }
        }

        /// <summary>
        /// False until a positive duration has been set, which is when the part getters start
        /// returning values.
        /// </summary>
        public bool ClipSpeedDurationEditable
        {
            get => _mediaDurationFrames > 0;
        }

        /// <summary>
        /// Derived on read from the frame count and the edit rate. It has no backing field.
        /// </summary>
        public double MediaDurationSeconds
        {
            get
            {
                return MediaDurationFrames / _projectEditRateProvider.EditRate;
            }
        }

        /// <summary>
        /// Returns 0 when the original duration is 0. The ClipSpeedValue setter then ignores that
        /// 0.
        /// </summary>
        double CalculateClipSpeedFromFrames(long frameCount)
        {
            return (double)ClipSpeedOriginalDurationFrames / frameCount;
        }

        /// <summary>
        /// Returns null while the duration is not positive, so the field shows empty rather than 0.
        /// </summary>
        public int? MediaDurationMinutesPart
        {
            get
            {
                return (_mediaDurationFrames > 0) ? _mediaDurationMinutesPart : default(int?);
            }
            set
            {
                // A null value or an unchanged part does nothing.
                if (value == null || _mediaDurationMinutesPart == value.Value) return;
                
                // Combines the new minutes with the cached seconds and frames parts to get a full
                // frame count.
                var newFrameCount = TimeHelper.CalculateMediaDurationFramesFromParts(_projectEditRateProvider.EditRate, value.Value, _mediaDurationSecondsPart, _mediaDurationFramesPart);
                // Rejects a zero total, which would make the speed calculation divide by zero.
                if (newFrameCount == 0) return;
                // The speed is assigned instead of the part. The setter then recalculates
                // MediaDurationFrames, and that refreshes all three cached parts. For example, 300
                // original frames and a new total of 150 gives speed 2.0 and a duration of 150.
                ClipSpeedValue = CalculateClipSpeedFromFrames(newFrameCount);
            }
        }

        public int? MediaDurationSecondsPart
        {
            get
            {
                return (_mediaDurationFrames > 0) ? _mediaDurationSecondsPart : default(int?);
            }
            set
            {
                if (value == null || _mediaDurationSecondsPart == value.Value) return;
                var newFrameCount = TimeHelper.CalculateMediaDurationFramesFromParts(_projectEditRateProvider.EditRate, _mediaDurationMinutesPart, value.Value, _mediaDurationFramesPart);
                if (newFrameCount == 0) return;
                ClipSpeedValue = CalculateClipSpeedFromFrames(newFrameCount);
            }
        }

        public int? MediaDurationFramesPart
        {
            get
            {
                return (_mediaDurationFrames > 0) ? _mediaDurationFramesPart : default(int?);
            }
            set
            {
                if (value == null || _mediaDurationFramesPart == value.Value) return;
                var newFrameCount = TimeHelper.CalculateMediaDurationFramesFromParts(_projectEditRateProvider.EditRate, _mediaDurationMinutesPart, _mediaDurationSecondsPart, value.Value);
                if (newFrameCount == 0) return;
                ClipSpeedValue = CalculateClipSpeedFromFrames(newFrameCount);
            }
        }

        /// <summary>
        /// Changing the original duration does not recalculate MediaDurationFrames. The displayed
        /// duration only updates on the next speed change.
        /// </summary>
        public long ClipSpeedOriginalDurationFrames
        {
            get => _clipSpeedOriginalDurationFrames;
            set => SetProperty(ref _clipSpeedOriginalDurationFrames, value);
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Goes through the normal speed setter, so the panel is updated and the duration resets to
        /// the original frame count. If the speed is already 1.0, nothing happens.
        /// </summary>
        void RevertClipSpeed() => ClipSpeedValue = _clipSpeedValueDefault;

        /// <summary>
        /// Created on first access and cached. It can always execute, even when the speed is
        /// already at the default.
        /// </summary>
        public ICommand RevertClipSpeedCommand => _revertClipSpeedCommand
            ?? (_revertClipSpeedCommand = new RelayCommand(RevertClipSpeed,
                                                        () => true));

        #endregion
    }
}
