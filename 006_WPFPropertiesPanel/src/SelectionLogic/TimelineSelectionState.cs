/*
 * Holds the current timeline selection as bindable flags and per-effect-type counts, which the
 * properties panel reads to decide which panels and effect sections to show. Callers push new
 * state through UpdateEffectSelectionProperties, UpdateBehaviorSelectionProperties,
 * UpdateQuizSelectionProperties and the individual setters. Each setter raises change
 * notifications for its own name and for the computed properties that read it, such as
 * MediaSelected, NothingSelected, AnyQuizSelected and the Show... flags. The per-effect Show...
 * flags are worked out on every read from the effect dictionaries and the ShowAllEffectsOnMedia
 * toggle, so bindings only refresh when their names are raised explicitly. The instance also
 * subscribes to a marker-name focus event and passes it on to the single selected marker.
 */
using InteropDependencies.Effects;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using WPFCommonFiles;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Events;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Transitions.Data;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;

namespace WPFPropertiesPanel.SelectionLogic
{
    /// <summary>
    /// TimelineSelectionState describes what the user's selection is in the timeline.
    /// Each property is 1 factor of a selection.  For example, 'EffectSelected' means that
    /// one or more effetcs are selected.  That information is used to drive the UI.
    /// </summary>
    public class TimelineSelectionState : ViewModelBase, ITimelineSelectionState
    {
        /// <summary>
        /// Read on every get of TextOnlyCalloutSelected, so that flag always reflects this view
        /// model's current value rather than a cached copy.
        /// </summary>
        private readonly ICalloutSelectionStateViewModel _calloutSelectionStateViewModel;
        /// <summary>
        /// Told about transition renames from the TransitionName setter; nothing else in this class
        /// calls it.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Used in the constructor to subscribe FocusMarkerName to the marker-name focus event.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private bool _annotationSelected;
        private bool _audioMediaSelected;
        private bool _visualMediaSelected;
        private bool _unsupportedMediaSelected;
        private bool _placeholderMediaSelected;
        private bool _mediaWithQuickPropertiesSelected;
        private bool _multiselect;
        private bool _showAllEffectsOnMedia;
        /// <summary>
        /// Maps each selected effect type to its count. It starts empty rather than null, so
        /// EffectSelected, the ContainsKey checks and the constructor's totals all work before the
        /// first update arrives.
        /// </summary>
        private Dictionary<EffectType, int> _effectsSelected = new Dictionary<EffectType, int>();
        private Dictionary<EffectType, int> _effectsOnSelectedMedia = new Dictionary<EffectType, int>();
        /// <summary>
        /// Filled in place by UpdateEffectsSelectedTotal. Its keys and values change without the
        /// reference changing, which is why that method raises the property name itself.
        /// </summary>
        private Dictionary<EffectType, int> _effectsSelectedTotal = new Dictionary<EffectType, int>();
        private bool _MultipleVisualEffectsSelected;
        private bool _MultipleVisualEffectsOnSelectedMedia;
        private bool _MultipleAudioEffectsSelected;
        private bool _MultipleAudioEffectsOnSelectedMedia;
        private bool _UnsupportedEffectOnSelectedMedia;
        private bool _UnsupportedEffectSelected;
        /// <summary>
        /// Stays null until UpdateEffectSelectionProperties assigns it; readers must allow for null
        /// before the first effect update.
        /// </summary>
        private List<EffectType> _listEffectsOnSelectedMedia;
        private List<EffectType> _listEffectsSelected;
        /// <summary>
        /// Same shape as the effect dictionaries, but it holds only behavior-category types, which
        /// are counted separately from ordinary effects.
        /// </summary>
        private Dictionary<EffectType, int> _behaviorsSelected = new Dictionary<EffectType, int>();
        private Dictionary<EffectType, int> _behaviorsOnSelectedMedia = new Dictionary<EffectType, int>();
        private Dictionary<EffectType, int> _behaviorsSelectedTotal = new Dictionary<EffectType, int>();
        private string _transitionName;
        private Transition _transition;
        private bool _transitionSelected;
        private bool _markerSelected;
        /// <summary>
        /// Starts as an empty collection, so FocusMarkerName can check Count safely even before any
        /// markers are assigned.
        /// </summary>
        private ObservableCollection<PropertiesPanelMarkerViewModel> _selectedMarkers = new ObservableCollection<PropertiesPanelMarkerViewModel>();
        private bool _singleQuizSelected;
        private bool _multipleQuizzesSelected;
        private bool _blockedQuizSelected;

        public TimelineSelectionState(ICalloutSelectionStateViewModel calloutSelectionStateViewModel, IPropertiesPanel propertiesPanel, IEventAggregator eventAggregator)
        {
            // Each dependency is checked for null here, so the rest of the class can call it
            // without further checks.
            _calloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            // From here on, FocusMarkerName runs each time FocusOnMarkerNameEvent is published,
            // for as long as the subscription holds.
            _eventAggregator.GetEvent<FocusOnMarkerNameEvent>().Subscribe(FocusMarkerName);
            //Ensure all 0 on startup
            UpdateEffectsSelectedTotal();
            // With both effect dictionaries still empty, this leaves
            // NumberOfUnsupportedEffectsSelected at 0. BehaviorsSelectedTotal is not prepared
            // here; it stays empty until UpdateBehaviorSelectionProperties runs.
            UpdateNumberOfUnsupportedEffectsSelected();
        }

        /// <summary>
        /// True only when none of the six selection groups is active. Multiselect,
        /// MediaWithQuickPropertiesSelected and TextOnlyCalloutSelected play no part. Because it is
        /// computed, its binding updates only when a setter or UpdateNothingSelected raises its
        /// name.
        /// </summary>
        public bool NothingSelected => !MediaSelected && !EffectSelected && !BehaviorSelected && !TransitionSelected && !AnyQuizSelected && !MarkerSelected;

        /// <summary>
        /// Public, so code that changes a selection part can refresh bindings to NothingSelected.
        /// The setters in this class already call it, or raise the name directly, whenever a value
        /// they control changes.
        /// </summary>
        public void UpdateNothingSelected()
        {
            OnPropertyChanged(nameof(NothingSelected));
        }

        /// <summary>
        /// ORs the five media flags. Each of their setters raises this name, so the binding follows
        /// any one of them changing.
        /// </summary>
        public bool MediaSelected => AnnotationSelected || UnsupportedMediaSelected || VisualMediaSelected || AudioMediaSelected || PlaceholderMediaSelected;

        /// <summary>
        /// True when the dictionary has any key at all. A key whose count is 0 still makes this
        /// true.
        /// </summary>
        public bool EffectSelected => EffectsSelected.Count > 0;

