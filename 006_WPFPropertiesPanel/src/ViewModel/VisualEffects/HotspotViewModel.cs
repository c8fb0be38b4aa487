/*
 * Mirrors a hotspot's settings for binding in the properties panel and pushes each edit back to
 * the panel through IPropertiesPanel. Each setter stores the value through SetProperty and calls
 * the matching panel method only when the value changed and passes its checks. It then raises
 * change for itself and for CanRevertHotspot, which re-queries the panel. The four jump-type flags
 * only report something when set to true. UpdateHotspotProperties and UpdateMarkerProperties load
 * state from panel events through the same setters, so loading also sends changed values back to
 * the panel.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;
using SharedManagedTypes;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public class HotspotViewModel : ViewModelBase, IHotspotViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        public ITimelineLengthViewModel TimelineLengthViewModel { get; }
        public IProjectEditRateProvider ProjectEditRateProvider { get; }
        private bool? _hotspotPauseAtEnd;
        private bool _hotspotJumpToURL;
        private string _hotspotURLText;
        private bool? _hotspotOpenURLInNewTab;
        private bool _hotspotGoToMarker;
        private Marker _hotspotSelectedMarker;
        private bool _hotspotGoToFrame;
        private int _hotspotGotoFrameMinute;
        private int _hotspotGotoFrameSecond;
        private int _hotspotGotoFrameFrame;
        private bool _hotspotClickToContinue;
        public IHistoryFreezer HistoryFreezer { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IEffectModifier EffectModifier { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        /// <summary>
        /// Starts as an empty collection, so HasMarkers is false before the first marker update.
        /// </summary>
        private ObservableCollection<Marker> _markers = new ObservableCollection<Marker>();

        public HotspotViewModel(ITimelineSelectionState timelineSelectionState, IPropertiesPanel propertiesPanel, IHistoryFreezer historyFreezer, ITimelineLengthViewModel timelineLengthViewModel, IProjectEditRateProvider projectEditRateProvider, IEffectModifier effectModifier)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            TimelineLengthViewModel = timelineLengthViewModel ?? throw new ArgumentNullException(nameof(timelineLengthViewModel));
            ProjectEditRateProvider = projectEditRateProvider ?? throw new ArgumentNullException(nameof(projectEditRateProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Asked of the panel on every read; each setter raises its change so that bindings ask
        /// again after an edit.
        /// </summary>
        public bool CanRevertHotspot => _propertiesPanel.CanRevertHotspot();

        /// <summary>
        /// Re-raised only when the Markers collection itself is replaced, not when items are added
        /// to it.
        /// </summary>
        public bool HasMarkers => Markers.Any();

        public bool? HotspotPauseAtEnd
        {
            get
            {
                return _hotspotPauseAtEnd;
            }

            set
            {
                if (SetProperty(ref _hotspotPauseAtEnd, value))
                {
                    // A null value is stored and announced but not sent to the panel; the same
                    // holds for HotspotOpenURLInNewTab.
                    if (_hotspotPauseAtEnd.HasValue)
                    {
                        _propertiesPanel.ChangeHotspotPauseAtEndValue(_hotspotPauseAtEnd.Value);
                    }

                    OnPropertyChanged(nameof(HotspotPauseAtEnd));
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public bool HotspotJumpToURL
        {
            get
            {
                return _hotspotJumpToURL;
            }

            set
            {
                if (SetProperty(ref _hotspotJumpToURL, value))
                {
                    // Setting false sends nothing; the panel only hears of a jump type when one of
                    // the flags turns true.
                    if (value)
                    {
                        _propertiesPanel.ChangeHotspotType(HotspotJumpTypes.Hotspot_JumpType_URL);
                    }

                    OnPropertyChanged(nameof(HotspotJumpToURL));
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public string HotspotURLText//make sure the string is valid if not do not pass the value to propPanel which will reuslt in the check for url error
        {
            get
            {
                return _hotspotURLText;
            }

            set
            {
                if (SetProperty(ref _hotspotURLText, value))
                {
                    // SetProperty has already stored the raw text. Only a fixed-up value that
                    // passes HasHotspotProtocol replaces it and reaches the panel, so text without
                    // a recognised protocol stays in the field but is never sent.
                    string tempValue = value;
                    EffectTypeHelper.FixUpHotspotURL(ref tempValue);

                    if (EffectTypeHelper.HasHotspotProtocol(tempValue))// will prevent invalid url values from being sent to the propPanel and calling check url to be invalid
                    {
                        _hotspotURLText = tempValue;
                        _propertiesPanel.ChangeHotspotURL(tempValue);

                        OnPropertyChanged(nameof(HotspotURLText));
                        OnPropertyChanged(nameof(CanRevertHotspot));
                    }
                }
            }
        }

        public bool? HotspotOpenURLInNewTab
        {
            get
            {
                return _hotspotOpenURLInNewTab;
            }

            set
            {
                if (SetProperty(ref _hotspotOpenURLInNewTab, value))
                {
                    if (_hotspotOpenURLInNewTab.HasValue)
                    {
                        _propertiesPanel.ChangeHotspotOpenInNewTab(_hotspotOpenURLInNewTab.Value);
                    }
                    OnPropertyChanged(nameof(HotspotOpenURLInNewTab));
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public bool HotspotGoToMarker
        {
            get
            {
                return _hotspotGoToMarker;
            }

            set
            {
                if (SetProperty(ref _hotspotGoToMarker, value))
                {
                    if (value)
                    {
                        // When no marker is chosen yet, the first available marker becomes the
                        // default and is announced, so the panel gets a concrete target; with no
                        // markers, no marker call is made.
                        if (_hotspotSelectedMarker == null && _markers != null && _markers.Count() > 0)//set the default value if one is not already set
                        {
                            _hotspotSelectedMarker = _markers.First();
                            OnPropertyChanged(nameof(HotspotSelectedMarker));
                        }

                        // A marker that was already selected is sent again when the flag turns on.
                        if (_hotspotSelectedMarker != null)
                        {
                            _propertiesPanel.ChangeHotspotGotoMarker(_hotspotSelectedMarker);
                        }
                    }


                    OnPropertyChanged(nameof(HotspotGoToMarker));
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public Marker HotspotSelectedMarker
        {
            get
            {
                return _hotspotSelectedMarker;
            }

            set
            {
                if (SetProperty(ref _hotspotSelectedMarker, value))
                {
                    // Clearing the selection to null is stored and announced but not sent to the
                    // panel.
                    if (_hotspotSelectedMarker != null)
                    {
                        _propertiesPanel.ChangeHotspotGotoMarker(_hotspotSelectedMarker);
                    }

                    OnPropertyChanged(nameof(HotspotSelectedMarker));
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public bool HotspotGoToFrame
        {
            get
            {
                return _hotspotGoToFrame;
            }

            set
            {
                if (SetProperty(ref _hotspotGoToFrame, value))
                {
                    if (value)
                    {
                        // Turning frame jump on sends the minute, second and frame currently held,
                        // rather than a jump type.
                        _propertiesPanel.ChangeHotspotGotoTime(_hotspotGotoFrameMinute, _hotspotGotoFrameSecond, _hotspotGotoFrameFrame);
                    }

                    OnPropertyChanged(nameof(HotspotGoToFrame));
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public int HotspotGotoFrameMinute
        {
            get
            {
                return _hotspotGotoFrameMinute;
            }

            set
            {
                // Out-of-range values return early: nothing is stored, sent or announced, so the
                // old value stays.
                if (value < 0)
                {
                    return;
                }

                if (SetProperty(ref _hotspotGotoFrameMinute, value))
                {
                    _propertiesPanel.ChangeHotspotGotoTime(_hotspotGotoFrameMinute, _hotspotGotoFrameSecond, _hotspotGotoFrameFrame);

                    OnPropertyChanged(nameof(HotspotGotoFrameMinute));
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public int HotspotGotoFrameSecond
        {
            get
            {
                return _hotspotGotoFrameSecond;
            }

            set
            {
                // Seconds must lie in 0 to 59, while the minute setter only rejects negatives, so
                // minutes have no upper bound.
                if (value < 0 || value > 59)
                {
                    return;
                }

                if (SetProperty(ref _hotspotGotoFrameSecond, value))
                {
                    _propertiesPanel.ChangeHotspotGotoTime(_hotspotGotoFrameMinute, _hotspotGotoFrameSecond, _hotspotGotoFrameFrame);

                    OnPropertyChanged(nameof(HotspotGotoFrameSecond));
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public int HotspotGotoFrameFrame
        {
            get
            {
                return _hotspotGotoFrameFrame;
            }

            set
            {
                // The cast truncates the edit rate. At 29.97 frames per second the valid frames
                // are 0 through 28, and at 30 they are 0 through 29.
                if (value < 0 || value >= (int) ProjectEditRateProvider.EditRate)
                {
                    return;
                }

                if (SetProperty(ref _hotspotGotoFrameFrame, value))
                {
                    // Every change to one part resends the whole minute, second and frame triple
                    // built from the fields.
                    _propertiesPanel.ChangeHotspotGotoTime(_hotspotGotoFrameMinute, _hotspotGotoFrameSecond, _hotspotGotoFrameFrame);

                    OnPropertyChanged(nameof(HotspotGotoFrameFrame));
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        /// <summary>
        /// This has no backing field, so UpdateHotspotProperties raises its change to make bindings
        /// read the edit rate again.
        /// </summary>
        public double HotspotTimelineFrameRate => ProjectEditRateProvider.EditRate;

        public bool HotspotClickToContinue
        {
            get
            {
                return _hotspotClickToContinue;
            }

            set
            {
                if (SetProperty(ref _hotspotClickToContinue, value))
                {
                    if (value)
                    {
                        // Click-to-continue is stored as the Frame jump type; go-to-frame
                        // corresponds to the Time jump type in UpdateHotspotProperties.
                        _propertiesPanel.ChangeHotspotType(HotspotJumpTypes.Hotspot_JumpType_Frame);
                    }

                    OnPropertyChanged(nameof(HotspotClickToContinue));
                    OnPropertyChanged(nameof(CanRevertHotspot));
                }
            }
        }

        public ObservableCollection<Marker> Markers
        {
            get { return _markers; }
            set
            {
                // HasMarkers is derived from this collection, so its change is raised with each
                // replacement.
                if (SetProperty(ref _markers, value))
                {
                    OnPropertyChanged(nameof(HasMarkers));
                }
            }
        }

        private ICommand _hotspotCurrentPositionCommand;
        public ICommand HotspotCurrentPositionCommand
        {
            // Created on first read and then cached; it can always execute and forwards straight
            // to the panel. The other two commands follow the same pattern.
            get { return _hotspotCurrentPositionCommand ?? (_hotspotCurrentPositionCommand = new RelayCommand(() => _propertiesPanel.HotspotCurrentPosition(), () => true)); }
        }

        private ICommand _testHotspotCommand;
        public ICommand TestHotspotCommand
        {
            get { return _testHotspotCommand ?? (_testHotspotCommand = new RelayCommand(() => _propertiesPanel.TestHotspot(), () => true)); }
        }

        private ICommand _RevertHotspotCommand;
        public ICommand RevertHotspotCommand
        {
            get { return _RevertHotspotCommand ?? (_RevertHotspotCommand = new RelayCommand(() => _propertiesPanel.RevertHotSpot(), () => true)); }
        }

        public void UpdateMarkerProperties(MarkersEventArgs args)
        {
            // Replaces the whole collection, which is what makes HasMarkers refresh.
            Markers = args.Markers.ToObservableCollection();
        }

        public void UpdateHotspotProperties(HotspotEventArgs args)
        {
            // The marker is selected first, so the go-to-marker setter below finds a selection and
            // does not fall back to the first marker.
            HotspotSelectedMarker = args.CurrentMarker;
            HotspotPauseAtEnd = args.HotspotPauseAtEnd;
            // Each flag is true only when the jump type matches its value. Turning a flag false
            // tells the panel nothing, while one that turns true sends its type or target.
            HotspotJumpToURL = args.HotspotJumpType == HotspotJumpTypes.Hotspot_JumpType_URL;
            HotspotGoToMarker = args.HotspotJumpType == HotspotJumpTypes.Hotspot_JumpType_Marker;
            HotspotGoToFrame = args.HotspotJumpType == HotspotJumpTypes.Hotspot_JumpType_Time;
            HotspotClickToContinue = args.HotspotJumpType == HotspotJumpTypes.Hotspot_JumpType_Frame;
            // The URL passes through the same fix-up and protocol check as user input.
            HotspotURLText = args.HotspotJumpURL;
            HotspotOpenURLInNewTab = args.HotspotOpenInNewTab;            
            // Go-to-frame has already sent the old time, and here minutes are set before seconds
            // and frames. Each setter sends the full triple, so the panel sees partial mixes.
            // Going from 1:10:5 to 2:20:6 sends (2,10,5), then (2,20,5), then (2,20,6). A split
            // value outside a setter's range is dropped, and the old part is kept.
            HotspotGotoFrameMinute = TimeHelper.GetMinutesOnly(ProjectEditRateProvider.EditRate, args.HotspotJumpTime);
            HotspotGotoFrameSecond = TimeHelper.GetSecondsOnly(ProjectEditRateProvider.EditRate, args.HotspotJumpTime);
            HotspotGotoFrameFrame = TimeHelper.GetFramesOnly(ProjectEditRateProvider.EditRate, args.HotspotJumpTime);
            OnPropertyChanged(nameof(HotspotTimelineFrameRate));
        }
    }
}