        public bool BehaviorSelected => BehaviorsSelected.Count > 0;

        /// <summary>
        /// Example: with one behavior and two effects selected, ShowBehaviorsPanel is true and
        /// ShowEffectsPanel is false, so only the behaviors panel shows.
        /// </summary>
        public bool ShowBehaviorsPanel => BehaviorSelected; // Behaviors take priority over each other, so don't include visibility of other types of effects/behaviors
        public void UpdateShowBehaviorsPanel()
        {
            OnPropertyChanged(nameof(ShowBehaviorsPanel));
        }
        /// <summary>
        /// Example: effects selected and no behaviors gives true; adding any behavior turns it
        /// false, even though EffectSelected stays true.
        /// </summary>
        public bool ShowEffectsPanel => EffectSelected && !BehaviorSelected;
        public void UpdateShowEffectsPanel()
        {
            OnPropertyChanged(nameof(ShowEffectsPanel));
        }

        /// <summary>
        /// The five media setters share this pattern: only when SetProperty reports a change do
        /// they also raise MediaSelected and NothingSelected, because both are computed from these
        /// flags and would otherwise look stale to bindings.
        /// </summary>
        public bool AnnotationSelected
        {
            get { return _annotationSelected; }
            set
            {
                if (SetProperty(ref _annotationSelected, value))
                {
                    OnPropertyChanged(nameof(MediaSelected));
                    OnPropertyChanged(nameof(NothingSelected));
                }
            }
        }

        public bool AudioMediaSelected
        {
            get { return _audioMediaSelected; }
            set
            {
                if (SetProperty(ref _audioMediaSelected, value))
                {
                    OnPropertyChanged(nameof(MediaSelected));
                    OnPropertyChanged(nameof(NothingSelected));
                }
            }
        }

        public bool VisualMediaSelected
        {
            get { return _visualMediaSelected; }
            set
            {
                if (SetProperty(ref _visualMediaSelected, value))
                {
                    OnPropertyChanged(nameof(MediaSelected));
                    OnPropertyChanged(nameof(NothingSelected));
                }
            }
        }

        public bool UnsupportedMediaSelected
        {
            get { return _unsupportedMediaSelected; }
            set
            {
                if (SetProperty(ref _unsupportedMediaSelected, value))
                {
                    OnPropertyChanged(nameof(MediaSelected));
                    OnPropertyChanged(nameof(NothingSelected));
                }
            }
        }

        public bool PlaceholderMediaSelected
        {
            get { return _placeholderMediaSelected; }
            set
            {
                if (SetProperty(ref _placeholderMediaSelected, value))
                {
                    OnPropertyChanged(nameof(MediaSelected));
                    OnPropertyChanged(nameof(NothingSelected));
                }
            }
        }

        /// <summary>
        /// Setting it raises MediaSelected and NothingSelected, in the same way as the media flags
        /// above.
        /// </summary>
        public bool MediaWithQuickPropertiesSelected
        {
            get { return _mediaWithQuickPropertiesSelected; }
            set
            {
                if (SetProperty(ref _mediaWithQuickPropertiesSelected, value))
                {
                    OnPropertyChanged(nameof(MediaSelected));
                    OnPropertyChanged(nameof(NothingSelected));
                }
            }
        }


        /// <summary>
        /// A plain flag; no computed property in this class reads it, so no other names are raised.
        /// </summary>
        public bool Multiselect
        {
            get { return _multiselect; }
            set { SetProperty(ref _multiselect, value); }
        }


        // Callouts
        //
        public bool TextOnlyCalloutSelected => _calloutSelectionStateViewModel.TextOnlyCalloutSelected;

        //
        // Effects
        //
        public bool ShowAllEffectsOnMedia
        {
            // Every per-effect Show... flag, both multiple-effects texts, both
            // Any...PropertiesShowing flags and ShowUnsupportedEffectProperties read this toggle.
            // That is why all of them are raised on a change. Any new flag that reads
            // ShowAllEffectsOnMedia must be added to this list, or its binding will not update
            // when the toggle flips.
            get { return _showAllEffectsOnMedia; }
            set
            {
                if (SetProperty(ref _showAllEffectsOnMedia, value))
                {
                    OnPropertyChanged(nameof(ShowDropShadowProperties));
                    OnPropertyChanged(nameof(ShowColorizeProperties));
                    OnPropertyChanged(nameof(ShowColorAdjustmentProperties));
                    OnPropertyChanged(nameof(ShowBorderProperties));
                    OnPropertyChanged(nameof(ShowChromaKeyProperties));
                    OnPropertyChanged(nameof(ShowClipSpeedProperties));
                    OnPropertyChanged(nameof(ShowHotspotProperties));
                    OnPropertyChanged(nameof(ShowGlowProperties));
                    OnPropertyChanged(nameof(ShowColorTintProperties));
                    OnPropertyChanged(nameof(ShowMediaMatteProperties));
                    OnPropertyChanged(nameof(ShowAudioCompressionProperties));
                    OnPropertyChanged(nameof(ShowNoiseRemovalProperties));
                    OnPropertyChanged(nameof(ShowAudioEmphasizeProperties));
                    OnPropertyChanged(nameof(ShowCursorHighlightProperties));
                    OnPropertyChanged(nameof(ShowCursorSpotlightProperties));
                    OnPropertyChanged(nameof(ShowCursorMagnifyProperties));
                    OnPropertyChanged(nameof(ShowLeftClickRingsProperties));
                    OnPropertyChanged(nameof(ShowLeftClickRippleProperties));
                    OnPropertyChanged(nameof(ShowLeftClickWarpProperties));
                    OnPropertyChanged(nameof(ShowLeftClickScopeProperties));
                    OnPropertyChanged(nameof(ShowLeftClickTargetProperties));
                    OnPropertyChanged(nameof(ShowLeftClickSoundProperties));
                    OnPropertyChanged(nameof(ShowRightClickRingsProperties));
                    OnPropertyChanged(nameof(ShowRightClickRippleProperties));
                    OnPropertyChanged(nameof(ShowRightClickWarpProperties));
                    OnPropertyChanged(nameof(ShowRightClickScopeProperties));
                    OnPropertyChanged(nameof(ShowRightClickTargetProperties));
                    OnPropertyChanged(nameof(ShowRightClickSoundProperties));
                    OnPropertyChanged(nameof(ShowMultipleVisualEffectsText));
                    OnPropertyChanged(nameof(AnyVisualPropertiesShowing));
                    OnPropertyChanged(nameof(ShowMultipleAudioEffectsText));
                    OnPropertyChanged(nameof(AnyAudioPropertiesShowing));
                    OnPropertyChanged(nameof(ShowUnsupportedEffectProperties));
                }
            }
        }

        /// <summary>
        /// Assigning a new dictionary raises the two panel flags and NothingSelected, but not the
        /// per-effect Show... flags or the totals. UpdateEffectSelectionProperties refreshes those
        /// afterwards, so a direct assignment that skips that method leaves them stale.
        /// </summary>
        public Dictionary<EffectType, int> EffectsSelected
        {
            get
            {
                return _effectsSelected;
            }
            set
            {
                if (SetProperty(ref _effectsSelected, value))
                {
                    UpdateShowEffectsPanel();
                    UpdateShowBehaviorsPanel();
                    UpdateNothingSelected();
                }
            }
        }

        // Has any of the selected media that isn't already selected, but has the effect
        public Dictionary<EffectType, int> EffectsOnSelectedMedia
        {
            get { return _effectsOnSelectedMedia; }
            set
            {
                // Raises only its own name. The Show... flags that read this dictionary are
                // refreshed by UpdateEffectStates, and the totals by UpdateEffectsSelectedTotal.
                if (SetProperty(ref _effectsOnSelectedMedia, value))
                {
                }
            }
        }

        /// <summary>
        /// Assigning here replaces the dictionary that UpdateEffectsSelectedTotal later fills in
        /// place. That method writes into whatever dictionary is current, so it must not be null
        /// when the next update runs.
        /// </summary>
        public Dictionary<EffectType, int> EffectsSelectedTotal
        {
            get { return _effectsSelectedTotal; }
            set
            {
                if (SetProperty(ref _effectsSelectedTotal, value))
                {
                }
            }
        }

        /// <summary>
        /// Each effect has a trio like this one: a selected check, an on-selected-media check and a
        /// Show... flag. Example: Shadow only in EffectsOnSelectedMedia gives
        /// ShowDropShadowProperties false while ShowAllEffectsOnMedia is off and true once it is
        /// on; Shadow in EffectsSelected gives true either way.
        /// </summary>
        public bool _dropShadowSelected => EffectsSelected.ContainsKey(EffectType.Shadow);
        public bool _dropShadowOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.Shadow);
        public bool ShowDropShadowProperties => _dropShadowSelected || (ShowAllEffectsOnMedia && _dropShadowOnSelectedMedia);

        private bool _colorizeSelected => EffectsSelected.ContainsKey(EffectType.Colorize);
        private bool _colorizeOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.Colorize);
        public bool ShowColorizeProperties => _colorizeSelected || (ShowAllEffectsOnMedia && _colorizeOnSelectedMedia);

        private bool _colorAdjustmentSelected => EffectsSelected.ContainsKey(EffectType.ColorAdjustment);
        public bool _colorAdjustmentOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.ColorAdjustment);
        public bool ShowColorAdjustmentProperties => _colorAdjustmentSelected || (ShowAllEffectsOnMedia && _colorAdjustmentOnSelectedMedia);

        private bool _borderSelected => EffectsSelected.ContainsKey(EffectType.Border);
        private bool _borderOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.Border);
        public bool ShowBorderProperties => _borderSelected || (ShowAllEffectsOnMedia && _borderOnSelectedMedia);

        private bool _chromaKeySelected => EffectsSelected.ContainsKey(EffectType.ChromaKey);
        private bool _chromaKeyOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.ChromaKey);
        public bool ShowChromaKeyProperties => _chromaKeySelected || (ShowAllEffectsOnMedia && _chromaKeyOnSelectedMedia);

        private bool _clipSpeedSelected => EffectsSelected.ContainsKey(EffectType.ClipSpeed);
        private bool _clipSpeedOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.ClipSpeed);
        public bool ShowClipSpeedProperties => _clipSpeedSelected || (ShowAllEffectsOnMedia && _clipSpeedOnSelectedMedia);

        private bool _hotspotSelected => EffectsSelected.ContainsKey(EffectType.Hotspot);
        private bool _hotspotOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.Hotspot);
        public bool ShowHotspotProperties => _hotspotSelected || (ShowAllEffectsOnMedia && _hotspotOnSelectedMedia);

        private bool _glowSelected => EffectsSelected.ContainsKey(EffectType.Glow);
        private bool _glowOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.Glow);
        public bool ShowGlowProperties => _glowSelected || (ShowAllEffectsOnMedia && _glowOnSelectedMedia);

        private bool _colorTintSelected => EffectsSelected.ContainsKey(EffectType.ColorTint);
        private bool _colorTintOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.ColorTint);
        public bool ShowColorTintProperties => _colorTintSelected || (ShowAllEffectsOnMedia && _colorTintOnSelectedMedia);

        private bool _mediaMatteSelected => EffectsSelected.ContainsKey(EffectType.MediaMatte);
        private bool _mediaMatteOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.MediaMatte);
        public bool ShowMediaMatteProperties => _mediaMatteSelected || (ShowAllEffectsOnMedia && _mediaMatteOnSelectedMedia);


        /// <summary>
        /// The audio trios follow the same rule. Their Show... flags also feed
        /// AnyAudioPropertiesShowing.
        /// </summary>
        public bool _audioCompressionSelected => EffectsSelected.ContainsKey(EffectType.AudioCompression);
        public bool _audioCompressionOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.AudioCompression);
        public bool ShowAudioCompressionProperties => _audioCompressionSelected || (ShowAllEffectsOnMedia && _audioCompressionOnSelectedMedia);

        public bool _noiseRemovalSelected => EffectsSelected.ContainsKey(EffectType.NoiseRemoval);
        public bool _noiseRemovalOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.NoiseRemoval);
        public bool ShowNoiseRemovalProperties => _noiseRemovalSelected || (ShowAllEffectsOnMedia && _noiseRemovalOnSelectedMedia);

        public bool _audioEmphasizeSelected => EffectsSelected.ContainsKey(EffectType.AudioEmphasize);
        public bool _audioEmphasizeOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.AudioEmphasize);
        public bool ShowAudioEmphasizeProperties => _audioEmphasizeSelected || (ShowAllEffectsOnMedia && _audioEmphasizeOnSelectedMedia);

        /// <summary>
        /// The cursor trios are not part of AnyVisualPropertiesShowing or
        /// AnyAudioPropertiesShowing, so changes to them raise only their own names.
        /// </summary>
        public bool _cursorHighlightSelected => EffectsSelected.ContainsKey(EffectType.CursorHighlight);
        public bool _cursorHighlightOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.CursorHighlight);
        public bool ShowCursorHighlightProperties => _cursorHighlightSelected || (ShowAllEffectsOnMedia && _cursorHighlightOnSelectedMedia);

        public bool _cursorSpotlightSelected => EffectsSelected.ContainsKey(EffectType.CursorSpotlight);
        public bool _cursorSpotlightOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.CursorSpotlight);
        public bool ShowCursorSpotlightProperties => _cursorSpotlightSelected || (ShowAllEffectsOnMedia && _cursorSpotlightOnSelectedMedia);

        public bool _cursorMagnifySelected => EffectsSelected.ContainsKey(EffectType.CursorMagnify);
        public bool _cursorMagnifyOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.CursorMagnify);
        public bool ShowCursorMagnifyProperties => _cursorMagnifySelected || (ShowAllEffectsOnMedia && _cursorMagnifyOnSelectedMedia);

        /// <summary>
        /// The left-click flags check these enum values exactly as written: rings use
        /// ClickHighlight, ripple uses ClickRipple, warp uses ClickWarp, scope uses ClickMagnify,
        /// target uses ClickRing and sound uses LeftClickSound.
        /// </summary>
        public bool _leftClickRingsSelected => EffectsSelected.ContainsKey(EffectType.ClickHighlight);
        public bool _leftClickRingsOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.ClickHighlight);
        public bool ShowLeftClickRingsProperties => _leftClickRingsSelected || (ShowAllEffectsOnMedia && _leftClickRingsOnSelectedMedia);

        public bool _leftClickRippleSelected => EffectsSelected.ContainsKey(EffectType.ClickRipple);
        public bool _leftClickRippleOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.ClickRipple);
        public bool ShowLeftClickRippleProperties => _leftClickRippleSelected || (ShowAllEffectsOnMedia && _leftClickRippleOnSelectedMedia);

        public bool _leftClickWarpSelected => EffectsSelected.ContainsKey(EffectType.ClickWarp);
        public bool _leftClickWarpOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.ClickWarp);
        public bool ShowLeftClickWarpProperties => _leftClickWarpSelected || (ShowAllEffectsOnMedia && _leftClickWarpOnSelectedMedia);

        public bool _leftClickScopeSelected => EffectsSelected.ContainsKey(EffectType.ClickMagnify);
        public bool _leftClickScopeOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.ClickMagnify);
        public bool ShowLeftClickScopeProperties => _leftClickScopeSelected || (ShowAllEffectsOnMedia && _leftClickScopeOnSelectedMedia);

        public bool _leftClickTargetSelected => EffectsSelected.ContainsKey(EffectType.ClickRing);
        public bool _leftClickTargetOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.ClickRing);
        public bool ShowLeftClickTargetProperties => _leftClickTargetSelected || (ShowAllEffectsOnMedia && _leftClickTargetOnSelectedMedia);

        public bool _leftClickSoundSelected => EffectsSelected.ContainsKey(EffectType.LeftClickSound);
        public bool _leftClickSoundOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.LeftClickSound);
        public bool ShowLeftClickSoundProperties => _leftClickSoundSelected || (ShowAllEffectsOnMedia && _leftClickSoundOnSelectedMedia);

        /// <summary>
        /// The right-click flags use the RightClick... counterparts, in the same order: Highlight,
        /// Ripple, Warp, Magnify, Ring and Sound.
        /// </summary>
        public bool _rightClickRingsSelected => EffectsSelected.ContainsKey(EffectType.RightClickHighlight);
        public bool _rightClickRingsOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.RightClickHighlight);
        public bool ShowRightClickRingsProperties => _rightClickRingsSelected || (ShowAllEffectsOnMedia && _rightClickRingsOnSelectedMedia);

        public bool _rightClickRippleSelected => EffectsSelected.ContainsKey(EffectType.RightClickRipple);
        public bool _rightClickRippleOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.RightClickRipple);
        public bool ShowRightClickRippleProperties => _rightClickRippleSelected || (ShowAllEffectsOnMedia && _rightClickRippleOnSelectedMedia);

        public bool _rightClickWarpSelected => EffectsSelected.ContainsKey(EffectType.RightClickWarp);
        public bool _rightClickWarpOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.RightClickWarp);
        public bool ShowRightClickWarpProperties => _rightClickWarpSelected || (ShowAllEffectsOnMedia && _rightClickWarpOnSelectedMedia);

        public bool _rightClickScopeSelected => EffectsSelected.ContainsKey(EffectType.RightClickMagnify);
        public bool _rightClickScopeOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.RightClickMagnify);
        public bool ShowRightClickScopeProperties => _rightClickScopeSelected || (ShowAllEffectsOnMedia && _rightClickScopeOnSelectedMedia);

        public bool _rightClickTargetSelected => EffectsSelected.ContainsKey(EffectType.RightClickRing);
        public bool _rightClickTargetOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.RightClickRing);
        public bool ShowRightClickTargetProperties => _rightClickTargetSelected || (ShowAllEffectsOnMedia && _rightClickTargetOnSelectedMedia);

        public bool _rightClickSoundSelected => EffectsSelected.ContainsKey(EffectType.RightClickSound);
        public bool _rightClickSoundOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.RightClickSound);
        public bool ShowRightClickSoundProperties => _rightClickSoundSelected || (ShowAllEffectsOnMedia && _rightClickSoundOnSelectedMedia);

        /// <summary>
        /// Example: MultipleVisualEffectsSelected false and MultipleVisualEffectsOnSelectedMedia
        /// true gives true only while ShowAllEffectsOnMedia is on. These two inputs come from the
        /// caller's args, not from counting the dictionaries here.
        /// </summary>
        public bool ShowMultipleVisualEffectsText => MultipleVisualEffectsSelected || (ShowAllEffectsOnMedia && MultipleVisualEffectsOnSelectedMedia);

        public bool MultipleVisualEffectsSelected
        {
            get { return _MultipleVisualEffectsSelected; }
            set
            {
                // The text flag is computed from this value, so it is raised here whenever the
                // value changes.
                if (SetProperty(ref _MultipleVisualEffectsSelected, value))
                {
                    OnPropertyChanged(nameof(ShowMultipleVisualEffectsText));
                }
            }
        }

        public bool MultipleVisualEffectsOnSelectedMedia
        {
            get { return _MultipleVisualEffectsOnSelectedMedia; }
            set
            {
                if (SetProperty(ref _MultipleVisualEffectsOnSelectedMedia, value))
                {
                    OnPropertyChanged(nameof(ShowMultipleVisualEffectsText));
                }
            }
        }

        public bool ShowMultipleAudioEffectsText => MultipleAudioEffectsSelected || (ShowAllEffectsOnMedia && MultipleAudioEffectsOnSelectedMedia);

        public bool MultipleAudioEffectsSelected
        {
            get { return _MultipleAudioEffectsSelected; }
            set
            {
                if (SetProperty(ref _MultipleAudioEffectsSelected, value))
                {
                    OnPropertyChanged(nameof(ShowMultipleAudioEffectsText));
                }
            }
        }

        public bool MultipleAudioEffectsOnSelectedMedia
        {
            get { return _MultipleAudioEffectsOnSelectedMedia; }
            set
            {
                if (SetProperty(ref _MultipleAudioEffectsOnSelectedMedia, value))
                {
                    OnPropertyChanged(nameof(ShowMultipleAudioEffectsText));
                }
            }
        }


        /// <summary>
        /// Because ShowAllEffectsOnMedia is ORed in, this is true whenever the toggle is on, even
        /// if no visual effect exists. Only the ten visual Show... flags count; cursor and click
        /// effects do not.
        /// </summary>
        public bool AnyVisualPropertiesShowing => ShowDropShadowProperties
            || ShowColorizeProperties
            || ShowColorAdjustmentProperties
            || ShowBorderProperties
            || ShowChromaKeyProperties
            || ShowClipSpeedProperties
            || ShowHotspotProperties
            || ShowGlowProperties
            || ShowColorTintProperties
            || ShowMediaMatteProperties
            || ShowAllEffectsOnMedia;

        /// <summary>
        /// Like the visual version, this is true whenever ShowAllEffectsOnMedia is on. Otherwise it
        /// depends on the three audio Show... flags alone.
        /// </summary>
        public bool AnyAudioPropertiesShowing => ShowNoiseRemovalProperties
            || ShowAudioCompressionProperties
            || ShowAudioEmphasizeProperties
            || ShowAllEffectsOnMedia;

        /// <summary>
        /// Both inputs are set from the caller's args by UpdateEffectSelectionProperties. Their
        /// setters raise this name, so UpdateEffectStates does not need to.
        /// </summary>
        public bool ShowUnsupportedEffectProperties => UnsupportedEffectSelected || (ShowAllEffectsOnMedia && UnsupportedEffectOnSelectedMedia);

        public bool UnsupportedEffectOnSelectedMedia
        {
            get { return _UnsupportedEffectOnSelectedMedia; }
            set
            {
                if (SetProperty(ref _UnsupportedEffectOnSelectedMedia, value))
                {
                    OnPropertyChanged(nameof(ShowUnsupportedEffectProperties));
                }
            }
        }

        /// <summary>
        /// Setting this does not raise any notification. UpdateNumberOfUnsupportedEffectsSelected
        /// raises the name once after its full recount, so bindings see only the final sum and
        /// never a partial one.
        /// </summary>
        public int NumberOfUnsupportedEffectsSelected { get; set; }

        public bool UnsupportedEffectSelected
        {
            get { return _UnsupportedEffectSelected; }
            set
            {
                if (SetProperty(ref _UnsupportedEffectSelected, value))
                {
                    OnPropertyChanged(nameof(ShowUnsupportedEffectProperties));
                }
            }
        }


        /// <summary>
        /// Rebuilds the per-type totals of selected plus on-media counts for all non-behavior
        /// types. Example: EffectsSelected {Shadow:2} and EffectsOnSelectedMedia {Shadow:1, Glow:3}
        /// give Shadow 3, Glow 3 and 0 for every other non-behavior type.
        /// </summary>
        private void UpdateEffectsSelectedTotal()
        {
            // Update EffectsSelectedTotal to contain all zeroes
            foreach (EffectType effect in (EffectType[])Enum.GetValues(typeof(EffectType)))
            {
                // Behavior types are left out here because UpdateBehaviorsSelectedTotal keeps them
                // in BehaviorsSelectedTotal.
                if (EffectTypeHelper.EffectCategoryFromType(effect) != EffectCategory.Behavior)
                {
                    // Zeroing every non-behavior type first clears counts left over from the
                    // previous selection. It also ensures each key exists, so the += steps below
                    // never hit a missing key.
                    EffectsSelectedTotal[effect] = 0;
                }
            }

            // Update EffectsSelectedTotal with the values in EffectsSelected
            foreach (EffectType key in EffectsSelected.Keys)
            {
                if (EffectTypeHelper.EffectCategoryFromType(key) != EffectCategory.Behavior)
                {
                    // The category check is repeated on the input keys, so a behavior key that
                    // turns up in EffectsSelected is skipped and never added to the totals.
                    EffectsSelectedTotal[key] += EffectsSelected[key];
                }
            }

            // Update EffectsSelectedTotal with the values in EffectsOnSelectedMedia
            foreach (EffectType key in EffectsOnSelectedMedia.Keys)
            {
                if (EffectTypeHelper.EffectCategoryFromType(key) != EffectCategory.Behavior)
                {
                    EffectsSelectedTotal[key] += EffectsOnSelectedMedia[key];
                }
            }
            // The dictionary is changed in place and SetProperty is never called, so the name has
            // to be raised by hand for bindings to re-read the totals.
            OnPropertyChanged(nameof(EffectsSelectedTotal));
        }

        /// <summary>
        /// Sums the counts of every key in the Unsupported, Template or Theme categories across
        /// both effect dictionaries. Example: a Template key with 2 in EffectsSelected and an
        /// Unsupported key with 1 in EffectsOnSelectedMedia give 3.
        /// </summary>
        private void UpdateNumberOfUnsupportedEffectsSelected()
        {
            // Resetting to 0 first makes this a full recount each time, not a running total that
            // grows with every update.
            NumberOfUnsupportedEffectsSelected = 0;
            // Count the unsupported effects in EffectsSelected
            foreach (EffectType key in EffectsSelected.Keys)
            {
                if (EffectTypeHelper.EffectCategoryFromType(key) == EffectCategory.Unsupported
                    || EffectTypeHelper.EffectCategoryFromType(key) == EffectCategory.Template
                    || EffectTypeHelper.EffectCategoryFromType(key) == EffectCategory.Theme)
                {
                    NumberOfUnsupportedEffectsSelected += EffectsSelected[key];
                }
            }

            // Count the unsupported effects in EffectsOnSelectedMedia
            foreach (EffectType key in EffectsOnSelectedMedia.Keys)
            {
                if (EffectTypeHelper.EffectCategoryFromType(key) == EffectCategory.Unsupported
                    || EffectTypeHelper.EffectCategoryFromType(key) == EffectCategory.Template
                    || EffectTypeHelper.EffectCategoryFromType(key) == EffectCategory.Theme)
                {
                    NumberOfUnsupportedEffectsSelected += EffectsOnSelectedMedia[key];
                }
            }
            OnPropertyChanged(nameof(NumberOfUnsupportedEffectsSelected));
        }

        /// <summary>
        /// Takes one effect snapshot from the caller. The dictionaries and lists are assigned
        /// first, because both recount methods read the dictionaries. The caller-supplied flags
        /// come next, and UpdateEffectStates runs last, once every input to the Show... flags is in
        /// place.
        /// </summary>
        public void UpdateEffectSelectionProperties(EffectSelectionArgs args)
        {
            EffectsSelected = args.EffectsSelected;
            EffectsOnSelectedMedia = args.EffectsOnSelectedMedia;
            // The list setters skip notification when the new list has the same content as the old
            // one.
            ListEffectsSelected = args.ListEffectsSelected;
            ListEffectsOnSelectedMedia = args.ListEffectsOnSelectedMedia;
            // Must run after both dictionaries are assigned. Run earlier, it would total the
            // previous selection.
            UpdateEffectsSelectedTotal();
            UpdateNumberOfUnsupportedEffectsSelected();
            // These flags come straight from args and are not derived from the dictionaries. Each
            // setter raises its dependent text or Show... flag only when the value actually
            // changes.
            MultipleVisualEffectsSelected = args.MultipleVisualEffectsSelected;
            MultipleVisualEffectsOnSelectedMedia = args.MultipleVisualEffectsOnSelectedMedia;
            MultipleAudioEffectsSelected = args.MultipleAudioEffectsSelected;
            MultipleAudioEffectsOnSelectedMedia = args.MultipleAudioEffectsOnSelectedMedia;
            UnsupportedEffectSelected = args.UnsupportedEffectSelected;
            UnsupportedEffectOnSelectedMedia = args.UnsupportedEffectOnSelectedMedia;

            // UpdateEffectStates raises the Show... flag of every effect type here.
            UpdateEffectStates();
        }

        public List<EffectType> ListEffectsOnSelectedMedia
        {
            get
            {
                return _listEffectsOnSelectedMedia;
            }
            set
            {
                // Content is compared, not references. A new list with the same items leaves the
                // stored reference unchanged and raises nothing.
                if (ListContentComparer.IsSameList(_listEffectsOnSelectedMedia, value))
                {
                    return;
                }

                // The caller's list is stored as given, so later changes the caller makes to that
                // list are visible here without any notification.
                _listEffectsOnSelectedMedia = value;
                OnPropertyChanged(nameof(ListEffectsOnSelectedMedia));
            }
        }

        public List<EffectType> ListEffectsSelected
        {
            get
            {
                return _listEffectsSelected;
            }
            set
            {
                if (ListContentComparer.IsSameList(_listEffectsSelected, value))
                {
                    return;
                }

                _listEffectsSelected = value;
                OnPropertyChanged(nameof(ListEffectsSelected));
            }
        }

        /// <summary>
        /// Glow, color tint and media matte have no Update...State method, so their Show... flags
        /// are raised directly in this sequence.
        /// </summary>
        private void UpdateEffectStates()
        {
            // The order of these calls has no effect on the result. Each call only raises names;
            // nothing is computed here, because every Show... flag is worked out when a binding
            // reads it.
            UpdateDropShadowState();
            UpdateColorizeState();
            UpdateColorAdjustmentState();
            UpdateBorderState();
            UpdateChromaKeyState();
            UpdateClipSpeedState();
            UpdateHotspotState();
            OnPropertyChanged(nameof(ShowGlowProperties));
            OnPropertyChanged(nameof(ShowColorTintProperties));
            OnPropertyChanged(nameof(ShowMediaMatteProperties));

            UpdateAudioCompressionState();
            UpdateNoiseRemovalState();
            UpdateAudioEmphasizeState();

            UpdateCursorHighlightState();
            UpdateCursorSpotlightState();
            UpdateCursorMagnifyState();

            UpdateLeftClickRingsState();
            UpdateLeftClickRippleState();
            UpdateLeftClickWarpState();
            UpdateLeftClickScopeState();
            UpdateLeftClickTargetState();
            UpdateLeftClickSoundState();

            UpdateRightClickRingsState();
            UpdateRightClickRippleState();
            UpdateRightClickWarpState();
            UpdateRightClickScopeState();
            UpdateRightClickTargetState();
            UpdateRightClickSoundState();
        }

        /// <summary>
        /// Also raises the two helper names and AnyVisualPropertiesShowing, because that aggregate
        /// ORs in ShowDropShadowProperties and must be re-read whenever it may have changed.
        /// </summary>
        private void UpdateDropShadowState()
        {
            OnPropertyChanged(nameof(_dropShadowSelected));
            OnPropertyChanged(nameof(_dropShadowOnSelectedMedia));
            OnPropertyChanged(nameof(ShowDropShadowProperties));
            OnPropertyChanged(nameof(AnyVisualPropertiesShowing));
        }

        /// <summary>
        /// The visual updates from here through hotspot raise only their Show... flag and the
        /// visual aggregate; their helper checks are not raised.
        /// </summary>
        private void UpdateColorizeState()
        {
            OnPropertyChanged(nameof(ShowColorizeProperties));
            OnPropertyChanged(nameof(AnyVisualPropertiesShowing));
        }

        public void UpdateColorAdjustmentState()
        {
            OnPropertyChanged(nameof(ShowColorAdjustmentProperties));
            OnPropertyChanged(nameof(AnyVisualPropertiesShowing));
        }

        private void UpdateBorderState()
        {
            OnPropertyChanged(nameof(ShowBorderProperties));
            OnPropertyChanged(nameof(AnyVisualPropertiesShowing));
        }

        private void UpdateChromaKeyState()
        {
            OnPropertyChanged(nameof(ShowChromaKeyProperties));
            OnPropertyChanged(nameof(AnyVisualPropertiesShowing));
        }

        private void UpdateClipSpeedState()
        {
            OnPropertyChanged(nameof(ShowClipSpeedProperties));
            OnPropertyChanged(nameof(AnyVisualPropertiesShowing));
        }

        private void UpdateHotspotState()
        {
            OnPropertyChanged(nameof(ShowHotspotProperties));
            OnPropertyChanged(nameof(AnyVisualPropertiesShowing));
        }

        /// <summary>
        /// Raises the helper names, the Show... flag and AnyAudioPropertiesShowing, which ORs in
        /// ShowAudioCompressionProperties.
        /// </summary>
        private void UpdateAudioCompressionState()
        {
            OnPropertyChanged(nameof(_audioCompressionSelected));
            OnPropertyChanged(nameof(_audioCompressionOnSelectedMedia));
            OnPropertyChanged(nameof(ShowAudioCompressionProperties));
            OnPropertyChanged(nameof(AnyAudioPropertiesShowing));
        }

        private void UpdateNoiseRemovalState()
        {
            OnPropertyChanged(nameof(_noiseRemovalSelected));
            OnPropertyChanged(nameof(_noiseRemovalOnSelectedMedia));
            OnPropertyChanged(nameof(ShowNoiseRemovalProperties));
            OnPropertyChanged(nameof(AnyAudioPropertiesShowing));
        }

        /// <summary>
        /// Unlike the other two audio updates, this one does not raise the helper checks; it raises
        /// only the Show... flag and the audio aggregate.
        /// </summary>
        private void UpdateAudioEmphasizeState()
        {
            OnPropertyChanged(nameof(ShowAudioEmphasizeProperties));
            OnPropertyChanged(nameof(AnyAudioPropertiesShowing));
        }

        /// <summary>
        /// No aggregate is raised for cursor or click effects, because neither
        /// Any...PropertiesShowing flag reads them.
        /// </summary>
        private void UpdateCursorHighlightState()
        {
            OnPropertyChanged(nameof(_cursorHighlightSelected));
            OnPropertyChanged(nameof(_cursorHighlightOnSelectedMedia));
            OnPropertyChanged(nameof(ShowCursorHighlightProperties));
        }

        private void UpdateCursorSpotlightState()
        {
            OnPropertyChanged(nameof(_cursorSpotlightSelected));
            OnPropertyChanged(nameof(_cursorSpotlightOnSelectedMedia));
            OnPropertyChanged(nameof(ShowCursorSpotlightProperties));
        }

        private void UpdateCursorMagnifyState()
        {
            OnPropertyChanged(nameof(_cursorMagnifySelected));
            OnPropertyChanged(nameof(_cursorMagnifyOnSelectedMedia));
            OnPropertyChanged(nameof(ShowCursorMagnifyProperties));
        }

        /// <summary>
        /// The six left-click updates each raise their two helper names and their Show... flag.
        /// </summary>
        private void UpdateLeftClickRingsState()
        {
            OnPropertyChanged(nameof(_leftClickRingsSelected));
            OnPropertyChanged(nameof(_leftClickRingsOnSelectedMedia));
            OnPropertyChanged(nameof(ShowLeftClickRingsProperties));
        }

        private void UpdateLeftClickRippleState()
        {
            OnPropertyChanged(nameof(_leftClickRippleSelected));
            OnPropertyChanged(nameof(_leftClickRippleOnSelectedMedia));
            OnPropertyChanged(nameof(ShowLeftClickRippleProperties));
        }

        private void UpdateLeftClickWarpState()
        {
            OnPropertyChanged(nameof(_leftClickWarpSelected));
            OnPropertyChanged(nameof(_leftClickWarpOnSelectedMedia));
            OnPropertyChanged(nameof(ShowLeftClickWarpProperties));
        }

        private void UpdateLeftClickScopeState()
        {
            OnPropertyChanged(nameof(_leftClickScopeSelected));
            OnPropertyChanged(nameof(_leftClickScopeOnSelectedMedia));
            // The helper names raised here must match the property names exactly; a misspelled
            // name would make bindings miss the refresh.
            OnPropertyChanged(nameof(ShowLeftClickScopeProperties));

        }

        private void UpdateLeftClickTargetState()
        {
            OnPropertyChanged(nameof(_leftClickTargetSelected));
            OnPropertyChanged(nameof(_leftClickTargetOnSelectedMedia));
            OnPropertyChanged(nameof(ShowLeftClickTargetProperties));
        }

        private void UpdateLeftClickSoundState()
        {
            OnPropertyChanged(nameof(_leftClickSoundSelected));
            OnPropertyChanged(nameof(_leftClickSoundOnSelectedMedia));
            OnPropertyChanged(nameof(ShowLeftClickSoundProperties));
        }



        /// <summary>
        /// The six right-click updates follow the same three-name pattern as the left-click ones.
        /// </summary>
        private void UpdateRightClickRingsState()
        {
            OnPropertyChanged(nameof(_rightClickRingsSelected));
            OnPropertyChanged(nameof(_rightClickRingsOnSelectedMedia));
            OnPropertyChanged(nameof(ShowRightClickRingsProperties));
        }

        private void UpdateRightClickRippleState()
        {
            OnPropertyChanged(nameof(_rightClickRippleSelected));
            OnPropertyChanged(nameof(_rightClickRippleOnSelectedMedia));
            OnPropertyChanged(nameof(ShowRightClickRippleProperties));
        }


        private void UpdateRightClickWarpState()
        {
            OnPropertyChanged(nameof(_rightClickWarpSelected));
            OnPropertyChanged(nameof(_rightClickWarpOnSelectedMedia));
            OnPropertyChanged(nameof(ShowRightClickWarpProperties));
        }

        private void UpdateRightClickScopeState()
        {
            OnPropertyChanged(nameof(_rightClickScopeSelected));
            OnPropertyChanged(nameof(_rightClickScopeOnSelectedMedia));
            OnPropertyChanged(nameof(ShowRightClickScopeProperties));
        }

        private void UpdateRightClickTargetState()
        {
            OnPropertyChanged(nameof(_rightClickTargetSelected));
            OnPropertyChanged(nameof(_rightClickTargetOnSelectedMedia));
            OnPropertyChanged(nameof(ShowRightClickTargetProperties));
        }

        private void UpdateRightClickSoundState()
        {
            OnPropertyChanged(nameof(_rightClickSoundSelected));
            OnPropertyChanged(nameof(_rightClickSoundOnSelectedMedia));
            OnPropertyChanged(nameof(ShowRightClickSoundProperties));
        }

        //
        // Behaviors
        //
        public Dictionary<EffectType, int> BehaviorsSelected
        {
            get
            {
                return _behaviorsSelected;
            }
            set
            {
                if (SetProperty(ref _behaviorsSelected, value))
                {
                    UpdateShowEffectsPanel();
                    UpdateShowBehaviorsPanel();
                    UpdateNothingSelected();
                }
            }
        }

        // Has any of the selected media that isn't already selected, but has the effect
        public Dictionary<EffectType, int> BehaviorsOnSelectedMedia
        {
            get { return _behaviorsOnSelectedMedia; }
            set
            {
                // Raises only its own name; the totals are refreshed by
                // UpdateBehaviorsSelectedTotal.
                if (SetProperty(ref _behaviorsOnSelectedMedia, value))
                {
                }
            }
        }

        /// <summary>
        /// As with the effect totals, the method below fills this dictionary in place, so it must
        /// not be null when that method runs.
        /// </summary>
        public Dictionary<EffectType, int> BehaviorsSelectedTotal
        {
            get { return _behaviorsSelectedTotal; }
            set
            {
                if (SetProperty(ref _behaviorsSelectedTotal, value))
                {
                }
            }
        }

        /// <summary>
        /// Mirrors UpdateEffectsSelectedTotal, but only for behavior-category types. Example:
        /// BehaviorsSelected {B:1} and BehaviorsOnSelectedMedia {B:2} give B 3 and 0 for every
        /// other behavior type.
        /// </summary>
        private void UpdateBehaviorsSelectedTotal()
        {
            // Update BehaviorsSelectedTotal to contain all zeroes
            foreach (EffectType behavior in (EffectType[])Enum.GetValues(typeof(EffectType)))
            {
                if (EffectTypeHelper.EffectCategoryFromType(behavior) == EffectCategory.Behavior)
                {
                    // Zero-filling first resets stale counts and guarantees each behavior key
                    // exists before the += steps below.
                    BehaviorsSelectedTotal[behavior] = 0;
                }
            }

            // Update BehaviorsSelectedTotal with the values in BehaviorsSelected
            foreach (EffectType key in BehaviorsSelected.Keys)
            {
                if (EffectTypeHelper.EffectCategoryFromType(key) == EffectCategory.Behavior)
                {
                    BehaviorsSelectedTotal[key] += BehaviorsSelected[key];
                }
            }

            // Update BehaviorsSelectedTotal with the values in BehaviorsOnSelectedMedia
            foreach (EffectType key in BehaviorsOnSelectedMedia.Keys)
            {
                if (EffectTypeHelper.EffectCategoryFromType(key) == EffectCategory.Behavior)
                {
                    BehaviorsSelectedTotal[key] += BehaviorsOnSelectedMedia[key];
                }
            }
            // The dictionary is changed in place, so the name is raised by hand, as in the effect
            // version.
            OnPropertyChanged(nameof(BehaviorsSelectedTotal));
        }

        /// <summary>
        /// Touches only the behavior dictionaries and totals. Effect flags, the unsupported count
        /// and the Show... flags are left as they were.
        /// </summary>
        public void UpdateBehaviorSelectionProperties(EffectSelectionArgs args)
        {
            BehaviorsSelected = args.BehaviorsSelected;
            BehaviorsOnSelectedMedia = args.BehaviorsOnSelectedMedia;
            // Runs after both dictionaries are assigned, so the totals come from this snapshot and
            // not the previous one.
            UpdateBehaviorsSelectedTotal();
        }

        public string TransitionName
        {
            get => _transitionName;
            set
            {
                // The panel is told only when the name actually changes, so assigning the same
                // name again makes no call.
                if (SetProperty(ref _transitionName, value))
                {
                    _propertiesPanel.ChangeTransitionName(value);
                }
            }
        }

        public Transition Transition
        {
            get => _transition;
            set => SetProperty(ref _transition, value);
        }

        /// <summary>
        /// A change also refreshes NothingSelected, which includes this flag.
        /// </summary>
        public bool TransitionSelected
        {
            get => _transitionSelected;
            set
            {
                if (SetProperty(ref _transitionSelected, value))
                {
                    UpdateNothingSelected();
                }
            }
        }

        public bool MarkerSelected
        {
            get => _markerSelected;
            set
            {
                if (SetProperty(ref _markerSelected, value))
                {
                    UpdateNothingSelected();
                }
            }
        }

        /// <summary>
        /// FocusMarkerName reads whichever collection is current, so replacing it here changes
        /// which marker a later focus event reaches.
        /// </summary>
        public ObservableCollection<PropertiesPanelMarkerViewModel> SelectedMarkers
        {
            get => _selectedMarkers;
            set => SetProperty(ref _selectedMarkers, value);
        }

        /// <summary>
        /// Each of the three quiz setters raises this name, so the binding follows all three
        /// inputs.
        /// </summary>
        public bool AnyQuizSelected => SingleQuizSelected || MultipleQuizzesSelected || BlockedQuizSelected;

        public bool SingleQuizSelected
        {
            get => _singleQuizSelected;
            set
            {
                // The three quiz setters share this pattern: a change raises AnyQuizSelected and
                // refreshes NothingSelected.
                if (SetProperty(ref _singleQuizSelected, value))
                {
                    OnPropertyChanged(nameof(AnyQuizSelected));
                    UpdateNothingSelected();
                }
            }
        }

        public bool MultipleQuizzesSelected
        {
            get => _multipleQuizzesSelected;
            set
            {
                if (SetProperty(ref _multipleQuizzesSelected, value))
                {
                    OnPropertyChanged(nameof(AnyQuizSelected));
                    UpdateNothingSelected();
                }
            }
        }

        public bool BlockedQuizSelected
        {
            get => _blockedQuizSelected;
            set
            {
                if (SetProperty(ref _blockedQuizSelected, value))
                {
                    OnPropertyChanged(nameof(AnyQuizSelected));
                    UpdateNothingSelected();
                }
            }
        }

        /// <summary>
        /// Examples: 1 quiz, not blocked, gives Single true and Multiple false. 1 quiz, blocked,
        /// gives Blocked true and Single false. 3 quizzes give Multiple true whatever the blocked
        /// flag. 0 quizzes give Single and Multiple false.
        /// </summary>
        public void UpdateQuizSelectionProperties(QuizSelectionArgs args)
        {
            // Must be set first, because the next line reads BlockedQuizSelected to decide
            // SingleQuizSelected.
            BlockedQuizSelected = args.IsSelectedQuizBlocked;
            SingleQuizSelected = (args.NumQuizzesSelected == 1) && !BlockedQuizSelected;
            // Blocking does not affect this flag, so with several quizzes Multiple and Blocked can
            // both be true.
            MultipleQuizzesSelected = args.NumQuizzesSelected > 1;
        }

        /// <summary>
        /// Runs on each FocusOnMarkerNameEvent. It does nothing unless exactly one marker is
        /// selected: with none there is no target, and with several there is no single name field
        /// to focus.
        /// </summary>
        private void FocusMarkerName()
        {
            if (SelectedMarkers.Count == 1)
            {
                SelectedMarkers[0].IsMarkerNameFocused = true;
            }
        }
    }
}
