/*
 * Backs the properties panel by taking selection snapshots from the properties-panel interop
 * object and handing them out to dozens of child effect, callout, cursor, audio, transition and
 * quiz view models. It also sends the user's edits back through that same object. Data comes in
 * through UpdateUIHandler, which checks each optional part of UpdateUIEventArgs and passes it to a
 * dedicated Update method. Data goes out through property setters and revert commands, which call
 * the panel's change or revert methods with a setter object obtained for a property category. Most
 * of those setters return early when the value is unchanged, so refreshing from a snapshot only
 * echoes values that actually differ. Marker and quiz collections are synced index by index,
 * reusing existing items and adding or removing only the difference.
 */
using InteropDependencies;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Thumbnail;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ObsaDex.ExtensibilityFramework.Product;
using Theming.Colors;
using WPFCommonControls;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.EditAllAnimations;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.Events;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Mediators;
using WPFCommonFiles.PlaceholderMedia;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Transitions.Data;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFPropertiesPanel.CursorSmoothing;
using WPFPropertiesPanel.DeviceFrames;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Helpers;
using WPFPropertiesPanel.Interfaces;
using WPFPropertiesPanel.PlaceholderMedia;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.QuickProperties;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel.Annotations;
using WPFPropertiesPanel.ViewModel.AudioEffects;
using WPFPropertiesPanel.ViewModel.Behaviors;
using WPFPropertiesPanel.ViewModel.CursorEffects;
using WPFPropertiesPanel.ViewModel.Transitions;
using WPFPropertiesPanel.ViewModel.VisualEffects;
using WPFSharedFiles;

namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// Implements the panel, history-freezer-provider and quiz-info interfaces on top of the
    /// drag-and-drop base view model. Its MoveItems override is what reorders quiz questions. Every
    /// collaborator arrives through the constructor and none is replaced afterwards.
    /// </summary>
    public class PropertiesPanelViewModel : DragAndDropBaseVM, IPropertiesPanelViewModel, IHistoryFreezerProvider, IQuizInfoProvider
    {
        /// <summary>
        /// Both the source of the UpdateUI and ThumbnailLoaded events handled here and the target
        /// of every change, revert, thumbnail, marker and quiz call this class makes.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IProgramInfoGate _programInfoGate;
        /// <summary>
        /// Supplies the setter object passed with each change and revert call. The category
        /// argument (basic, cursor effect, all effect, or highlight annotation properties) selects
        /// the setter returned, and reverts use a separate revert setter.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        /// <summary>
        /// Used in two places, both of which set IsPanelOpen before focusing a marker name or
        /// switching quiz tabs.
        /// </summary>
        private readonly IPropertiesPanelVisualState _propertiesPanelVisualStateViewModel;
        private readonly IQuizMediator _quizMediator;
        /// <summary>
        /// Holds the shared audio-editing flag. AudioEditingMode mirrors it in both directions: the
        /// signaller's change event updates this class, and the setter here updates the signaller.
        /// </summary>
        private readonly IEditingStateSignaller _editingStateSignaller;
        private readonly IFeatureSwitchAppContext _featureSwitchAppContext;
        /// <summary>
        /// Rebuilds the quick-property child view models inside QuickPropertiesViewModel's existing
        /// collection from the list carried in each snapshot.
        /// </summary>
        private readonly IQuickPropertyViewModelResolver _quickPropertyViewModelResolver;
        /// <summary>
        /// Searched by transition name whenever a transition selection arrives.
        /// </summary>
        private readonly ITransitionManager _transitionManager;

        public PropertiesPanelViewModel(
            IPropertiesPanel propertiesPanel,
            IProgramInfoGate programInfoGate,
            IEditorInterop editorGate,
            IHistoryFreezer historyFreezer,
            IProjectEditRateProvider projectEditRateProvider,
            IColorPickerStateViewModel colorPickerStateViewModel,
            IEditAllAnimationsViewModel editAllAnimationsViewModel,
            ICalloutSelectionStateViewModel calloutSelectionStateViewModel,
            IPropertiesPanelVisualState propertiesPanelVisualStateViewModel,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IGetPropertySetterProvider getPropertySetterProvider,
            IHeaderTitleViewModel headerTitleViewModel,
            IEffectModifier effectsModifier,
            ITimelineSelectionState timelineSelectionState,
            ITimelineLengthViewModel timelineLengthViewModel,
            IDeviceFramesViewModel deviceFramesViewModel,
            IDropShadowViewModel dropShadowViewModel,
            IRoundedCornersViewModel roundedCornersViewModel,
            IColorizeViewModel colorizeViewModel,
            IColorAdjustmentViewModel colorAdjustmentViewModel,
            IHotspotViewModel hotspotViewModel,
            IBorderViewModel borderViewModel,
            IChromaKeyViewModel chromaKeyViewModel,
            IClipSpeedViewModel clipSpeedViewModel,
            IRemixCalloutViewModel remixCalloutViewModel,
            ITransitionsViewModel transitionsViewModel,
            ICursorSmoothingViewModel cursorSmoothingViewModel,
            IQuickPropertiesViewModel quickPropertiesViewModel,
            IQuickPropertyViewModelResolver quickPropertyViewModelResolver,
            IPlaceholderMediaPropertiesViewModel placeholderMediaPropertiesViewModel,
            ISelectedTabManager selectedTabManager,
            IPropertiesPanelViewChanger propertiesPanelViewChanger,
            IRemixArrowAndLineViewModel remixArrowAndLineViewModel,
            IRemixShapeViewModel remixShapeViewModel,
            IPresetableAnnotationViewModel presetableAnnotationViewModel,
            IPresetableEffectViewModel presetableEffectViewModel,
            IBehaviorsViewModel behaviorsViewModel,
            ICalloutTextViewModel calloutTextViewModel,
            IQuizMediator quizMediator,
            GlowViewModel glowViewModel,
            IColorTintViewModel colorTintViewModel,
            IMediaMatteViewModel mediaMatteViewModel,
            KeystrokeCalloutsViewModel keystrokeCalloutsViewModel,
            ICursorHighlightViewModel cursorHighlightViewModel,
            ICursorMagnifyViewModel cursorMagnifyViewModel,
            ICursorSpotlightViewModel cursorSpotlightViewModel,
            ILeftClickRingsViewModel leftClickRingsViewModel,
            ILeftClickRippleViewModel leftClickRippleViewModel,
            ILeftClickScopeViewModel leftClickScopeViewModel,
            ILeftClickSoundViewModel leftClickSoundViewModel,
            ILeftClickTargetViewModel leftClickTargetViewModel,
            ILeftClickWarpViewModel leftClickWarpViewModel,
            IRightClickRingsViewModel rightClickRingsViewModel,
            IRightClickRippleViewModel rightClickRippleViewModel,
            IRightClickScopeViewModel rightClickScopeViewModel,
            IRightClickSoundViewModel rightClickSoundViewModel,
            IRightClickTargetViewModel rightClickTargetViewModel,
            IRightClickWarpViewModel rightClickWarpViewModel,
            IAudioCompressionViewModel audioCompressionViewModel,
            INoiseRemovalViewModel noiseRemovalViewModel,
            IAudioEmphasizeViewModel audioEmphasizeViewModel,
            IFeatureSwitchAppContext featureSwitchAppContext,
            IEditingStateSignaller editingStateSignaller,
            SketchMotionViewModel sketchMotionViewModel,
            ISpotlightOrPixelateViewModel spotlightOrPixelateViewModel,
            IEventAggregator eventAggregator,
            ITransitionManager transitionManager)
        {
            // Every dependency is null-checked as it is stored, so a missing registration fails
            // during construction rather than at the first selection change.
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            EditorGate = editorGate ?? throw new ArgumentNullException(nameof(editorGate));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));

            // These handlers read child view models that are assigned further down in this
            // constructor. The panel must therefore not raise UpdateUI or ThumbnailLoaded before
            // construction has finished.
            _propertiesPanel.UpdateUI += new EventHandler<UpdateUIEventArgs>(UpdateUIHandler);
            _propertiesPanel.ThumbnailLoaded += new EventHandler<ThumbnailLoadedEventArgs>(ThumbnailLoadedHander);

            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));

            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HeaderTitleViewModel = headerTitleViewModel ?? throw new ArgumentNullException(nameof(headerTitleViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            ProjectEditRateProvider = projectEditRateProvider ?? throw new ArgumentNullException(nameof(projectEditRateProvider));
            EditAllAnimationsViewModel = editAllAnimationsViewModel ?? throw new ArgumentNullException(nameof(editAllAnimationsViewModel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectsModifier ?? throw new ArgumentNullException(nameof(effectsModifier));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            TimelineLengthViewModel = timelineLengthViewModel ?? throw new ArgumentNullException(nameof(timelineLengthViewModel));
            DeviceFramesViewModel = deviceFramesViewModel ?? throw new ArgumentNullException(nameof(deviceFramesViewModel));
            DropShadowViewModel = dropShadowViewModel ?? throw new ArgumentNullException(nameof(dropShadowViewModel));
            RoundedCornersViewModel = roundedCornersViewModel ?? throw new ArgumentNullException(nameof(roundedCornersViewModel));
            ColorizeViewModel = colorizeViewModel ?? throw new ArgumentNullException(nameof(colorizeViewModel));
            ColorAdjustmentViewModel = colorAdjustmentViewModel ?? throw new ArgumentNullException(nameof(colorAdjustmentViewModel));
            HotspotViewModel = hotspotViewModel ?? throw new ArgumentNullException(nameof(hotspotViewModel));
            BorderViewModel = borderViewModel ?? throw new ArgumentNullException(nameof(borderViewModel));
            ChromaKeyViewModel = chromaKeyViewModel ?? throw new ArgumentNullException(nameof(chromaKeyViewModel));
            ClipSpeedViewModel = clipSpeedViewModel ?? throw new ArgumentNullException(nameof(clipSpeedViewModel));
            RemixCalloutViewModel = remixCalloutViewModel ?? throw new ArgumentNullException(nameof(remixCalloutViewModel));
            RemixArrowAndLineViewModel = remixArrowAndLineViewModel ?? throw new ArgumentNullException(nameof(remixArrowAndLineViewModel));
            RemixShapeViewModel = remixShapeViewModel ?? throw new ArgumentNullException(nameof(remixShapeViewModel));
            TransitionsViewModel = transitionsViewModel ?? throw new ArgumentNullException(nameof(transitionsViewModel));
            CursorSmoothingViewModel = cursorSmoothingViewModel ?? throw new ArgumentNullException(nameof(cursorSmoothingViewModel));
            QuickPropertiesViewModel = quickPropertiesViewModel ?? throw new ArgumentNullException(nameof(quickPropertiesViewModel));
            _quickPropertyViewModelResolver = quickPropertyViewModelResolver ?? throw new ArgumentNullException(nameof(quickPropertyViewModelResolver));
            PlaceholderMediaPropertiesViewModel = placeholderMediaPropertiesViewModel ?? throw new ArgumentNullException(nameof(placeholderMediaPropertiesViewModel));
            SelectedTabManager = selectedTabManager ?? throw new ArgumentNullException(nameof(selectedTabManager));
            // Tab changes drive AudioEditingMode through SelectedTabChangedEventHandler, which is
            // why this subscription is made as soon as the tab manager is stored.
            SelectedTabManager.SelectedTabChanged += new EventHandler<SelectedTabChangedEventArgs>(SelectedTabChangedEventHandler);
            _propertiesPanelVisualStateViewModel = propertiesPanelVisualStateViewModel ?? throw new ArgumentNullException(nameof(propertiesPanelVisualStateViewModel));
            PropertiesPanelViewChanger = propertiesPanelViewChanger ?? throw new ArgumentNullException(nameof(propertiesPanelViewChanger));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            BehaviorsViewModel = behaviorsViewModel ?? throw new ArgumentNullException(nameof(behaviorsViewModel));
            CalloutTextViewModel = calloutTextViewModel ?? throw new ArgumentNullException(nameof(calloutTextViewModel));
            GlowViewModel = glowViewModel ?? throw new ArgumentNullException(nameof(glowViewModel));
            ColorTintViewModel = colorTintViewModel ?? throw new ArgumentNullException(nameof(colorTintViewModel));
            MediaMatteViewModel = mediaMatteViewModel ?? throw new ArgumentNullException(nameof(mediaMatteViewModel));
            KeystrokeCalloutsViewModel = keystrokeCalloutsViewModel ?? throw new ArgumentNullException(nameof(keystrokeCalloutsViewModel));
            CursorHighlightViewModel = cursorHighlightViewModel ?? throw new ArgumentNullException(nameof(cursorHighlightViewModel));
            CursorMagnifyViewModel = cursorMagnifyViewModel ?? throw new ArgumentNullException(nameof(cursorMagnifyViewModel));
            CursorSpotlightViewModel = cursorSpotlightViewModel ?? throw new ArgumentNullException(nameof(cursorSpotlightViewModel));
            LeftClickRingsViewModel = leftClickRingsViewModel ?? throw new ArgumentNullException(nameof(leftClickRingsViewModel));
            LeftClickRippleViewModel = leftClickRippleViewModel ?? throw new ArgumentNullException(nameof(leftClickRippleViewModel));
            LeftClickScopeViewModel = leftClickScopeViewModel ?? throw new ArgumentNullException(nameof(leftClickScopeViewModel));
            LeftClickSoundViewModel = leftClickSoundViewModel ?? throw new ArgumentNullException(nameof(leftClickSoundViewModel));
            LeftClickTargetViewModel = leftClickTargetViewModel ?? throw new ArgumentNullException(nameof(leftClickTargetViewModel));
            LeftClickWarpViewModel = leftClickWarpViewModel ?? throw new ArgumentNullException(nameof(leftClickWarpViewModel));
            RightClickRingsViewModel = rightClickRingsViewModel ?? throw new ArgumentNullException(nameof(rightClickRingsViewModel));
            RightClickRippleViewModel = rightClickRippleViewModel ?? throw new ArgumentNullException(nameof(rightClickRippleViewModel));
            RightClickScopeViewModel = rightClickScopeViewModel ?? throw new ArgumentNullException(nameof(rightClickScopeViewModel));
            RightClickSoundViewModel = rightClickSoundViewModel ?? throw new ArgumentNullException(nameof(rightClickSoundViewModel));
            RightClickTargetViewModel = rightClickTargetViewModel ?? throw new ArgumentNullException(nameof(rightClickTargetViewModel));
            RightClickWarpViewModel = rightClickWarpViewModel ?? throw new ArgumentNullException(nameof(rightClickWarpViewModel));
            SketchMotionViewModel = sketchMotionViewModel ?? throw new ArgumentNullException(nameof(sketchMotionViewModel));
            SpotlightOrPixelateViewModel = spotlightOrPixelateViewModel ?? throw new ArgumentNullException(nameof(spotlightOrPixelateViewModel));
            AudioCompressionViewModel = audioCompressionViewModel ?? throw new ArgumentNullException(nameof(audioCompressionViewModel));
            NoiseRemovalViewModel = noiseRemovalViewModel ?? throw new ArgumentNullException(nameof(noiseRemovalViewModel));
            AudioEmphasizeViewModel = audioEmphasizeViewModel ?? throw new ArgumentNullException(nameof(audioEmphasizeViewModel));
            _featureSwitchAppContext = featureSwitchAppContext ?? throw new ArgumentNullException(nameof(featureSwitchAppContext));
            _quizMediator = quizMediator ?? throw new ArgumentNullException(nameof(quizMediator));
            // The mediator can ask this view model to switch quiz tabs, or to note that a new
            // question is being added. That note is consumed and cleared by the next
            // UpdateQuizProperties.
            _quizMediator.SwitchQuizTabRequested += _quizMediator_SwitchQuizTabRequested;
            _quizMediator.AddNewQuestionRequested += _quizMediator_AddNewQuestionRequested;
            _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
            // Keeps AudioEditingMode in step when some other component changes the shared
            // audio-editing flag.
            _editingStateSignaller.IsAudioEditingChanged += EditingStateSignaller_IsAudioEditingChanged;
            _featureSwitchAppContext = featureSwitchAppContext ?? throw new ArgumentNullException(nameof(featureSwitchAppContext));

            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }

            // A reset-to-default-project event runs Clear, which resets the manually chosen tab
            // and the audio compression state.
            eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>().Subscribe(Clear);

            _transitionManager = transitionManager ?? throw new ArgumentNullException(nameof(transitionManager));
            // The device frames view model is initialized last, after every collaborator has been
            // assigned.
            DeviceFramesViewModel.Initialize();
        }

        /// <summary>
        /// Copies the signaller's flag into AudioEditingMode. The setter writes back to the
        /// signaller only when SetProperty reports a real change, so this round trip stops after
        /// one step instead of looping between the two.
        /// </summary>
        private void EditingStateSignaller_IsAudioEditingChanged(object sender, EventArgs e)
        {
            AudioEditingMode = _editingStateSignaller.IsAudioEditing;
        }

        /// <summary>
        /// The editor gate and the child view models below are exposed read-only. They are assigned
        /// once in the constructor and never reassigned.
        /// </summary>
        public IEditorInterop EditorGate { get; }

        public ISelectedTabManager SelectedTabManager { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }

        public IDeviceFramesViewModel DeviceFramesViewModel { get; }

        public IDropShadowViewModel DropShadowViewModel { get; }

        public IRoundedCornersViewModel RoundedCornersViewModel { get; }

        public IColorAdjustmentViewModel ColorAdjustmentViewModel { get; }

        public IColorizeViewModel ColorizeViewModel { get; }

        public IHotspotViewModel HotspotViewModel { get; }

        public IBorderViewModel BorderViewModel { get; }

        public IChromaKeyViewModel ChromaKeyViewModel { get; }

        public IClipSpeedViewModel ClipSpeedViewModel { get; }

        public ITimelineLengthViewModel TimelineLengthViewModel { get; }

        public IProjectEditRateProvider ProjectEditRateProvider { get; }

        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        public IHeaderTitleViewModel HeaderTitleViewModel { get; }

        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }

        public IRemixCalloutViewModel RemixCalloutViewModel { get; }

        public IRemixArrowAndLineViewModel RemixArrowAndLineViewModel { get; }

        public IRemixShapeViewModel RemixShapeViewModel { get; }

        public ITransitionsViewModel TransitionsViewModel { get; }

        public IEffectModifier EffectModifier { get; }

        public IEditAllAnimationsViewModel EditAllAnimationsViewModel { get; }

        public ICursorSmoothingViewModel CursorSmoothingViewModel { get; }

        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IQuickPropertiesViewModel QuickPropertiesViewModel { get; }
        public IPlaceholderMediaPropertiesViewModel PlaceholderMediaPropertiesViewModel { get; }

        public IHistoryFreezer HistoryFreezer { get; }

        public IPropertiesPanelViewChanger PropertiesPanelViewChanger { get; }

        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public IBehaviorsViewModel BehaviorsViewModel { get; }

        public ICalloutTextViewModel CalloutTextViewModel { get; }

        public GlowViewModel GlowViewModel { get; }

        public IColorTintViewModel ColorTintViewModel { get; }

        public IMediaMatteViewModel MediaMatteViewModel { get; }

        public KeystrokeCalloutsViewModel KeystrokeCalloutsViewModel { get; }

        public ICursorHighlightViewModel CursorHighlightViewModel { get; }
        public ICursorMagnifyViewModel CursorMagnifyViewModel { get; }
        public ICursorSpotlightViewModel CursorSpotlightViewModel { get; }

        public ILeftClickRingsViewModel LeftClickRingsViewModel { get; }
        public ILeftClickRippleViewModel LeftClickRippleViewModel { get; }
        public ILeftClickScopeViewModel LeftClickScopeViewModel { get; }
        public ILeftClickSoundViewModel LeftClickSoundViewModel { get; }
        public ILeftClickTargetViewModel LeftClickTargetViewModel { get; }
        public ILeftClickWarpViewModel LeftClickWarpViewModel { get; }

        public IRightClickRingsViewModel RightClickRingsViewModel { get; }
        public IRightClickRippleViewModel RightClickRippleViewModel { get; }
        public IRightClickScopeViewModel RightClickScopeViewModel { get; }
        public IRightClickSoundViewModel RightClickSoundViewModel { get; }
        public IRightClickTargetViewModel RightClickTargetViewModel { get; }
        public IRightClickWarpViewModel RightClickWarpViewModel { get; }

        public SketchMotionViewModel SketchMotionViewModel { get; }

        public ISpotlightOrPixelateViewModel SpotlightOrPixelateViewModel { get; }

        public IAudioCompressionViewModel AudioCompressionViewModel { get; }

        public INoiseRemovalViewModel NoiseRemovalViewModel { get; }

        public IAudioEmphasizeViewModel AudioEmphasizeViewModel { get; }

        public bool UpdatingUI
        {
            get { return _updatingUI; }
            set { SetProperty(ref _updatingUI, value, nameof(UpdatingUI)); }
        }
        private bool _updatingUI;

        /// <summary>
        /// Cleared when the selection counts as captions only (see UpdateBasicProperties). That
        /// hides the visual media sections even though VisualMediaSelected is still set true in
        /// that case.
        /// </summary>
        public bool ShowVisualMediaProperties
        {
            get { return _showVisualMediaProperties; }
            set { SetProperty(ref _showVisualMediaProperties, value, nameof(ShowVisualMediaProperties)); }
        }
        private bool _showVisualMediaProperties;

        /// <summary>
        /// Set either from the selected tab or from the signaller's change event. It is pushed to
        /// the signaller only when SetProperty returns true, meaning the value actually changed.
        /// </summary>
        public bool AudioEditingMode
        {
            get => _audioEditingMode;
            set
            {
                if (SetProperty(ref _audioEditingMode, value))
                {
                    _editingStateSignaller.IsAudioEditing = value;
                }
            }
        }
        private bool _audioEditingMode;

        public bool MultipleAnnotationsSelected
        {
            get { return _multipleAnnotationsSelected; }
            set { SetProperty(ref _multipleAnnotationsSelected, value, nameof(MultipleAnnotationsSelected)); }
        }
        private bool _multipleAnnotationsSelected;

        /// <summary>
        /// Audio editing follows the tab index alone: index 3 turns it on and every other index
        /// turns it off. For example, switching from tab 3 to tab 1 sets AudioEditingMode to false,
        /// and that is also written to the signaller.
        /// </summary>
        public void SelectedTabChangedEventHandler(
            object sender,
            SelectedTabChangedEventArgs e)
        {
            const int audioTabIndex = 3;
            AudioEditingMode = e.SelectedTabIndex == audioTabIndex;
        }

        /// <summary>
        /// Central entry point for a selection snapshot. Each part of UpdateUIEventArgs is handled
        /// only when present, apart from the quick-properties-tab decision near the end. Order
        /// matters: the basic block runs before the annotation block, which reads CalloutSelected,
        /// and before the revertable block, which reads the media width and height revertable
        /// flags. The method ends by deciding whether to open the panel.
        /// </summary>
        private void UpdateUIHandler(
            object sender,
            UpdateUIEventArgs args)
        {
            if (!(args.EffectArgs is null))
            {
                UpdateEffectProperties(args.EffectArgs);
            }

            if (!(args.BaseArgs is null))
            {
                // Passes the whole args object, not just BaseArgs, because UpdateBasicProperties
                // also reads EffectSelectionArgs for the captions-only check.
                UpdateBasicProperties(args);
            }

            if (!(args.AnnotationArgs is null))
            {
                // Runs after the basic block, so CalloutSelected is already current when
                // HasRemixTextCallout is computed from it.
                UpdateAnnotationProperties(args.AnnotationArgs);
            }

            if (args.TransitionSelectionArgs != null)
            {
                UpdateTransitionSelectionProperties(args.TransitionSelectionArgs);
            }

            // Quiz selection data is forwarded only while the deployment switch enables quizzing.
            // Otherwise QuizSelectionArgs is ignored even when it is present.
            if (DeploymentSwitches.IsQuizzingEnabled() && (args.QuizSelectionArgs != null))
            {
                TimelineSelectionState.UpdateQuizSelectionProperties(args.QuizSelectionArgs);
            }

            if (args.MarkerSelectionArgs != null)
            {
                UpdateMarkerSelectionProperties(args.MarkerSelectionArgs);
            }

            if (args.EffectSelectionArgs != null)
            {
                // Behavior sections are populated first, then the effect selection state is
                // updated. Bypass flags are refreshed last, after the selection state has changed.
                TimelineSelectionState.UpdateBehaviorSelectionProperties(args.EffectSelectionArgs);
                BehaviorsViewModel.PopulateBehaviorSections(args.EffectSelectionArgs);

                TimelineSelectionState.UpdateEffectSelectionProperties(args.EffectSelectionArgs);

                UpdateBypassableEffects();
            }

            if (args.AudioArgs != null)
            {
                UpdateAudioProperties(args.AudioArgs);
            }

            if (args.EaseInOutArgs != null)
            {
                UpdateEaseInOutProperties(args.EaseInOutArgs);
            }

            if (args.DoubleProperties != null)
            {
                UpdateDoubleProperties(args.DoubleProperties);
            }

            if (args.StringProperties != null)
            {
                UpdateStringProperties(args.StringProperties);
            }

            if (args.IntProperties != null)
            {
                UpdateIntProperties(args.IntProperties);
            }

            if (args.MarkersArgs != null)
            {
                HotspotViewModel.UpdateMarkerProperties(args.MarkersArgs);
            }

            if (args.HotspotArgs != null)
            {
                HotspotViewModel.UpdateHotspotProperties(args.HotspotArgs);
            }

            if (args.CursorArgs != null)
            {
                UpdateCursorEffectProperties(args.CursorArgs);
            }

            if (args.QuizArgs != null)
            {
                UpdateQuizProperties(args.QuizArgs);
            }

            if (args.BehaviorListArgs != null)
            {
                BehaviorsViewModel.UpdateBehaviorProperties(args.BehaviorListArgs);
            }

            // Runs on every snapshot, whether or not any audio or effect data is present in it.
            AudioCompressionViewModel.UpdateVariationPreset();

            if (args.EditAllAnimationsArgs != null)
            {
                EditAllAnimationsViewModel.UpdateEditAllAnimations(args.EditAllAnimationsArgs);
            }

            if (args.RevertableProperties != null)
            {
                // Must follow the basic block. ScaleRevertable is derived from
                // MediaWidthRevertable and MediaHeightRevertable, and UpdateBasicProperties sets
                // those from BaseArgs earlier in this method.
                UpdateRevertableProperties(args.RevertableProperties);
            }

            if (args.IndeterminateProperties != null)
            {
                UpdateIndeterminateProperties(args.IndeterminateProperties);
            }

            if (args.QuickProperties != null)
            {
                UpdateQuickProperties(args);
            }

            if (args.PlaceholderMediaProperties != null)
            {
                UpdatePlaceholderMediaProperties(args);
            }

            // Editing text switches the media view to the annotations tab, whatever tab was shown
            // before.
            if (args.IsEditingText)
            {
                PropertiesPanelViewChanger.ChangeMediaView(MediaTabType.Annotations);
            }

            // With the quick property editor switch on, the tab shows whenever a group is
            // selected. With it off, the tab shows when quick-property media is selected and the
            // tab container is not full. Whichever branch runs reads BaseArgs or QuickProperties
            // without a null check, so the sender must include that part on every snapshot.
            ShouldShowQuickPropertiesTab = (_featureSwitchAppContext.IsFeatureEnabled(FeatureSwitchNames.QuickPropertyEditor))
                ? args.BaseArgs.GroupSelected
                : (args.QuickProperties.MediaWithQuickPropertiesSelected && !SelectedTabManager.IsTabContainerAlreadyFull);

            // Called after every section has been refreshed, with the whole snapshot.
            PropertiesPanelViewChanger.OpenPropertiesPanelOnSelectionChange(args);
        }

        /// <summary>
        /// Copies clip speed value and frame counts, the chroma key invert flag and the last device
        /// frame name unchanged. None of these get the percent scaling used in
        /// UpdateDoubleProperties.
        /// </summary>
        public void UpdateEffectProperties(VisualEffectEventArgs args)
        {
            ClipSpeedViewModel.ClipSpeedValue = args.ClipSpeedValue;
            ClipSpeedViewModel.ClipSpeedOriginalDurationFrames = args.ClipSpeedOriginalDurationFrames;
            ClipSpeedViewModel.MediaDurationFrames = args.MediaDurationFrames;

            ChromaKeyViewModel.ChromaKeyInvert = args.ChromaKeyInvert;

            DeviceFramesViewModel.SetLastDeviceFrameName(args.LastDeviceFrameName);
        }

        /// <summary>
        /// Quick-property media counts as selected only while the tab container still has room.
        /// With a full container the flag stays false even if the snapshot reports such media. The
        /// resolver fills the existing QuickPropertyViewModels collection, and the content view is
        /// shown only if that collection ends up non-empty.
        /// </summary>
        private void UpdateQuickProperties(UpdateUIEventArgs args)
        {
            TimelineSelectionState.MediaWithQuickPropertiesSelected = args.QuickProperties.MediaWithQuickPropertiesSelected && !SelectedTabManager.IsTabContainerAlreadyFull;

            QuickPropertiesViewModel.MultipleSelected = args.QuickProperties.MultipleQuickPropertyMediaSelected;
            QuickPropertiesViewModel.SectionHeaderTitle = args.BaseArgs.HeaderTitle;

            _quickPropertyViewModelResolver.BuildQuickPropertyViewModels(
                QuickPropertiesViewModel.QuickPropertyViewModels,
                args.QuickProperties.QuickProperties);

            QuickPropertiesViewModel.ShouldShowContentView = QuickPropertiesViewModel.QuickPropertyViewModels.Any();
        }

        /// <summary>
        /// Uses the same rule as quick properties: placeholder media is treated as selected only
        /// while the tab container is not full. The multiple-selection flag, name and note are
        /// copied exactly as sent.
        /// </summary>
        private void UpdatePlaceholderMediaProperties(UpdateUIEventArgs args)
        {
            var placeholderMediaProperties = args.PlaceholderMediaProperties;

            TimelineSelectionState.PlaceholderMediaSelected = placeholderMediaProperties.PlaceholderMediaSelected 
                && !SelectedTabManager.IsTabContainerAlreadyFull;

            PlaceholderMediaPropertiesViewModel.MultipleSelected = placeholderMediaProperties.MultiplePlaceholderMediaSelected;
            PlaceholderMediaPropertiesViewModel.Name = placeholderMediaProperties.Name;
            PlaceholderMediaPropertiesViewModel.Note = placeholderMediaProperties.Note;
        }

        /// <summary>
        /// Only the rings, ripple, warp, scope and target effects for each mouse button get a
        /// show-before flag. The two click-sound view models are not touched here.
        /// </summary>
        private void UpdateCursorEffectProperties(CursorEffectEventArgs args)
        {
            LeftClickRingsViewModel.ShouldShowBefore = args.LeftClickRingsShowBefore;
            LeftClickRippleViewModel.ShouldShowBefore = args.LeftClickRippleShowBefore;
            LeftClickWarpViewModel.ShouldShowBefore = args.LeftClickWarpShowBefore;
            LeftClickScopeViewModel.ShouldShowBefore = args.LeftClickScopeShowBefore;
            LeftClickTargetViewModel.ShouldShowBefore = args.LeftClickTargetShowBefore;

            RightClickRingsViewModel.ShouldShowBefore = args.RightClickRingsShowBefore;
            RightClickRippleViewModel.ShouldShowBefore = args.RightClickRippleShowBefore;
            RightClickWarpViewModel.ShouldShowBefore = args.RightClickWarpShowBefore;
            RightClickScopeViewModel.ShouldShowBefore = args.RightClickScopeShowBefore;
            RightClickTargetViewModel.ShouldShowBefore = args.RightClickTargetShowBefore;
        }

        /// <summary>
        /// Asks each bypassable effect to recompute its bypassed state. It is called only after an
        /// effect selection arrives, so an effect view model missing from this list would not have
        /// its bypass state refreshed on selection change.
        /// </summary>
        private void UpdateBypassableEffects()
        {
            BorderViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            ChromaKeyViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            ColorAdjustmentViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            ColorTintViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            ColorizeViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            DeviceFramesViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            DropShadowViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            RoundedCornersViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            GlowViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            MediaMatteViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            CursorHighlightViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            CursorMagnifyViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            CursorSmoothingViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            CursorSpotlightViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            LeftClickRingsViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            LeftClickRippleViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            LeftClickScopeViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            LeftClickSoundViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            LeftClickTargetViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            LeftClickWarpViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            RightClickRingsViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            RightClickRippleViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            RightClickScopeViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            RightClickSoundViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            RightClickTargetViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            RightClickWarpViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            AudioCompressionViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            NoiseRemovalViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            AudioEmphasizeViewModel.BypassableEffectViewModel.UpdateIsBypassed();
        }

        /// <summary>
        /// Routes a finished thumbnail by its request source tag. The two marker tags go to the
        /// selected marker with the matching ID, and the quick-property tag goes to
        /// QuickPropertiesViewModel. Any other tag is ignored. The thumbnail is frozen first,
        /// before any early return.
        /// </summary>
        private void ThumbnailLoadedHander(
            object sender,
            ThumbnailLoadedEventArgs args)
        {
            args.Thumbnail?.Freeze();

            if (args.RequestSource == "PropertiesPanelViewModel_MarkersThumbnail" ||
                args.RequestSource == "PropertiesPanelViewModel_TimelineThumbnail")
            {
                // Matches by marker ID rather than by index. A result for a marker that has since
                // left the selection finds nothing and is dropped, as is a null thumbnail, so an
                // existing thumbnail is never cleared here.
                var markerModel = TimelineSelectionState.SelectedMarkers
                    .Where(sm => sm.MarkerId == args.Id)
                    .FirstOrDefault();

                if (markerModel == null)
                {
                    return;
                }

                if (args.Thumbnail == null)
                {
                    return;
                }

                markerModel.Thumbnail = args.Thumbnail;
            }
            else if (args.RequestSource == "QuickProperties_VisualPropertyThumbnail")
            {
                QuickPropertiesViewModel.ThumbnailLoaded(args);
            }
        }

        /// <summary>
        /// A color swatch is shown only when none of its red, green and blue components is
        /// indeterminate across the selection. For example, if the selected items share red and
        /// green but differ in blue, the swatch is hidden. The opacity components are not
        /// consulted.
        /// </summary>
        private void UpdateIndeterminateProperties(List<PropertyType> indeterminateProperties)
        {
            // Left Click Rings
            LeftClickRingsViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.LeftClickRingsColorRed) &&
                !indeterminateProperties.Contains(PropertyType.LeftClickRingsColorBlue) &&
                !indeterminateProperties.Contains(PropertyType.LeftClickRingsColorGreen);

            // Left Click Target
            LeftClickTargetViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.LeftClickTargetColorRed) &&
                !indeterminateProperties.Contains(PropertyType.LeftClickTargetColorBlue) &&
                !indeterminateProperties.Contains(PropertyType.LeftClickTargetColorGreen);

            // Left Click Scope
            LeftClickScopeViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.LeftClickScopeColorRed) &&
                !indeterminateProperties.Contains(PropertyType.LeftClickScopeColorBlue) &&
                !indeterminateProperties.Contains(PropertyType.LeftClickScopeColorGreen);

            // Right Click Rings
            RightClickRingsViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.RightClickRingsColorRed) &&
                !indeterminateProperties.Contains(PropertyType.RightClickRingsColorBlue) &&
                !indeterminateProperties.Contains(PropertyType.RightClickRingsColorGreen);

            // Right Click Target
            RightClickTargetViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.RightClickTargetColorRed) &&
                !indeterminateProperties.Contains(PropertyType.RightClickTargetColorBlue) &&
                !indeterminateProperties.Contains(PropertyType.RightClickTargetColorGreen);

            // Right Click Scope
            RightClickScopeViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.RightClickScopeColorRed) &&
                !indeterminateProperties.Contains(PropertyType.RightClickScopeColorBlue) &&
                !indeterminateProperties.Contains(PropertyType.RightClickScopeColorGreen);

            // CursorHighlight
            CursorHighlightViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.CursorHighlightColorRed) &&
                !indeterminateProperties.Contains(PropertyType.CursorHighlightColorBlue) &&
                !indeterminateProperties.Contains(PropertyType.CursorHighlightColorGreen);

            // CursorSpotlight
            CursorSpotlightViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.CursorSpotlightColorRed) &&
                !indeterminateProperties.Contains(PropertyType.CursorSpotlightColorBlue) &&
                !indeterminateProperties.Contains(PropertyType.CursorSpotlightColorGreen);

            ChromaKeyViewModel.ShowChromaKeyColorSwatch =
                !indeterminateProperties.Contains(PropertyType.ChromaKeyColorRed) &&
                !indeterminateProperties.Contains(PropertyType.ChromaKeyColorGreen) &&
                !indeterminateProperties.Contains(PropertyType.ChromaKeyColorBlue);

            DropShadowViewModel.ShowDropShadowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.DropShadowColorRed) &&
                !indeterminateProperties.Contains(PropertyType.DropShadowColorGreen) &&
                !indeterminateProperties.Contains(PropertyType.DropShadowColorBlue);

            BorderViewModel.ShowBorderColorSwatch =
                !indeterminateProperties.Contains(PropertyType.BorderColorRed) &&
                !indeterminateProperties.Contains(PropertyType.BorderColorGreen) &&
                !indeterminateProperties.Contains(PropertyType.BorderColorBlue);

            ColorizeViewModel.ShowColorizeColorSwatch =
                !indeterminateProperties.Contains(PropertyType.ColorizeRed) &&
                !indeterminateProperties.Contains(PropertyType.ColorizeGreen) &&
                !indeterminateProperties.Contains(PropertyType.ColorizeBlue);

            // Unlike the swatch flags above, these device frame and cursor smoothing flags are
            // true when the property is indeterminate.
            DeviceFramesViewModel.IsDeviceFrameTypeIndeterminate =
                indeterminateProperties.Contains(PropertyType.DeviceFrameType);

            // Color tint uses the component lists from PropertyComponentsProvider instead of
            // naming channels. Any overlap between a list and the indeterminate properties hides
            // that tone's swatch.
            ColorTintViewModel.ShowLightToneColorSwatch =
                !indeterminateProperties.Intersect(PropertyComponentsProvider.ColorTintLightToneColorProperties).Any();

            ColorTintViewModel.ShowDarkToneColorSwatch =
                !indeterminateProperties.Intersect(PropertyComponentsProvider.ColorTintDarkToneColorProperties).Any();

            CursorSmoothingViewModel.IsEasingIndeterminate =
                indeterminateProperties.Contains(PropertyType.CursorSmoothingEasing);

            CursorSmoothingViewModel.IsLingeringIndeterminate =
                indeterminateProperties.Contains(PropertyType.CursorSmoothingLingering);

            // An indeterminate drop shadow angle resets the quick angle picker to Auto and hides
            // it. When the angle is determinate, neither value is changed here, so they keep
            // whatever they held before.
            var isDropShadowAngleIndeterminate =
                indeterminateProperties.Contains(PropertyType.DropShadowAngle);

            if (isDropShadowAngleIndeterminate)
            {
                DropShadowViewModel.QuickDropShadowAngle = Direction.Auto;
                DropShadowViewModel.ShowQuickDropShadowAngle = false;
            }
        }

        /// <summary>
        /// Each flag is true when its property type appears in the list, with scale as the
        /// exception: it comes from the media width and height flags that UpdateBasicProperties set
        /// earlier. BasicRevertable is the OR of the eight flags, so a selection where only
        /// PositionY is revertable still makes the basic section revertable. The same list is then
        /// handed to each child view model.
        /// </summary>
        private void UpdateRevertableProperties(List<PropertyType> revertableProperties)
        {
            ScaleRevertable = MediaHeightRevertable || MediaWidthRevertable;
            OpacityRevertable = revertableProperties.Contains(PropertyType.Opacity);
            PositionXRevertable = revertableProperties.Contains(PropertyType.PositionX);
            PositionYRevertable = revertableProperties.Contains(PropertyType.PositionY);
            PositionZRevertable = revertableProperties.Contains(PropertyType.PositionZ);
            RotationXRevertable = revertableProperties.Contains(PropertyType.RotationX);
            RotationYRevertable = revertableProperties.Contains(PropertyType.RotationY);
            RotationZRevertable = revertableProperties.Contains(PropertyType.RotationZ);

            BasicRevertable = ScaleRevertable || OpacityRevertable || PositionXRevertable || PositionYRevertable || PositionZRevertable ||
                              RotationXRevertable || RotationYRevertable || RotationZRevertable;

            // Cursor opacity and scale flags live on this class, so a local helper sets them
            // rather than a child view model.
            UpdateCursorRevertableProperties(revertableProperties);
            CursorMagnifyViewModel.UpdateRevertableProperties(revertableProperties);
            CursorSpotlightViewModel.UpdateRevertableProperties(revertableProperties);
            CursorHighlightViewModel.UpdateRevertableProperties(revertableProperties);

            LeftClickRingsViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickRippleViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickWarpViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickScopeViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickTargetViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickSoundViewModel.UpdateRevertableProperties(revertableProperties);

            RightClickRingsViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickRippleViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickWarpViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickScopeViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickTargetViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickSoundViewModel.UpdateRevertableProperties(revertableProperties);

            AudioCompressionViewModel.UpdateRevertableProperties(revertableProperties);
            NoiseRemovalViewModel.UpdateRevertableProperties(revertableProperties);
            AudioEmphasizeViewModel.UpdateRevertableProperties(revertableProperties);

            DropShadowViewModel.UpdateDropShadowRevertableProperties(revertableProperties);
            RoundedCornersViewModel.UpdateRoundedCornersRevertableProperties(revertableProperties);
            ColorizeViewModel.UpdateColorizeRevertableProperties(revertableProperties);
            ColorAdjustmentViewModel.UpdateColorAdjustmentRevertableProperties(revertableProperties);
            DeviceFramesViewModel.UpdateDeviceFrameRevertableProperties(revertableProperties);
            CursorSmoothingViewModel.UpdateCursorSmoothingRevertableProperties(revertableProperties);
            BorderViewModel.UpdateBorderRevertableProperties(revertableProperties);
            ChromaKeyViewModel.UpdateChromaKeyRevertableProperties(revertableProperties);
            GlowViewModel.UpdateGlowRevertableProperties(revertableProperties);
            ColorTintViewModel.UpdateColorTintRevertableProperties(revertableProperties);
            MediaMatteViewModel.UpdateRevertableProperties(revertableProperties);
        }

        /// <summary>
        /// Resolves the transition object by name. An unknown or empty-matching name leaves
        /// Transition null rather than raising an error. The name, selected flag and check-box
        /// values are copied as sent.
        /// </summary>
        private void UpdateTransitionSelectionProperties(WPFCommonFiles.TransitionSelectionArgs args)
        {
            var transition = _transitionManager.Transitions.FirstOrDefault((t) => t.Name == args.TransitionName);
            TimelineSelectionState.Transition = transition;
            TimelineSelectionState.TransitionSelected = args.TransitionSelected;
            TimelineSelectionState.TransitionName = args.TransitionName;
            TransitionsViewModel.ShowUseTrimmedContentCheckBox = args.ShowUseTrimmedContentCheckBox;
            TransitionsViewModel.UseTrimmedContent = args.UseTrimmedContent;
            TransitionsViewModel.IsReversed = args.IsReversed;
            TransitionsViewModel.IsBypassed = args.IsBypassed;
        }

        /// <summary>
        /// The same ease-in/out args go to three cursor effects and six visual effects. The click
        /// and audio effects do not receive them.
        /// </summary>
        private void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            CursorHighlightViewModel.UpdateEaseInOutProperties(args);
            CursorSpotlightViewModel.UpdateEaseInOutProperties(args);
            CursorMagnifyViewModel.UpdateEaseInOutProperties(args);

            DropShadowViewModel.UpdateDropShadowEaseInOutProperties(args);
            ColorizeViewModel.UpdateColorizeEaseInOutProperties(args);
            ColorAdjustmentViewModel.UpdateColorAdjustmentEaseInOutProperties(args);
            GlowViewModel.UpdateGlowEaseInOutProperties(args);
            ColorTintViewModel.UpdateEaseInOutProperties(args);
            MediaMatteViewModel.UpdateEaseInOutProperties(args);
        }

        /// <summary>
        /// Only media matte mode and audio emphasis ramp are handled. Any other key in the
        /// dictionary is ignored.
        /// </summary>
        private void UpdateIntProperties(Dictionary<PropertyType, int> intProps)
        {
            foreach (var prop in intProps)
            {
                switch (prop.Key)
                {
                    case PropertyType.MediaMatteMode:
                        MediaMatteViewModel.Mode = prop.Value;
                        break;
                    case PropertyType.AudioEmphasisRamp:
                        AudioEmphasizeViewModel.RampValue = prop.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Routes string values by key. Noise training type and device frame type are applied
        /// through methods rather than by assignment, and unmatched keys are ignored.
        /// </summary>
        private void UpdateStringProperties(Dictionary<PropertyType, string> stringProps)
        {
            foreach (var prop in stringProps)
            {
                switch (prop.Key)
                {
                    case PropertyType.LeftClickSoundFile:
                        LeftClickSoundViewModel.FileName = prop.Value;
                        break;
                    case PropertyType.RightClickSoundFile:
                        RightClickSoundViewModel.FileName = prop.Value;
                        break;
                    case PropertyType.NoiseTrainingType:
                        NoiseRemovalViewModel.UpdateNoiseTrainingType(prop.Value);
                        break;
                    case PropertyType.DeviceFrameType:
                        DeviceFramesViewModel.SetDeviceFrame(prop.Value);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Converts raw values into panel units as it assigns them. Fractions become percentages
        /// (0.35 becomes 35), rotations go from radians to degrees, and positions and most sizes
        /// pass through unchanged. Assigning through this class's own setters can send the value
        /// back to the panel when it differs. Keys with no case are skipped, because the switch has
        /// no default branch.
        /// </summary>
        private void UpdateDoubleProperties(Dictionary<PropertyType, double> doubleProps)
        {
            foreach (var prop in doubleProps)
            {
                switch (prop.Key)
                {
                    case PropertyType.ScaleX:
                        // Scale is stored as a percentage, so 1.5 becomes 150. Setting either axis
                        // also raises change notification for Scale.
                        ScaleX = prop.Value * 100.0;
                        break;
                    case PropertyType.ScaleY:
                        ScaleY = prop.Value * 100.0;
                        break;
                    case PropertyType.Opacity:
                        Opacity = prop.Value * 100.0;
                        break;
                    case PropertyType.PositionX:
                        PositionX = prop.Value;
                        break;
                    case PropertyType.PositionY:
                        PositionY = prop.Value;
                        break;
                    case PropertyType.PositionZ:
                        PositionZ = prop.Value;
                        break;
                    case PropertyType.RotationX:
                        // Converts radians to degrees: π/2 becomes 90 and -π becomes -180. The
                        // setter converts back when it sends the value.
                        RotationX = (prop.Value / Math.PI) * 180.0;
                        break;
                    case PropertyType.RotationY:
                        RotationY = (prop.Value / Math.PI) * 180.0;
                        break;
                    case PropertyType.RotationZ:
                        RotationZ = (prop.Value / Math.PI) * 180.0;
                        break;
                    case PropertyType.CursorOpacity:
                        CursorOpacity = prop.Value * 100.0;
                        break;
                    case PropertyType.CursorScale:
                        CursorScale = prop.Value * 100.0;
                        break;
                    case PropertyType.CursorHighlightSize:
                        CursorHighlightViewModel.Size = prop.Value;
                        break;
                    case PropertyType.CursorHighlightSoftness:
                        CursorHighlightViewModel.Softness = prop.Value * 100.0;
                        break;
                    // Any one of the four channel keys rebuilds the whole color from all the
                    // channel entries. The dictionary must therefore hold all of them whenever one
                    // is present, or the indexer throws KeyNotFoundException. When several
                    // channels arrive together, the same color is rebuilt once per channel, with
                    // an identical result each time.
                    case PropertyType.CursorHighlightColorRed:
                    case PropertyType.CursorHighlightColorGreen:
                    case PropertyType.CursorHighlightColorBlue:
                    case PropertyType.CursorHighlightColorOpacity:
                        CursorHighlightViewModel.Color =
                            DoublesToColorConverter.FromRGB(
                                doubleProps[PropertyType.CursorHighlightColorRed],
                                doubleProps[PropertyType.CursorHighlightColorGreen],
                                doubleProps[PropertyType.CursorHighlightColorBlue]);

                        var colorOpacity = doubleProps[PropertyType.CursorHighlightColorOpacity];
                        CursorHighlightViewModel.Opacity = colorOpacity * 100.0;

                        break;
                    case PropertyType.CursorSpotlightSize:
                        CursorSpotlightViewModel.Size = prop.Value;
                        break;
                    case PropertyType.CursorSpotlightSoftness:
                        CursorSpotlightViewModel.Softness = prop.Value * 100.0;
                        break;
                    case PropertyType.CursorSpotlightSaturation:
                        CursorSpotlightViewModel.Saturation = prop.Value * 100.0;
                        break;
                    case PropertyType.CursorSpotlightOpacity:
                        CursorSpotlightViewModel.Opacity = prop.Value * 100.0;
                        break;
                    case PropertyType.CursorSpotlightBlur:
                        CursorSpotlightViewModel.Blur = prop.Value;
                        break;
                    case PropertyType.CursorSpotlightColorRed:
                    case PropertyType.CursorSpotlightColorGreen:
                    case PropertyType.CursorSpotlightColorBlue:
                        // This group lists only three channel keys but also reads the
                        // color-opacity entry. That entry must therefore be present whenever a
                        // spotlight color channel is.
                        CursorSpotlightViewModel.Color =
                            DoublesToColorConverter.FromRGB(
                                doubleProps[PropertyType.CursorSpotlightColorRed],
                                doubleProps[PropertyType.CursorSpotlightColorGreen],
                                doubleProps[PropertyType.CursorSpotlightColorBlue]);

                        var csvalue = doubleProps[PropertyType.CursorSpotlightColorOpacity];
                        CursorSpotlightViewModel.Opacity = csvalue * 100.0;
                        break;
                    case PropertyType.CursorMagnifySize:
                        CursorMagnifyViewModel.Size = prop.Value;
                        break;
                    case PropertyType.CursorMagnifyZoom:
                        CursorMagnifyViewModel.Zoom = prop.Value;
                        break;
                    case PropertyType.CursorMagnifyShadow:
                        CursorMagnifyViewModel.Shadow = prop.Value;
                        break;
                    case PropertyType.CursorMagnifySoftness:
                        CursorMagnifyViewModel.Softness = prop.Value * 100.0;
                        break;
                    case PropertyType.CursorSmoothingDuration:
                        CursorSmoothingViewModel.Duration = prop.Value;
                        break;
                    case PropertyType.CursorSmoothingDelay:
                        CursorSmoothingViewModel.Delay = prop.Value;
                        break;
                    case PropertyType.CursorSmoothingEasing:
                        // Easing is on only when the value truncates to 3. For example, 3.0 and
                        // 3.9 give true, while 2.0 and 4.0 give false.
                        CursorSmoothingViewModel.Easing = (int)prop.Value == 3;
                        break;
                    case PropertyType.CursorSmoothingLingering:
                        // Uses an exact comparison with 1.0, so any other value, 0.999 included,
                        // means false. The rounded-corner options below follow the same rule.
                        CursorSmoothingViewModel.Lingering = prop.Value == 1.0;
                        break;
                    case PropertyType.LeftClickRingsSize:
                        LeftClickRingsViewModel.Size = prop.Value;
                        break;
                    case PropertyType.LeftClickRingsWidth:
                        LeftClickRingsViewModel.Width = prop.Value;
                        break;
                    case PropertyType.LeftClickRingsDuration:
                        LeftClickRingsViewModel.Duration = prop.Value;
                        break;
                    case PropertyType.LeftClickRingsColorRed:
                    case PropertyType.LeftClickRingsColorGreen:
                    case PropertyType.LeftClickRingsColorBlue:
                    case PropertyType.LeftClickRingsColorOpacity:
                        LeftClickRingsViewModel.Color =
                            DoublesToColorConverter.FromRGB(
                                doubleProps[PropertyType.LeftClickRingsColorRed],
                                doubleProps[PropertyType.LeftClickRingsColorGreen],
                                doubleProps[PropertyType.LeftClickRingsColorBlue]);

                        double lcrColorOpacity = doubleProps[PropertyType.LeftClickRingsColorOpacity];
                        LeftClickRingsViewModel.Opacity = lcrColorOpacity * 100.0;
                        break;
                    case PropertyType.LeftClickRippleSize:
                        LeftClickRippleViewModel.Size = prop.Value;
                        break;
                    case PropertyType.LeftClickRippleIntensity:
                        LeftClickRippleViewModel.Intensity = prop.Value;
                        break;
                    case PropertyType.LeftClickRippleDuration:
                        LeftClickRippleViewModel.Duration = prop.Value;
                        break;
                    case PropertyType.LeftClickWarpSize:
                        LeftClickWarpViewModel.Size = prop.Value;
                        break;
                    case PropertyType.LeftClickWarpIntensity:
                        LeftClickWarpViewModel.Intensity = prop.Value;
                        break;
                    case PropertyType.LeftClickWarpDuration:
                        LeftClickWarpViewModel.Duration = prop.Value;
                        break;
                    case PropertyType.LeftClickScopeSize:
                        LeftClickScopeViewModel.Size = prop.Value;
                        break;
                    case PropertyType.LeftClickScopeDuration:
                        LeftClickScopeViewModel.Duration = prop.Value;
                        break;
                    case PropertyType.LeftClickScopeColorRed:
                    case PropertyType.LeftClickScopeColorGreen:
                    case PropertyType.LeftClickScopeColorBlue:
                    case PropertyType.LeftClickScopeColorOpacity:
                        LeftClickScopeViewModel.Color =
                            DoublesToColorConverter.FromRGB(
                                doubleProps[PropertyType.LeftClickScopeColorRed],
                                doubleProps[PropertyType.LeftClickScopeColorGreen],
                                doubleProps[PropertyType.LeftClickScopeColorBlue]);

                        double lcsColorOpacity = doubleProps[PropertyType.LeftClickScopeColorOpacity];
                        LeftClickScopeViewModel.Opacity = lcsColorOpacity * 100.0;
                        break;
                    case PropertyType.LeftClickTargetSize:
                        LeftClickTargetViewModel.Size = prop.Value;
                        break;
                    case PropertyType.LeftClickTargetNumberOfRings:
                        // The ring count is rounded to the nearest integer. Math.Round rounds
                        // halves to even, so 2.5 gives 2 and 3.5 gives 4.
                        LeftClickTargetViewModel.Rings = (int)Math.Round(prop.Value);
                        break;
                    case PropertyType.LeftClickTargetDuration:
                        LeftClickTargetViewModel.Duration = prop.Value;
                        break;
                    case PropertyType.LeftClickTargetColorRed:
                    case PropertyType.LeftClickTargetColorGreen:
                    case PropertyType.LeftClickTargetColorBlue:
                    case PropertyType.LeftClickTargetColorOpacity:
                        LeftClickTargetViewModel.Color =
                            DoublesToColorConverter.FromRGB(
                                doubleProps[PropertyType.LeftClickTargetColorRed],
                                doubleProps[PropertyType.LeftClickTargetColorGreen],
                                doubleProps[PropertyType.LeftClickTargetColorBlue]);

                        double tcColorOpacity = doubleProps[PropertyType.LeftClickTargetColorOpacity];
                        LeftClickTargetViewModel.Opacity = tcColorOpacity * 100.0;
                        break;
                    case PropertyType.LeftClickSoundVolume:
                        // Click sound volume is shown as a percentage: 0.8 becomes 80.
                        LeftClickSoundViewModel.Volume = prop.Value * 100.0;
                        break;
                    case PropertyType.RightClickRingsSize:
                        RightClickRingsViewModel.Size = prop.Value;
                        break;
                    case PropertyType.RightClickRingsWidth:
                        RightClickRingsViewModel.Width = prop.Value;
                        break;
                    case PropertyType.RightClickRingsDuration:
                        RightClickRingsViewModel.Duration = prop.Value;
                        break;
                    case PropertyType.RightClickRingsColorRed:
                    case PropertyType.RightClickRingsColorGreen:
                    case PropertyType.RightClickRingsColorBlue:
                    case PropertyType.RightClickRingsColorOpacity:
                        RightClickRingsViewModel.Color =
                            DoublesToColorConverter.FromRGB(
                                doubleProps[PropertyType.RightClickRingsColorRed],
                                doubleProps[PropertyType.RightClickRingsColorGreen],
                                doubleProps[PropertyType.RightClickRingsColorBlue]);

                        double rrrColorOpacity = doubleProps[PropertyType.RightClickRingsColorOpacity];
                        RightClickRingsViewModel.Opacity = rrrColorOpacity * 100.0;
                        break;
                    case PropertyType.RightClickRippleSize:
                        RightClickRippleViewModel.Size = prop.Value;
                        break;
                    case PropertyType.RightClickRippleIntensity:
                        RightClickRippleViewModel.Intensity = prop.Value;
                        break;
                    case PropertyType.RightClickRippleDuration:
                        RightClickRippleViewModel.Duration = prop.Value;
                        break;
                    case PropertyType.RightClickWarpSize:
                        RightClickWarpViewModel.Size = prop.Value;
                        break;
                    case PropertyType.RightClickWarpIntensity:
                        RightClickWarpViewModel.Intensity = prop.Value;
                        break;
                    case PropertyType.RightClickWarpDuration:
                        RightClickWarpViewModel.Duration = prop.Value;
                        break;
                    case PropertyType.RightClickScopeSize:
                        RightClickScopeViewModel.Size = prop.Value;
                        break;
                    case PropertyType.RightClickScopeDuration:
                        RightClickScopeViewModel.Duration = prop.Value;
                        break;
                    case PropertyType.RightClickScopeColorRed:
                    case PropertyType.RightClickScopeColorGreen:
                    case PropertyType.RightClickScopeColorBlue:
                    case PropertyType.RightClickScopeColorOpacity:
                        RightClickScopeViewModel.Color =
                            DoublesToColorConverter.FromRGB(
                                doubleProps[PropertyType.RightClickScopeColorRed],
                                doubleProps[PropertyType.RightClickScopeColorGreen],
                                doubleProps[PropertyType.RightClickScopeColorBlue]);

                        double rcsColorOpacity = doubleProps[PropertyType.RightClickScopeColorOpacity];
                        RightClickScopeViewModel.Opacity = rcsColorOpacity * 100.0;
                        break;
                    case PropertyType.RightClickTargetSize:
                        RightClickTargetViewModel.Size = prop.Value;
                        break;
                    case PropertyType.RightClickTargetNumberOfRings:
                        RightClickTargetViewModel.Rings = (int)Math.Round(prop.Value);
                        break;
                    case PropertyType.RightClickTargetDuration:
                        RightClickTargetViewModel.Duration = prop.Value;
                        break;
                    case PropertyType.RightClickTargetColorRed:
                    case PropertyType.RightClickTargetColorGreen:
                    case PropertyType.RightClickTargetColorBlue:
                    case PropertyType.RightClickTargetColorOpacity:
                        RightClickTargetViewModel.Color =
                            DoublesToColorConverter.FromRGB(
                                doubleProps[PropertyType.RightClickTargetColorRed],
                                doubleProps[PropertyType.RightClickTargetColorGreen],
                                doubleProps[PropertyType.RightClickTargetColorBlue]);

                        double rctColorOpacity = doubleProps[PropertyType.RightClickTargetColorOpacity];
                        RightClickTargetViewModel.Opacity = rctColorOpacity * 100.0;
                        break;
                    case PropertyType.RightClickSoundVolume:
                        RightClickSoundViewModel.Volume = prop.Value * 100.0;
                        break;
                    case PropertyType.DropShadowColorRed:
                    case PropertyType.DropShadowColorGreen:
                    case PropertyType.DropShadowColorBlue:
                    case PropertyType.DropShadowColorOpacity:
                        // Effect colors take the opacity entry as alpha through FromARGB. Cursor
                        // and click colors instead use FromRGB and keep opacity in a separate
                        // percentage property.
                        DropShadowViewModel.DropShadowColor = DoublesToColorConverter.FromARGB(
                            doubleProps[PropertyType.DropShadowColorOpacity],
                            doubleProps[PropertyType.DropShadowColorRed],
                            doubleProps[PropertyType.DropShadowColorGreen],
                            doubleProps[PropertyType.DropShadowColorBlue]);
                        break;
                    case PropertyType.DropShadowOffset:
                        DropShadowViewModel.DropShadowOffset = prop.Value;
                        break;
                    case PropertyType.DropShadowAngle:
                        DropShadowViewModel.DropShadowAngle = prop.Value * 57.2957795130823209;
                        break;
                    case PropertyType.DropShadowOpacity:
                        DropShadowViewModel.DropShadowOpacity = prop.Value * 100.0;
                        break;
                    case PropertyType.DropShadowBlur:
                        DropShadowViewModel.DropShadowBlur = prop.Value;
                        break;
                    case PropertyType.RoundedCornersRadius:
                        RoundedCornersViewModel.CornerRoundingRadius = prop.Value;
                        break;
                    case PropertyType.RoundedCornersOptionTopLeft:
                        RoundedCornersViewModel.CornerRoundingTopLeft = prop.Value == 1.0;
                        break;
                    case PropertyType.RoundedCornersOptionTopRight:
                        RoundedCornersViewModel.CornerRoundingTopRight = prop.Value == 1.0;
                        break;
                    case PropertyType.RoundedCornersOptionBottomLeft:
                        RoundedCornersViewModel.CornerRoundingBottomLeft = prop.Value == 1.0;
                        break;
                    case PropertyType.RoundedCornersOptionBottomRight:
                        RoundedCornersViewModel.CornerRoundingBottomRight = prop.Value == 1.0;
                        break;
                    case PropertyType.ColorizeRed:
                    case PropertyType.ColorizeGreen:
                    case PropertyType.ColorizeBlue:
                    case PropertyType.ColorizeOpacity:
                        ColorizeViewModel.ColorizeColor = DoublesToColorConverter.FromARGB(
                            doubleProps[PropertyType.ColorizeOpacity],
                            doubleProps[PropertyType.ColorizeRed],
                            doubleProps[PropertyType.ColorizeGreen],
                            doubleProps[PropertyType.ColorizeBlue]);
                        break;
                    case PropertyType.ColorizeAmount:
                        ColorizeViewModel.ColorizeAmount = prop.Value * 100.0;
                        break;
                    case PropertyType.Brightness:
                        ColorAdjustmentViewModel.ColorAdjustmentBrightness = prop.Value * 100.0;
                        break;
                    case PropertyType.Contrast:
                        // Contrast and saturation are centered on zero: 1.0 becomes 0, 1.25
                        // becomes 25 and 0.5 becomes -50. Brightness is scaled without the offset.
                        ColorAdjustmentViewModel.ColorAdjustmentContrast = (prop.Value * 100.0) - 100.0;
                        break;
                    case PropertyType.Saturation:
                        ColorAdjustmentViewModel.ColorAdjustmentSaturation = (prop.Value * 100.0) - 100.0;
                        break;
                    case PropertyType.BorderColorRed:
                    case PropertyType.BorderColorGreen:
                    case PropertyType.BorderColorBlue:
                    case PropertyType.BorderColorOpacity:
                        BorderViewModel.BorderColor = DoublesToColorConverter.FromARGB(
                            doubleProps[PropertyType.BorderColorOpacity],
                            doubleProps[PropertyType.BorderColorRed],
                            doubleProps[PropertyType.BorderColorGreen],
                            doubleProps[PropertyType.BorderColorBlue]);
                        break;
                    case PropertyType.BorderThickness:
                        BorderViewModel.BorderThickness = prop.Value;
                        break;
                    case PropertyType.ChromaKeyColorRed:
                    case PropertyType.ChromaKeyColorGreen:
                    case PropertyType.ChromaKeyColorBlue:
                    case PropertyType.ChromaKeyColorOpacity:
                        ChromaKeyViewModel.ChromaKeyColor = DoublesToColorConverter.FromARGB(
                            doubleProps[PropertyType.ChromaKeyColorOpacity],
                            doubleProps[PropertyType.ChromaKeyColorRed],
                            doubleProps[PropertyType.ChromaKeyColorGreen],
                            doubleProps[PropertyType.ChromaKeyColorBlue]);
                        break;
                    case PropertyType.ChromaKeyTolerance:
                        ChromaKeyViewModel.ChromaKeyTolerance = prop.Value * 100.0;
                        break;
                    case PropertyType.ChromaKeySoftness:
                        ChromaKeyViewModel.ChromaKeySoftness = prop.Value * 100.0;
                        break;
                    case PropertyType.ChromaKeyHue:
                        ChromaKeyViewModel.ChromaKeyHue = prop.Value * 100.0;
                        break;
                    case PropertyType.ChromaKeyDefringe:
                        ChromaKeyViewModel.ChromaKeyDefringe = prop.Value * 100.0;
                        break;
                    case PropertyType.GlowIntensity:
                        GlowViewModel.Intensity = prop.Value * 100.0;
                        break;
                    case PropertyType.GlowRadius:
                        GlowViewModel.Radius = prop.Value;
                        break;
                    case PropertyType.ColorTintLightToneColorRed:
                    case PropertyType.ColorTintLightToneColorGreen:
                    case PropertyType.ColorTintLightToneColorBlue:
                    case PropertyType.ColorTintLightToneColorOpacity:
                        ColorTintViewModel.LightToneColor = DoublesToColorConverter.FromARGB(
                            doubleProps[PropertyType.ColorTintLightToneColorOpacity],
                            doubleProps[PropertyType.ColorTintLightToneColorRed],
                            doubleProps[PropertyType.ColorTintLightToneColorGreen],
                            doubleProps[PropertyType.ColorTintLightToneColorBlue]);
                        break;
                    case PropertyType.ColorTintDarkToneColorRed:
                    case PropertyType.ColorTintDarkToneColorGreen:
                    case PropertyType.ColorTintDarkToneColorBlue:
                    case PropertyType.ColorTintDarkToneColorOpacity:
                        ColorTintViewModel.DarkToneColor = DoublesToColorConverter.FromARGB(
                            doubleProps[PropertyType.ColorTintDarkToneColorOpacity],
                            doubleProps[PropertyType.ColorTintDarkToneColorRed],
                            doubleProps[PropertyType.ColorTintDarkToneColorGreen],
                            doubleProps[PropertyType.ColorTintDarkToneColorBlue]);
                        break;
                    case PropertyType.ColorTintIntensity:
                        ColorTintViewModel.Intensity = prop.Value * 100.0;
                        break;
                    case PropertyType.ColorTintDesaturate:
                        ColorTintViewModel.Desaturate = prop.Value * 100.0;
                        break;
                    case PropertyType.MediaMatteIntensity:
                        MediaMatteViewModel.Intensity = prop.Value * 100.0;
                        break;
                    case PropertyType.NoiseRemovalAmount:
                        NoiseRemovalViewModel.Amount = prop.Value;
                        break;
                    case PropertyType.NoiseRemovalSensitivity:
                        NoiseRemovalViewModel.Sensitivity = prop.Value;
                        break;
                    case PropertyType.AudioCompressionRatio:
                        // Compression values are truncated toward zero rather than rounded, so
                        // -12.7 becomes -12 and 3.9 becomes 3.
                        AudioCompressionViewModel.Ratio = (int)prop.Value;
                        break;
                    case PropertyType.AudioCompressionThreshold:
                        AudioCompressionViewModel.Threshold = (int)prop.Value;
                        break;
                    case PropertyType.AudioCompressionGain:
                        AudioCompressionViewModel.Gain = (int)prop.Value;
                        break;
                    case PropertyType.AudioEmphasisEmphasize:
                        AudioEmphasizeViewModel.EmphasizeAmount = prop.Value * 100.0;
                        break;
                    case PropertyType.AudioEmphasisRampInTime:
                        AudioEmphasizeViewModel.RampInTime = prop.Value;
                        break;
                    case PropertyType.AudioEmphasisRampOutTime:
                        AudioEmphasizeViewModel.RampOutTime = prop.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Also the handler for the reset-to-default-project event subscribed in the constructor.
        /// </summary>
        public void Clear()
        {
            ClearManuallySelectedViewState();
            AudioCompressionViewModel.Clear();
        }

        private void ClearManuallySelectedViewState()
        {
            SelectedTabManager?.ResetManuallySelectedTab();
        }

        public bool TextOnlyCalloutSelected
        {
            get
            {
                return CalloutSelectionStateViewModel.TextOnlyCalloutSelected;
            }
        }

        public void RemoveDeviceFrames()
        {
            DeviceFramesViewModel.RemoveDeviceFrames();
        }

        public bool CanRemoveDeviceFrames()
        {
            return DeviceFramesViewModel.CanRemoveDeviceFrames();
        }

        /// <summary>
        /// Recomputed at the end of every UpdateUIHandler call.
        /// </summary>
        public bool ShouldShowQuickPropertiesTab
        {
            get
            {
                return _shouldShowQuickPropertiesTab;
            }

            set
            {
                SetProperty(ref _shouldShowQuickPropertiesTab, value);
            }
        }
        private bool _shouldShowQuickPropertiesTab;

        /// <summary>
        /// Each callout kind has its own optional args. A null part clears that kind's Has flag and
        /// leaves its child view model untouched, while a non-null part sets the flag and refreshes
        /// the child. The remix text callout additionally needs CalloutSelected, set earlier by
        /// UpdateBasicProperties. Auto-rotate and resize values are applied only when text args are
        /// present as well.
        /// </summary>
        private void UpdateAnnotationProperties(AnnotationEventArgs args)
        {
            if (!(args.TextUpdateArgs is null))
            {
                CalloutTextViewModel.UpdateTextProperties(args.TextUpdateArgs);

                if (!(args.RemixCalloutArgs is null))
                {
                    CalloutTextViewModel.UpdateAutoRotateAndResizeProperties(args.RemixCalloutArgs);
                }
            }

            CalloutSelectionStateViewModel.HasRemixTextCallout =
                !(args.RemixCalloutArgs is null) && CalloutSelectionStateViewModel.CalloutSelected;

            if (CalloutSelectionStateViewModel.HasRemixTextCallout)
            {
                RemixCalloutViewModel.UpdateRemixCalloutSectionProperties(args.RemixCalloutArgs);
            }

            CalloutSelectionStateViewModel.HasRemixLineCallout = !(args.RemixLineArgs is null);

            if (CalloutSelectionStateViewModel.HasRemixLineCallout)
            {
                RemixArrowAndLineViewModel.UpdateRemixLineSectionProperties(args.RemixLineArgs);
            }

            CalloutSelectionStateViewModel.HasRemixShapeCallout = !(args.RemixShapeArgs is null);

            if (CalloutSelectionStateViewModel.HasRemixShapeCallout)
            {
                RemixShapeViewModel.UpdateRemixShapeSectionProperties(args.RemixShapeArgs);
            }

            CalloutSelectionStateViewModel.HasKeystrokeCallout = !(args.KeystrokeCalloutArgs is null);

            if (CalloutSelectionStateViewModel.HasKeystrokeCallout)
            {
                KeystrokeCalloutsViewModel.UpdateKeystrokeCalloutSectionProperties(args.KeystrokeCalloutArgs);
            }

            CalloutSelectionStateViewModel.HasSketchMotionCallout = !(args.SketchMotionCalloutArgs is null);

            if (CalloutSelectionStateViewModel.HasSketchMotionCallout)
            {
                SketchMotionViewModel.UpdateSketchMotionCalloutSectionProperties(args.SketchMotionCalloutArgs);
            }
            CalloutSelectionStateViewModel.HasHighlightCallout = !(args.HighlightCalloutArgs is null);
            if (CalloutSelectionStateViewModel.HasHighlightCallout)
            {
                UpdateHighlightCalloutSectionProperties(args.HighlightCalloutArgs);
            }
            CalloutSelectionStateViewModel.HasBlurCallout = !(args.BlurCalloutArgs is null);
            if (CalloutSelectionStateViewModel.HasBlurCallout)
            {
                UpdateBlurCalloutSectionProperties(args.BlurCalloutArgs);
            }

            CalloutSelectionStateViewModel.HasSpotlightOrPixelateCallout = !(args.SpotlightOrPixelateCalloutArgs is null);

            if (CalloutSelectionStateViewModel.HasSpotlightOrPixelateCallout)
            {
                SpotlightOrPixelateViewModel.UpdateProperties(args.SpotlightOrPixelateCalloutArgs);
            }
        }

        /// <summary>
        /// Stored as a percentage and sent as a fraction, so 50 sends 0.5. Nothing is sent until
        /// the panel reports IsReady, yet the value is still stored and notified. A value set
        /// before readiness is not sent later by this setter.
        /// </summary>
        public double BlurIntensity
        {
            get { return _BlurIntensity; }
            set
            {
                if (_BlurIntensity == value)
                {
                    return;
                }
                _BlurIntensity = value;
                if (_propertiesPanel.IsReady)
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(
                        CalloutType.Blur,
                        PropertyType.AnnotationBlurDimming,
                        _BlurIntensity / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.AllEffectProperties));
                }
                OnPropertyChanged("BlurIntensity");
            }
        }
        private double _BlurIntensity;


        /// <summary>
        /// Set from the blur callout args. It also decides whether RevertBlur includes the dimming
        /// property.
        /// </summary>
        public bool IsBlurIntensityRevertable
        {
            get { return _IsBlurIntensityRevertable; }
            set
            {
                SetProperty(ref _IsBlurIntensityRevertable, value, "IsBlurIntensityRevertable");
            }
        }
        private bool _IsBlurIntensityRevertable;



        /// <summary>
        /// Created on first access, cached, and always executable. It reverts only the dimming
        /// property of the blur callout section.
        /// </summary>
        public ICommand RevertBlurIntensityCommand
        {
            get
            {
                return _RevertBlurIntensityCommand ?? (
                    _RevertBlurIntensityCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertCalloutSectionPropertyValue(
                                PropertyType.AnnotationBlurDimming,
                                CalloutType.Blur,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertBlurIntensityCommand;


        /// <summary>
        /// A null value is stored and notified but sends nothing, while true and false are sent as
        /// 1.0 and 0.0. Unlike BlurIntensity, this setter does not wait for IsReady.
        /// </summary>
        public bool? InvertBlur
        {
            get { return _InvertBlur; }
            set
            {
                if (_InvertBlur == value)
                {
                    return;
                }
                _InvertBlur = value;
                if (_InvertBlur.HasValue)
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(
                        CalloutType.Blur,
                        PropertyType.AnnotationBlurInvertBlur,
                        _InvertBlur.Value ? 1.0 : 0.0,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.AllEffectProperties));
                }
                OnPropertyChanged("InvertBlur");
            }
        }
        private bool? _InvertBlur;


        /// <summary>
        /// True when either blur property is revertable. UpdateBlurCalloutSectionProperties
        /// computes it.
        /// </summary>
        public bool IsBlurRevertable
        {
            get { return _IsBlurRevertable; }
            set
            {
                SetProperty(ref _IsBlurRevertable, value, "IsBlurRevertable");
            }
        }
        private bool _IsBlurRevertable;



        public ICommand RevertBlurCommand
        {
            get
            {
                return _RevertBlurCommand ?? (
                    _RevertBlurCommand = new RelayCommand(
                        () =>
                        {
                            RevertBlur();
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertBlurCommand;

        /// <summary>
        /// The invert flag is always reverted. Dimming is added only when its own revertable flag
        /// is set, so a blur whose intensity is not revertable reverts just the invert flag.
        /// </summary>
        private void RevertBlur()
        {
            var propertiesToRevert = new List<PropertyType>();
            if (IsBlurIntensityRevertable)
            {
                propertiesToRevert.Add(PropertyType.AnnotationBlurDimming);
            }
            propertiesToRevert.Add(PropertyType.AnnotationBlurInvertBlur);

            _propertiesPanel.RevertCalloutSectionPropertyValues(
                propertiesToRevert,
                CalloutType.Blur,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Assigning through the setters echoes each value back to the panel when it differs from
        /// the stored one. IsBlurRevertable reads IsBlurIntensityRevertable, so the intensity flag
        /// must be assigned first.
        /// </summary>
        private void UpdateBlurCalloutSectionProperties(BlurCalloutEventArgs args)
        {
            InvertBlur = args.InvertBlur;
            BlurIntensity = args.Intensity;
            IsBlurIntensityRevertable = args.IntensityRevertable;
            IsBlurRevertable = IsBlurIntensityRevertable || args.InvertBlurRevertable;
        }

        /// <summary>
        /// Sent to the panel on every change using the highlight category setter, with no IsReady
        /// check.
        /// </summary>
        public Color HighlightCalloutFillColor
        {
            get { return _HighlightCalloutFillColor; }
            set
            {
                if (_HighlightCalloutFillColor == value)
                {
                    return;
                }
                _HighlightCalloutFillColor = value;
                _propertiesPanel.ChangeAnnotationColorProperty(
                    CalloutType.Highlight,
                    CalloutPropertyType.FillColor,
                    _HighlightCalloutFillColor,
                    _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.AnnotationHighlightProperties));
                OnPropertyChanged("HighlightCalloutFillColor");
            }
        }
        private Color _HighlightCalloutFillColor;

        /// <summary>
        /// The backing field starts true, so the swatch shows until a snapshot reports an
        /// indeterminate highlight color.
        /// </summary>
        public bool ShowHighlightCalloutFillColorSwatch
        {
            get { return _ShowHighlightCalloutFillColorSwatch; }
            set
            {
                SetProperty(ref _ShowHighlightCalloutFillColorSwatch, value, nameof(ShowHighlightCalloutFillColorSwatch));
            }
        }

        private bool _ShowHighlightCalloutFillColorSwatch = true;

        public bool IsHighlightFillColorRevertable
        {
            get { return _IsHighlightFillColorRevertable; }
            set
            {
                SetProperty(ref _IsHighlightFillColorRevertable, value, "IsHighlightFillColorRevertable");
            }
        }
        private bool _IsHighlightFillColorRevertable;



        /// <summary>
        /// Reverts the whole fill-color component list from PropertyComponentsProvider for the
        /// highlight callout in one call.
        /// </summary>
        public ICommand RevertHighlightFillColorCommand
        {
            get
            {
                return _RevertHighlightFillColorCommand ?? (
                    _RevertHighlightFillColorCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertCalloutSectionPropertyValues(
                                PropertyComponentsProvider.FillColorPropertyTypes,
                                CalloutType.Highlight,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertHighlightFillColorCommand;

        /// <summary>
        /// The getter rounds, but storage, the equality check and the value sent all use the raw
        /// number. For example, storing 49.6 shows 50 and sends 0.496.
        /// </summary>
        public double HighlightCalloutOpacity
        {
            get { return Math.Round(_HighlightCalloutOpacity); }
            set
            {
                if (_HighlightCalloutOpacity == value)
                {
                    return;
                }
                _HighlightCalloutOpacity = value;
                _propertiesPanel.ChangeAnnotationDoubleProperty(
                    CalloutType.Highlight,
                    PropertyType.AnnotationFooterAlpha,
                    _HighlightCalloutOpacity / 100.0,
                    _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.AnnotationHighlightProperties));
                OnPropertyChanged("HighlightCalloutOpacity");
            }
        }
        private double _HighlightCalloutOpacity;


        public bool IsHighlightCalloutOpacityRevertable
        {
            get { return _IsHighlightCalloutOpacityRevertable; }
            set
            {
                SetProperty(ref _IsHighlightCalloutOpacityRevertable, value, "IsHighlightCalloutOpacityRevertable");
            }
        }
        private bool _IsHighlightCalloutOpacityRevertable;



        /// <summary>
        /// Unlike the fill-color revert, this goes through RevertPropertyValue and does not name
        /// the callout type.
        /// </summary>
        public ICommand RevertHighlightCalloutOpacityCommand
        {
            get
            {
                return _RevertHighlightCalloutOpacityCommand ?? (
                    _RevertHighlightCalloutOpacityCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertPropertyValue(
                                PropertyType.AnnotationFooterAlpha,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertHighlightCalloutOpacityCommand;




        /// <summary>
        /// Handles null the same way as InvertBlur: stored and notified but not sent. True and
        /// false are sent as 1.0 and 0.0.
        /// </summary>
        public bool? InvertHighlight
        {
            get { return _InvertHighlight; }
            set
            {
                if (_InvertHighlight == value)
                {
                    return;
                }
                _InvertHighlight = value;
                if (_InvertHighlight.HasValue)
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(
                        CalloutType.Highlight,
                        PropertyType.AnnotationFooterInvertHighlight,
                        _InvertHighlight.Value ? 1.0 : 0.0,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.AnnotationHighlightProperties));
                }
                OnPropertyChanged("InvertHighlight");
            }
        }
        private bool? _InvertHighlight;


        public bool IsHighlightCalloutRevertable
        {
            get { return _IsHighlightCalloutRevertable; }
            set
            {
                SetProperty(ref _IsHighlightCalloutRevertable, value, "IsHighlightCalloutRevertable");
            }
        }
        private bool _IsHighlightCalloutRevertable;



        public ICommand RevertHighlightCalloutCommand
        {
            get
            {
                return _RevertHighlightCalloutCommand ?? (
                    _RevertHighlightCalloutCommand = new RelayCommand(
                        () =>
                        {
                            RevertHightlight();
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertHighlightCalloutCommand;

        /// <summary>
        /// Builds the list from the current flags. Fill-color components and opacity are included
        /// only if revertable, and the invert flag is always included. For example, with only
        /// opacity revertable the list is opacity plus invert.
        /// </summary>
        private void RevertHightlight()
        {
            var propertiesToRevert = new List<PropertyType>();
            if (IsHighlightFillColorRevertable)
            {
                propertiesToRevert.AddRange(PropertyComponentsProvider.FillColorPropertyTypes);
            }

            if (IsHighlightCalloutOpacityRevertable)
            {
                propertiesToRevert.Add(PropertyType.AnnotationFooterAlpha);
            }

            propertiesToRevert.Add(PropertyType.AnnotationFooterInvertHighlight);

            _propertiesPanel.RevertCalloutSectionPropertyValues(
                propertiesToRevert,
                CalloutType.Highlight,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Each setter echoes its value back to the panel when it differs from the stored one. The
        /// combined revertable flag is taken directly from the three args flags, so
        /// IsInvertRevertable alone is enough to make the section revertable.
        /// </summary>
        private void UpdateHighlightCalloutSectionProperties(HighlightCalloutEventArgs args)
        {
            IsHighlightCalloutOpacityRevertable = args.IsAlphaRevertable;
            HighlightCalloutOpacity = args.Alpha;
            InvertHighlight = args.InvertHighlight;
            ShowHighlightCalloutFillColorSwatch = !args.HighlightColorIsIndeterminate;
            HighlightCalloutFillColor = args.HighlightColor;
            IsHighlightFillColorRevertable = args.IsColorRevertable;
            IsHighlightCalloutRevertable = args.IsColorRevertable || args.IsInvertRevertable || args.IsAlphaRevertable;
        }

        /// <summary>
        /// Keeps the selected-marker view models in step with the snapshot, then requests
        /// thumbnails for all of them. For example, with 4 markers shown and 2 now selected, the
        /// first 2 view models are overwritten and the other 2 removed. With 3 shown and 5
        /// selected, 3 are overwritten and 2 created.
        /// </summary>
        private void UpdateMarkerSelectionProperties(MarkerSelectionArgs args)
        {
            TimelineSelectionState.MarkerSelected = args.MarkerSelected;

            // count is the number of positions both lists share. Those view models are reused,
            // with their name, media ID, marker ID and identifier overwritten.
            int count = Math.Min(args.MarkersSelected.Count, TimelineSelectionState.SelectedMarkers.Count);

            for (int markerIndex = 0; markerIndex < count; ++markerIndex)
            {
                var newMarker = args.MarkersSelected[markerIndex];
                var markerModel = TimelineSelectionState.SelectedMarkers[markerIndex];

                markerModel.MarkerName = newMarker.MarkerName;
                markerModel.MediaId = newMarker.MediaId;
                markerModel.MarkerId = newMarker.MarkerId;
                markerModel.MarkerIdentifier = newMarker.MarkerIdentifier;
            }

            // When the snapshot has more markers, new view models are created for the extra
            // entries. Otherwise trailing view models are removed at index count until the sizes
            // match, and when the sizes are already equal the loop does nothing.
            if (args.MarkersSelected.Count > TimelineSelectionState.SelectedMarkers.Count)
            {
                for (int markerIndex = count; markerIndex < args.MarkersSelected.Count; ++markerIndex)
                {
                    var newMarker = args.MarkersSelected[markerIndex];

                    var markerViewModel = new PropertiesPanelMarkerViewModel(
                        _propertiesPanel,
                        newMarker.MarkerId,
                        newMarker.MediaId,
                        newMarker.MarkerName,
                        newMarker.MarkerIdentifier);

                    TimelineSelectionState.SelectedMarkers.Add(markerViewModel);
                }
            }
            else
            {
                while (TimelineSelectionState.SelectedMarkers.Count > count)
                {
                    TimelineSelectionState.SelectedMarkers.RemoveAt(count);
                }
            }

            // Every selected marker gets a fresh thumbnail request, reused ones included. A
            // positive media ID asks for the media-based thumbnail and anything else asks for the
            // timeline one. Both results come back through ThumbnailLoadedHander.
            foreach (var newMarker in args.MarkersSelected)
            {
                if (newMarker.MediaId > 0)
                {
                    LoadMediaMarkerThumbnail(newMarker.MarkerId, newMarker.MediaId);
                }
                else
                {
                    LoadTimelineMarkerThumbnail(newMarker.MarkerId);
                }
            }
        }

        /// <summary>
        /// Height is fixed at 50 and width keeps the current aspect ratio, truncated to an integer.
        /// A 1920 by 1080 canvas gives 88 by 50, and a 1080 by 1920 canvas gives 28 by 50.
        /// </summary>
        private Size GetThumbnailDimensions()
        {
            int width = 0;
            int height = 0;
            _propertiesPanel.GetCurrentDimensions(ref width, ref height);
            width = (int)((double)width / height * 50d);
            height = 50;

            return new Size(width, height);
        }

        /// <summary>
        /// ThumbnailLoadedHander matches on this request source tag and treats it the same as the
        /// media tag. Changing either string here means changing it in the handler too.
        /// </summary>
        protected void LoadTimelineMarkerThumbnail(ObjectId markerId)
        {
            var thumbnailSize = GetThumbnailDimensions();
            _propertiesPanel.LoadThumbnailForMarker(
                markerId,
                "PropertiesPanelViewModel_MarkersThumbnail",
                (int)thumbnailSize.Width,
                (int)thumbnailSize.Height);
        }

        protected void LoadMediaMarkerThumbnail(ObjectId markerId, ObjectId mediaId)
        {
            var thumbnailSize = GetThumbnailDimensions();
            _propertiesPanel.LoadMediaThumbnailForMarker(
                markerId,
                mediaId,
                "PropertiesPanelViewModel_TimelineThumbnail",
                (int)thumbnailSize.Width,
                (int)thumbnailSize.Height);
        }

        /// <summary>
        /// Opens the panel in every case, but focuses the name field only when exactly one marker
        /// is selected.
        /// </summary>
        public void SetFocusOnMarkerName()
        {
            _propertiesPanelVisualStateViewModel.IsPanelOpen = true;
            if (TimelineSelectionState.SelectedMarkers.Count != 1)
            {
                return;
            }
            TimelineSelectionState.SelectedMarkers[0].IsMarkerNameFocused = true;
            return;
        }

        public bool ShowMixToMono
        {
            get { return _ShowMixToMono; }
            set
            {
                SetProperty(ref _ShowMixToMono, value, nameof(ShowMixToMono));
            }
        }
        private bool _ShowMixToMono;

        /// <summary>
        /// A null value is stored and notified without calling the panel. True or false is sent
        /// through ChangeMixToMono.
        /// </summary>
        public bool? MixToMono
        {
            get { return _MixToMono; }
            set
            {
                if (_MixToMono == value)
                {
                    return;
                }

                _MixToMono = value;

                if (_MixToMono.HasValue)
                {
                    _propertiesPanel.ChangeMixToMono(_MixToMono.Value);
                }

                OnPropertyChanged(nameof(MixToMono));
            }
        }
        private bool? _MixToMono;

        /// <summary>
        /// Shown as a percentage and sent as a gain, so 150 sends 1.5. It also notifies
        /// ShowAudioVolumeRevertButton, whose value is computed from Volume.
        /// </summary>
        public double Volume
        {
            get { return _Volume; }
            set
            {
                if (_Volume == value)
                {
                    return;
                }
                _Volume = value;
                _propertiesPanel.ChangeGain(value / 100.0);
                OnPropertyChanged(nameof(Volume));
                OnPropertyChanged(nameof(ShowAudioVolumeRevertButton));
            }
        }
        private double _Volume;

        /// <summary>
        /// The revert button shows when Volume is not close enough to 100 (a gain of 1). The
        /// tolerance is whatever ValuesComparer uses.
        /// </summary>
        public bool ShowAudioVolumeRevertButton => !ValuesComparer.AreValuesCloseEnough(Volume, 100.0);

        /// <summary>
        /// The slider maximum is the square root of 250, about 15.81.
        /// </summary>
        public double VolumeSliderMaxValue => Math.Sqrt(250.0);

        private const double GainDefault = 1d;

        /// <summary>
        /// Sends the default gain of 1 directly and leaves Volume unchanged. Volume is updated only
        /// when a later UpdateAudioProperties call assigns it.
        /// </summary>
        private void RevertAudioVolume()
        {
            _propertiesPanel.ChangeGain(GainDefault);
        }

        public ICommand RevertAudioVolumeCommand
        {
            get
            {
                return _RevertAudioVolumeCommand ?? (
                    _RevertAudioVolumeCommand = new RelayCommand(
                        () =>
                        {
                            RevertAudioVolume();
                        },
                        () =>
                        {
                            return true;
                        })
                );
            }
        }
        private ICommand _RevertAudioVolumeCommand;

        /// <summary>
        /// A gain of 0.75 shows as a volume of 75. Assigning Volume here sends the gain back only
        /// when it differs from the stored value.
        /// </summary>
        private void UpdateAudioProperties(AudioEventArgs args)
        {
            MixToMono = args.MixToMonoApplied;
            ShowMixToMono = args.CanMixToMono;
            Volume = args.Gain * 100.0;
        }

        /// <summary>
        /// Read by the Width and Height setters to decide whether the other dimension scales too.
        /// </summary>
        public bool KeepAspectRatio
        {
            get { return _keepAspectRatio; }
            set
            {
                SetProperty(ref _keepAspectRatio, value, nameof(KeepAspectRatio));
            }
        }
        private bool _keepAspectRatio;

        /// <summary>
        /// The ratio is taken from the old height before it is replaced. With KeepAspectRatio on,
        /// the width is scaled by it: a height change from 100 to 150 turns a width of 200 into
        /// 300. An old height of 0 gives a ratio of 1 and leaves the width alone. Both sizes are
        /// sent together, and Width is notified because its field changed directly.
        /// </summary>
        public double Height
        {
            get { return _height; }
            set
            {
                double ratio = _height != 0 ? value / _height : 1.0;

                if (SetProperty(ref _height, value, nameof(Height)))
                {
                    _width = _keepAspectRatio ? _width * ratio : _width;
                    _propertiesPanel.ChangeMediaSize(_width, _height);
                    OnPropertyChanged(nameof(Width));
                }
            }
        }
        private double _height;

        /// <summary>
        /// Mirrors Height. The ratio comes from the old width, and with KeepAspectRatio on the
        /// height field is scaled directly and then notified.
        /// </summary>
        public double Width
        {
            get { return _width; }
            set
            {
                double ratio = _width != 0 ? value / _width : 1.0;

                if (SetProperty(ref _width, value, nameof(Width)))
                {
                    _height = _keepAspectRatio ? _height * ratio : _height;
                    _propertiesPanel.ChangeMediaSize(_width, _height);

                    OnPropertyChanged(nameof(Height));
                }
            }
        }
        private double _width;

        public double ScaleX
        {
            get { return _ScaleX; }
            set
            {
                if (SetProperty(ref _ScaleX, value, nameof(ScaleX)))
                {
                    OnPropertyChanged(nameof(Scale));
                }
            }
        }
        private double _ScaleX;

        public double ScaleY
        {
            get { return _ScaleY; }
            set
            {
                if (SetProperty(ref _ScaleY, value, nameof(ScaleY)))
                {
                    OnPropertyChanged(nameof(Scale));
                }
            }
        }
        private double _ScaleY;

        /// <summary>
        /// Has no backing field. The getter reports the larger absolute axis scale, so ScaleX -120
        /// with ScaleY 80 gives 120. The setter only forwards the value to the panel when it is
        /// ready, and the shown value changes once ScaleX or ScaleY is updated from a later
        /// snapshot.
        /// </summary>
        public double Scale
        {
            get
            {
                return Math.Max(Math.Abs(ScaleX), Math.Abs(ScaleY));
            }
            set
            {
                if (_propertiesPanel.IsReady)
                {
                    _propertiesPanel.ChangeScale(
                        value,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.BasicProperties));
                }
                OnPropertyChanged(nameof(Scale));
            }
        }

        /// <summary>
        /// The getter rounds for display, while storage and the equality check use the raw value.
        /// The value is sent as a fraction only when the panel is ready, so 45 sends 0.45.
        /// </summary>
        public double Opacity
        {
            get { return Math.Round(_Opacity); }
            set
            {
                if (_Opacity == value)
                {
                    return;
                }
                _Opacity = value;
                if (_propertiesPanel.IsReady)
                {
                    double newValue = value / 100.0;

                    _propertiesPanel.ChangeDoublePropertyValue(PropertyType.Opacity, 
                        newValue,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.BasicProperties));
                }
                OnPropertyChanged(nameof(Opacity));
            }
        }
        private double _Opacity;

        /// <summary>
        /// Positions are sent in the same units they are shown in. There is no IsReady check here,
        /// unlike Opacity and Scale.
        /// </summary>
        public double PositionX
        {
            get { return _PositionX; }
            set
            {
                if (_PositionX == value)
                {
                    return;
                }
                _PositionX = value;
                _propertiesPanel.ChangeDoublePropertyValue(
                    PropertyType.PositionX,
                    value,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.BasicProperties));

                OnPropertyChanged("PositionX");
            }
        }
        private double _PositionX;

        public double PositionY
        {
            get { return _PositionY; }
            set
            {
                if (_PositionY == value)
                {
                    return;
                }
                _PositionY = value;
                _propertiesPanel.ChangeDoublePropertyValue(
                    PropertyType.PositionY,
                    value,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.BasicProperties));
                OnPropertyChanged("PositionY");
            }
        }
        private double _PositionY;

        public double PositionZ
        {
            get { return _PositionZ; }
            set
            {
                if (_PositionZ == value)
                {
                    return;
                }
                _PositionZ = value;
                _propertiesPanel.ChangeDoublePropertyValue(
                    PropertyType.PositionZ,
                    value,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.BasicProperties));
                OnPropertyChanged("PositionZ");
            }
        }
        private double _PositionZ;


        /// <summary>
        /// Shown in degrees and sent in radians, so 90 sends π/2. RotationY and RotationZ below do
        /// the same.
        /// </summary>
        public double RotationX
        {
            get { return _RotationX; }
            set
            {
                if (_RotationX == value)
                {
                    return;
                }
                _RotationX = value;
                _propertiesPanel.ChangeDoublePropertyValue(
                    PropertyType.RotationX,
                    value * Math.PI / 180.0,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.BasicProperties));
                OnPropertyChanged("RotationX");
            }
        }
        private double _RotationX;


        public double RotationY
        {
            get { return _RotationY; }
            set
            {
                if (_RotationY == value)
                {
                    return;
                }
                _RotationY = value;
                _propertiesPanel.ChangeDoublePropertyValue(
                    PropertyType.RotationY,
                    value * Math.PI / 180.0,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.BasicProperties));
                OnPropertyChanged("RotationY");
            }
        }
        private double _RotationY;


        public double RotationZ
        {
            get { return _RotationZ; }
            set
            {
                if (_RotationZ == value)
                {
                    return;
                }
                _RotationZ = value;
                _propertiesPanel.ChangeDoublePropertyValue(
                    PropertyType.RotationZ,
                    value * Math.PI / 180.0,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.BasicProperties));
                OnPropertyChanged("RotationZ");
            }
        }
        private double _RotationZ;

        /// <summary>
        /// Each revertable flag is set by UpdateRevertableProperties on every snapshot that carries
        /// a revertable list.
        /// </summary>
        public bool ScaleRevertable
        {
            get { return _ScaleRevertable; }
            set
            {
                SetProperty(ref _ScaleRevertable, value, "ScaleRevertable");
            }
        }
        private bool _ScaleRevertable;

        public bool OpacityRevertable
        {
            get { return _OpacityRevertable; }
            set
            {
                SetProperty(ref _OpacityRevertable, value, "OpacityRevertable");
            }
        }
        private bool _OpacityRevertable;

        public bool PositionXRevertable
        {
            get { return _PositionXRevertable; }
            set
            {
                SetProperty(ref _PositionXRevertable, value, "PositionXRevertable");
            }
        }
        private bool _PositionXRevertable;


        public bool PositionYRevertable
        {
            get { return _PositionYRevertable; }
            set
            {
                SetProperty(ref _PositionYRevertable, value, "PositionYRevertable");
            }
        }
        private bool _PositionYRevertable;


        public bool PositionZRevertable
        {
            get { return _PositionZRevertable; }
            set
            {
                SetProperty(ref _PositionZRevertable, value, "PositionZRevertable");
            }
        }
        private bool _PositionZRevertable;


        public bool RotationXRevertable
        {
            get { return _RotationXRevertable; }
            set
            {
                SetProperty(ref _RotationXRevertable, value, "RotationXRevertable");
            }
        }
        private bool _RotationXRevertable;


        public bool RotationYRevertable
        {
            get { return _RotationYRevertable; }
            set
            {
                SetProperty(ref _RotationYRevertable, value, "RotationYRevertable");
            }
        }
        private bool _RotationYRevertable;


        public bool RotationZRevertable
        {
            get { return _RotationZRevertable; }
            set
            {
                SetProperty(ref _RotationZRevertable, value, "RotationZRevertable");
            }
        }
        private bool _RotationZRevertable;



        /// <summary>
        /// OR of the scale, opacity, position and rotation flags, computed in
        /// UpdateRevertableProperties.
        /// </summary>
        public bool BasicRevertable
        {
            get { return _BasicRevertable; }
            set
            {
                SetProperty(ref _BasicRevertable, value, "BasicRevertable");
            }
        }
        private bool _BasicRevertable;


        /// <summary>
        /// Set from BaseArgs in UpdateBasicProperties, and read by UpdateRevertableProperties to
        /// derive ScaleRevertable.
        /// </summary>
        public bool MediaHeightRevertable
        {
            get { return _MediaHeightRevertable; }
            set
            {
                SetProperty(ref _MediaHeightRevertable, value, "MediaHeightRevertable");
            }
        }
        private bool _MediaHeightRevertable;

        public bool MediaWidthRevertable
        {
            get { return _MediaWidthRevertable; }
            set
            {
                SetProperty(ref _MediaWidthRevertable, value, "MediaWidthRevertable");
            }
        }
        private bool _MediaWidthRevertable;


        /// <summary>
        /// Reverts the full basic set in one call. That set includes the anchors, Z scale and
        /// scale-within-project, which have no single-property revert commands here.
        /// </summary>
        public ICommand RevertBasicCommand
        {
            get
            {
                return _RevertBasicCommand ?? (
                    _RevertBasicCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertPropertyValues(
                                BasicPropertyTypes(),
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertBasicCommand;

        /// <summary>
        /// Returns a new list on every call, so a caller changing it cannot affect later reverts.
        /// </summary>
        private List<PropertyType> BasicPropertyTypes()
        {
            return new List<PropertyType>()
            {
                PropertyType.Opacity,
                PropertyType.ScaleX,
                PropertyType.ScaleY,
                PropertyType.PositionX,
                PropertyType.PositionY,
                PropertyType.PositionZ,
                PropertyType.RotationX,
                PropertyType.RotationY,
                PropertyType.RotationZ,
                PropertyType.ScaleZ,
                PropertyType.ScaleAnchorX,
                PropertyType.ScaleAnchorY,
                PropertyType.RotationAnchorX,
                PropertyType.RotationAnchorY,
                PropertyType.RotationAnchorZ,
                PropertyType.ScaleWithinProject,
            };
        }

        /// <summary>
        /// Scale revert covers only X and Y, the two axes the Scale getter is derived from.
        /// </summary>
        public ICommand RevertScaleCommand
        {
            get
            {
                return _RevertScaleCommand ?? (
                    _RevertScaleCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertPropertyValues(
                                ScalePropertyComponents(),
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertScaleCommand;

        private List<PropertyType> ScalePropertyComponents()
        {
            return new List<PropertyType>()
            {
                PropertyType.ScaleX,
                PropertyType.ScaleY,
            };
        }

        /// <summary>
        /// Each single-property revert command is created on first access, cached, and always
        /// executable.
        /// </summary>
        public ICommand RevertOpacityCommand
        {
            get
            {
                return _RevertOpacityCommand ?? (
                    _RevertOpacityCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertPropertyValue(
                                PropertyType.Opacity,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertOpacityCommand;


        public ICommand RevertRotationXCommand
        {
            get
            {
                return _RevertRotationXCommand ?? (
                    _RevertRotationXCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertPropertyValue(
                                PropertyType.RotationX,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertRotationXCommand;


        public ICommand RevertRotationYCommand
        {
            get
            {
                return _RevertRotationYCommand ?? (
                    _RevertRotationYCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertPropertyValue(
                                PropertyType.RotationY,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertRotationYCommand;


        public ICommand RevertRotationZCommand
        {
            get
            {
                return _RevertRotationZCommand ?? (
                    _RevertRotationZCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertPropertyValue(
                                PropertyType.RotationZ,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertRotationZCommand;


        public ICommand RevertPosXCommand
        {
            get
            {
                return _RevertPosXCommand ?? (
                    _RevertPosXCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertPropertyValue(
                                PropertyType.PositionX,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertPosXCommand;


        public ICommand RevertPosYCommand
        {
            get
            {
                return _RevertPosYCommand ?? (
                    _RevertPosYCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertPropertyValue(
                                PropertyType.PositionY,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertPosYCommand;


        public ICommand RevertPosZCommand
        {
            get
            {
                return _RevertPosZCommand ?? (
                    _RevertPosZCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertPropertyValue(
                                PropertyType.PositionZ,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _RevertPosZCommand;


        /// <summary>
        /// Used by RevertCursorPropertiesCommand. Its two types are the same ones
        /// UpdateCursorRevertableProperties checks.
        /// </summary>
        private List<PropertyType> CursorPropertyTypes()
        {
            return new List<PropertyType>
            {
                PropertyType.CursorOpacity,
                PropertyType.CursorScale,
            };
        }

        /// <summary>
        /// Applies selection-wide flags, media size and tab state from BaseArgs.
        /// multipleSelectionChanged is computed before Multiselect is overwritten. When the flag
        /// flips, CommandManager.InvalidateRequerySuggested makes WPF re-query CanExecute on its
        /// commands.
        /// </summary>
        private void UpdateBasicProperties(UpdateUIEventArgs uiArgs)
        {
            var args = uiArgs.BaseArgs;
            var multipleSelectionChanged = TimelineSelectionState.Multiselect != args.Multiselect;

            TimelineSelectionState.Multiselect = args.Multiselect;
            MultipleAnnotationsSelected = args.MultipleAnnotationsSelected;
            HeaderTitleViewModel.UpdateHeaderTitle(args, TimelineSelectionState.Multiselect);
            TimelineSelectionState.AnnotationSelected = args.AnnotationSelected;
            CalloutSelectionStateViewModel.TextOnlyCalloutSelected = args.TextOnlyCallout;
            CalloutSelectionStateViewModel.HasRemixTextOnlyCallout = args.RemixTextOnlyCallout;
            CalloutSelectionStateViewModel.CalloutSelected = args.CalloutSelected;
            // Width and Height are assigned through their setters, which send ChangeMediaSize back
            // to the panel whenever the value differs from the stored one.
            Width = uiArgs.BaseArgs.Width;
            Height = uiArgs.BaseArgs.Height;
            MediaWidthRevertable = uiArgs.BaseArgs.MediaWidthRevertable;
            MediaHeightRevertable = uiArgs.BaseArgs.MediaHeightRevertable;

            // Captions only means the selection has captions and the selected media carries at
            // least one effect. Short-circuit evaluation reads EffectSelectionArgs only when
            // HasCaptions is true, so it must be present in that case. Such a selection counts as
            // visual media but hides the visual property sections.
            bool captionsOnly = args.HasCaptions && uiArgs.EffectSelectionArgs.EffectsOnSelectedMedia.Count > 0;
            TimelineSelectionState.VisualMediaSelected = args.VisualMediaSelected || captionsOnly;
            ShowVisualMediaProperties = !captionsOnly;

            TimelineSelectionState.AudioMediaSelected = args.AudioMediaSelected;

            SelectedTabManager.UpdateSelectedTabs(args);

            ShowCursorTab = args.ShowCursorTab;
            TimelineSelectionState.UnsupportedMediaSelected = args.UnsupportedMediaSelected;
            TimelineLengthViewModel.TimelineLength = args.TimelineLength;
            // ShouldShowBasicSectionPresetButton has no setter, so it is notified here after the
            // annotation and callout flags it reads have been updated.
            OnPropertyChanged(nameof(ShouldShowBasicSectionPresetButton));
            if (multipleSelectionChanged)
            {
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// True for an annotation selection unless it is a text-only callout. A remix callout with
        /// text shows the button even when it is text-only.
        /// </summary>
        public bool ShouldShowBasicSectionPresetButton =>
            TimelineSelectionState.AnnotationSelected
            && (CalloutSelectionStateViewModel.RemixCalloutWithTextSelected
             || !CalloutSelectionStateViewModel.TextOnlyCalloutSelected);

        public bool ShowCursorTab
        {
            get { return _showCursorTab; }
            set
            {
                SetProperty(ref _showCursorTab, value, nameof(ShowCursorTab));
            }
        }
        private bool _showCursorTab;

        /// <summary>
        /// Shown as a percentage and sent as a fraction only when SetProperty reports a change, so
        /// 80 sends 0.8. CursorScale below works the same way.
        /// </summary>
        public double CursorOpacity
        {
            get
            {
                return _cursorOpacity;
            }

            set
            {
                if (SetProperty(ref _cursorOpacity, value, nameof(CursorOpacity)))
                {
                    _propertiesPanel.ChangeDoublePropertyValue(
                        PropertyType.CursorOpacity,
                        _cursorOpacity / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorEffectProperties));
                }
            }
        }
        private double _cursorOpacity;

        public bool IsCursorOpacityRevertable
        {
            get
            {
                return _cursorOpacityRevertable;
            }

            set
            {
                SetProperty(ref _cursorOpacityRevertable, value, nameof(IsCursorOpacityRevertable));
            }
        }
        private bool _cursorOpacityRevertable;

        public double CursorScale
        {
            get
            {
                return _cursorScale;
            }

            set
            {
                if (SetProperty(ref _cursorScale, value, nameof(CursorScale)))
                {
                    _propertiesPanel.ChangeDoublePropertyValue(
                        PropertyType.CursorScale,
                        _cursorScale / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorEffectProperties));
                }
            }
        }
        private double _cursorScale;

        public bool IsCursorScaleRevertable
        {
            get
            {
                return _cursorScaleRevertable;
            }

            set
            {
                SetProperty(ref _cursorScaleRevertable, value, nameof(IsCursorScaleRevertable));
            }
        }
        
        private bool _cursorScaleRevertable;

        /// <summary>
        /// Reverts cursor opacity and scale together in a single call.
        /// </summary>
        public ICommand RevertCursorPropertiesCommand
        {
            get
            {
                return _revertCursorPropertiesCommand ?? (
                        _revertCursorPropertiesCommand = new RelayCommand(
                            () =>
                            {
                                _propertiesPanel.RevertPropertyValues(
                                    CursorPropertyTypes(),
                                    _getPropertySetterProvider.GetRevertPropertySetter());
                            },
                            () => { return true; }));
            }
        }
        private ICommand _revertCursorPropertiesCommand;

        public ICommand RevertCursorOpacityCommand
        {
            get
            {
                return _revertCursorOpacityCommand ?? (
                        _revertCursorOpacityCommand = new RelayCommand(
                            () =>
                            {
                                _propertiesPanel.RevertPropertyValue(
                                    PropertyType.CursorOpacity,
                                    _getPropertySetterProvider.GetRevertPropertySetter());
                            },
                            () => { return true; }));
            }
        }
        private ICommand _revertCursorOpacityCommand;

        public ICommand RevertCursorScaleCommand
        {
            get
            {
                return _revertCursorScaleCommand ?? (
                        _revertCursorScaleCommand = new RelayCommand(
                            () =>
                            {
                                _propertiesPanel.RevertPropertyValue(
                                    PropertyType.CursorScale,
                                    _getPropertySetterProvider.GetRevertPropertySetter());
                            },
                            () => { return true; }));
            }
        }
        private ICommand _revertCursorScaleCommand;

        /// <summary>
        /// Each flag simply follows membership of its property type in the list.
        /// </summary>
        private void UpdateCursorRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsCursorOpacityRevertable = revertableProperties.Contains(PropertyType.CursorOpacity);
            IsCursorScaleRevertable = revertableProperties.Contains(PropertyType.CursorScale);
        }

        /// <summary>
        /// Only sets the flag. The next UpdateQuizProperties applies the focus and then clears the
        /// flag.
        /// </summary>
        private void _quizMediator_AddNewQuestionRequested(object sender, EventArgs e)
        {
            IsAddingNewQuestion = true;
        }

        private void _quizMediator_SwitchQuizTabRequested(object sender, SwitchQuizTabEventArgs args)
        {
            SwitchQuizTabAndSetFocus(args.QuizTabType);
        }

        /// <summary>
        /// Syncs Questions with the snapshot by index. Existing question objects are updated in
        /// place, surplus ones are removed from the end, and missing ones are created. idChanged is
        /// captured before QuizID is overwritten, because the answer-trimming rule below depends on
        /// whether this is the same quiz. The quiz name, results and graded setters send their
        /// values back to the panel when they differ.
        /// </summary>
        private void UpdateQuizProperties(QuizEventArgs args)
        {
            bool idChanged = QuizID != args.ID;

            QuizID = args.ID;
            QuizName = args.QuizName;
            QuizResults = args.Results;
            QuizGraded = args.Graded;

            // counter advances with i, so after the reuse loop it equals minCount, and newly
            // created questions continue the numbering from there.
            var minCount = Math.Min(Questions.Count, args.Questions.Count);
            var counter = 0;
            for (int i = 0; i < minCount; ++i)
            {
                var newQuestion = args.Questions[i];
                var oldQuestion = Questions[i];
                oldQuestion.SelectedQuestionType = newQuestion.Type;
                oldQuestion.QuestionText = newQuestion.QuestionText;
                oldQuestion.QuestionIndex = counter++;
                oldQuestion.DisplayFeedback = newQuestion.DisplayFeedback;
                oldQuestion.CorrectFeedbackAction = newQuestion.CorrectAction;
                oldQuestion.CorrectFeedback = newQuestion.CorrectFeedback;
                oldQuestion.CorrectUrl = newQuestion.CorrectUrl;
                oldQuestion.CorrectTime = newQuestion.CorrectJumpTime;
                oldQuestion.CorrectMarker = newQuestion.CorrectMarker;
                oldQuestion.CorrectMarkerTime = newQuestion.CorrectMarkerTime;
                oldQuestion.IncorrectFeedbackAction = newQuestion.IncorrectAction;
                oldQuestion.IncorrectFeedback = newQuestion.IncorrectFeedback;
                oldQuestion.IncorrectUrl = newQuestion.IncorrectUrl;
                oldQuestion.IncorrectTime = newQuestion.IncorrectJumpTime;
                oldQuestion.IncorrectMarker = newQuestion.IncorrectMarker;
                oldQuestion.IncorrectMarkerTime = newQuestion.IncorrectMarkerTime;
                // Only true/false questions take IsTrue from the snapshot. Every other question
                // type stores true.
                oldQuestion.IsQuestionTrue = (newQuestion.Type == QuestionType.TrueFalse) ? newQuestion.IsTrue : true;

                // Null answers replace the collection with an empty one, and EnsureAddAnswerItem
                // is then skipped for this question.
                if (newQuestion.Answers == null)
                {
                    oldQuestion.QuestionAnswers = new ObservableCollection<QuestionAnswers>();
                }
                else
                {
                    var minCount2 = Math.Min(newQuestion.Answers.Count, oldQuestion.QuestionAnswers.Count);
                    var counter2 = 0;
                    for (int j = 0; j < minCount2; ++j)
                    {
                        var newAnswer = newQuestion.Answers[j];
                        var oldAnswer = oldQuestion.QuestionAnswers[j];
                        // Reused answer slots always have their add-answer marker cleared, because
                        // they now hold real answers from the snapshot.
                        oldAnswer.IsAddAnswerItem = false;
                        oldAnswer.AnswerText = newAnswer.AnswerText;
                        oldAnswer.IsCorrect = newAnswer.IsCorrect;
                        oldAnswer.AnswerIndex = counter2++;
                    }

                    // When the view holds more answer items than the snapshot, the extras are kept
                    // in two cases and trimmed otherwise. They are kept when there is exactly one
                    // extra, it is the add-answer item, and the count is within GetMaxAnswers.
                    // They are also kept when there are exactly two extras, only the last is the
                    // add-answer item, the quiz ID is unchanged, and the count is within the
                    // maximum. For example, 3 answers with 6 items are trimmed to 3.
                    if (oldQuestion.QuestionAnswers.Count > newQuestion.Answers.Count)
                    {
                        if (oldQuestion.QuestionAnswers.Count == newQuestion.Answers.Count + 1
                            && oldQuestion.QuestionAnswers[oldQuestion.QuestionAnswers.Count-1].IsAddAnswerItem
                            && oldQuestion.QuestionAnswers.Count <= _propertiesPanel.GetMaxAnswers() )
                        {
                            // Do nothing here, we have an extra questions where we have an Add Answer item, and 
                            // we don't need to add another.. until we hit the Max
                        }
                        else if (oldQuestion.QuestionAnswers.Count == newQuestion.Answers.Count + 2 
                                && oldQuestion.QuestionAnswers[oldQuestion.QuestionAnswers.Count - 1].IsAddAnswerItem
                                && !oldQuestion.QuestionAnswers[oldQuestion.QuestionAnswers.Count-2].IsAddAnswerItem
                                && !idChanged == true 
                                && oldQuestion.QuestionAnswers.Count <= _propertiesPanel.GetMaxAnswers())
                        {
                            // Do nothing like above but at the Max
                        }
                        else
                        {
                            // Removes at the first surplus index until the counts match.
                            while (oldQuestion.QuestionAnswers.Count > newQuestion.Answers.Count)
                            {
                                oldQuestion.QuestionAnswers.RemoveAt(newQuestion.Answers.Count);
                            }
                        }
                    }
                    else
                    {
                        // When growing, new answer objects are appended with indices that continue
                        // from the reused ones.
                        for (int j = oldQuestion.QuestionAnswers.Count; j < newQuestion.Answers.Count; ++j)
                        {
                            var newAnswer = newQuestion.Answers[j];
                            var newQuestionAnswers = new QuestionAnswers(_propertiesPanel, oldQuestion, counter2++);
                            newQuestionAnswers.AnswerText = newAnswer.AnswerText;
                            newQuestionAnswers.IsCorrect = newAnswer.IsCorrect;
                            oldQuestion.QuestionAnswers.Add(newQuestionAnswers);
                        }
                    }

                    // Runs for every reused question with a non-null answer list, whichever of the
                    // branches above ran.
                    oldQuestion.EnsureAddAnswerItem();
                    oldQuestion.NotifyAllAnswers();
                }
            }

            // Surplus questions are removed from the end of the collection.
            if (Questions.Count > args.Questions.Count)
            {
                while (Questions.Count > args.Questions.Count)
                {
                    Questions.RemoveAt(args.Questions.Count);
                }
            }
            else
            {
                for (int i = Questions.Count; i < args.Questions.Count; ++i)
                {
                    var newQuestion = args.Questions[i];
                    // New questions also take their collapsed state from the snapshot, while
                    // reused questions keep their own.
                    var oldQuestion = new QuizQuestion(_propertiesPanel, this, counter++);
                    oldQuestion.SelectedQuestionType = newQuestion.Type;
                    oldQuestion.QuestionText = newQuestion.QuestionText;
                    oldQuestion.PanelIsCollapsed = newQuestion.Collapsed;
                    oldQuestion.DisplayFeedback = newQuestion.DisplayFeedback;
                    oldQuestion.CorrectFeedback = newQuestion.CorrectFeedback;
                    oldQuestion.CorrectFeedbackAction = newQuestion.CorrectAction;
                    oldQuestion.CorrectUrl = newQuestion.CorrectUrl;
                    oldQuestion.CorrectTime = newQuestion.CorrectJumpTime;
                    oldQuestion.CorrectMarker = newQuestion.CorrectMarker;
                    oldQuestion.CorrectMarkerTime = newQuestion.CorrectMarkerTime;
                    oldQuestion.IncorrectFeedbackAction = newQuestion.IncorrectAction;
                    oldQuestion.IncorrectFeedback = newQuestion.IncorrectFeedback;
                    oldQuestion.IncorrectUrl = newQuestion.IncorrectUrl;
                    oldQuestion.IncorrectTime = newQuestion.IncorrectJumpTime;
                    oldQuestion.IncorrectMarker = newQuestion.IncorrectMarker;
                    oldQuestion.IncorrectMarkerTime = newQuestion.IncorrectMarkerTime;
                    oldQuestion.IsQuestionTrue = (newQuestion.Type == QuestionType.TrueFalse) ? newQuestion.IsTrue : true;
                    if (newQuestion.Answers == null)
                    {
                        oldQuestion.QuestionAnswers = new ObservableCollection<QuestionAnswers>();
                    }
                    else
                    {
                        var newAnsList = new ObservableCollection<QuestionAnswers>();
                        int counter2 = 0;
                        foreach (var newAnswer in newQuestion.Answers)
                        {
                            var newQuestionAnswer = new QuestionAnswers(_propertiesPanel, oldQuestion, counter2++);
                            newQuestionAnswer.AnswerText = newAnswer.AnswerText;
                            newQuestionAnswer.IsCorrect = newAnswer.IsCorrect;
                            newAnsList.Add(newQuestionAnswer);
                        }

                        oldQuestion.QuestionAnswers = newAnsList;

                        // For a new question, the add-answer handling runs only when answers were
                        // supplied.
                        oldQuestion.EnsureAddAnswerItem();
                    }

                    Questions.Add(oldQuestion);
                }
            }

            // A pending add request focuses the text of the last question in the synced list. The
            // flag is then cleared whether or not a question received focus.
            if (IsAddingNewQuestion && Questions.Count > 0)
            {
                Questions[Questions.Count - 1].IsQuestionTextFocused = true;
            }

            IsAddingNewQuestion = false;

            // Every question, reused or new, is asked to refresh once the sync is finished.
            NotifyAllQuestions();
        }

        /// <summary>
        /// The Questions tab is index 0 and also focuses the quiz name, and Settings is index 1.
        /// Any other value changes no tab, but the panel is still opened.
        /// </summary>
        private void SwitchQuizTabAndSetFocus(QuizTabType quizTabType)
        {
            switch (quizTabType)
            {
                case QuizTabType.Questions:
                    SelectedQuizTabIndex = 0;
                    IsQuizNameFocused = true;
                    break;
                case QuizTabType.Settings:
                    SelectedQuizTabIndex = 1;
                    break;
                default:
                    break;
            }
            _propertiesPanelVisualStateViewModel.IsPanelOpen = true;
        }

        public bool IsAddingNewQuestion
        {
            get { return _IsAddingNewQuestion; }
            set
            {
                SetProperty(ref _IsAddingNewQuestion, value, nameof(IsAddingNewQuestion));
            }
        }
        private bool _IsAddingNewQuestion;

        public int SelectedQuizTabIndex
        {
            get { return _SelectedQuizTabIndex; }
            set
            {
                SetProperty(ref _SelectedQuizTabIndex, value, nameof(SelectedQuizTabIndex));
            }
        }
        private int _SelectedQuizTabIndex;

        public bool IsQuizNameFocused
        {
            get { return _IsQuizNameFocused; }
            set
            {
                SetProperty(ref _IsQuizNameFocused, value, nameof(IsQuizNameFocused));
            }
        }
        private bool _IsQuizNameFocused;

        /// <summary>
        /// Cached in a static field, so the first positive value read by any instance is shared by
        /// all instances afterwards. A zero or negative result is not cached, and the panel is
        /// asked again on the next read. MaxQuizNameLength below caches the same way.
        /// </summary>
        public int MaxAnswers
        {
            get
            {
                if (_MaxAnswers > 0)
                {
                    return _MaxAnswers;
                }
                _MaxAnswers = _propertiesPanel.GetMaxAnswers();
                return _MaxAnswers;
            }
        }
        private static int _MaxAnswers;

        public long QuizID
        {
            get { return _QuizID; }
            set
            {
                SetProperty(ref _QuizID, value, nameof(QuizID));
            }
        }
        private long _QuizID;

        public string QuizName
        {
            get { return _QuizName; }
            set
            {
                if (_QuizName == value)
                {
                    return;
                }

                _QuizName = value;
                _propertiesPanel.SetQuizName(_QuizName);
                OnPropertyChanged("QuizName");
            }
        }
        private string _QuizName;

        public int MaxQuizNameLength
        {
            get
            {
                if (_nMaxQuizNameLength > 0)
                {
                    return _nMaxQuizNameLength;
                }
                _nMaxQuizNameLength = _propertiesPanel.GetMaxQuizTextLength();
                return _nMaxQuizNameLength;
            }
        }
        private static int _nMaxQuizNameLength;

        /// <summary>
        /// Sent to the panel whenever it changes, including when UpdateQuizProperties applies a
        /// snapshot value that differs.
        /// </summary>
        public bool QuizResults
        {
            get { return _QuizResults; }
            set
            {
                if (_QuizResults == value)
                {
                    return;
                }
                _QuizResults = value;
                _propertiesPanel.SetQuizResults(_QuizResults);
                OnPropertyChanged("QuizResults");
            }
        }
        private bool _QuizResults;

        /// <summary>
        /// Besides sending the value, a change re-notifies every question's answers and raises
        /// RadioButtonVisibility, so bindings to those are re-read.
        /// </summary>
        public bool QuizGraded
        {
            get { return _QuizGraded; }
            set
            {
                if (_QuizGraded == value)
                {
                    return;
                }
                _QuizGraded = value;
                _propertiesPanel.SetQuizGraded(_QuizGraded);
                OnPropertyChanged("QuizGraded");
                if (Questions != null)
                {

                    foreach (var question in Questions)
                    {
                        question.NotifyAllAnswers();
                    }
                }
                OnPropertyChanged("RadioButtonVisibility");
            }
        }
        private bool _QuizGraded;

        /// <summary>
        /// Calls UpdateQuestion on each question. It runs after syncing, adding or moving
        /// questions.
        /// </summary>
        public void NotifyAllQuestions()
        {
            foreach (var question in Questions)
            {
                question.UpdateQuestion();
            }
        }

        /// <summary>
        /// Starts as an empty collection, which UpdateQuizProperties then mutates in place.
        /// </summary>
        public ObservableCollection<QuizQuestion> Questions
        {
            get { return _Questions; }
            set
            {
                SetProperty(ref _Questions, value, nameof(Questions));
            }
        }
        private ObservableCollection<QuizQuestion> _Questions = new ObservableCollection<QuizQuestion>();




        public ICommand AddQuestionCommand
        {
            get
            {
                return _AddQuestionCommand ?? (
                    _AddQuestionCommand = new RelayCommand(
                        () =>
                        {
                            AddQuestion();
                        },
                        () => { return true; })
                );
            }
        }
        private ICommand _AddQuestionCommand;

        /// <summary>
        /// Sets the flag before asking the panel to add a question, so the next
        /// UpdateQuizProperties focuses the text of the last question.
        /// </summary>
        protected virtual void AddQuestion()
        {
            IsAddingNewQuestion = true;
            _propertiesPanel.AddQuizQuestion();
            NotifyAllQuestions();
        }

        /// <summary>
        /// Preview is enabled only while at least one question exists. WPF reads this through
        /// PreviewQuizCommand's CanExecute.
        /// </summary>
        protected bool CanPreviewQuiz
        {
            get
            {
                return Questions.Count > 0;
            }
        }

        public ICommand PreviewQuizCommand
        {
            get
            {
                return _PreviewQuizCommand ?? (
                    _PreviewQuizCommand = new RelayCommand(
                        () =>
                        {
                            PreviewQuiz();
                        },
                        () => { return CanPreviewQuiz; })
                );
            }
        }
        private ICommand _PreviewQuizCommand;

        /// <summary>
        /// Preview goes through the editor gate rather than the properties panel.
        /// </summary>
        protected virtual void PreviewQuiz()
        {
            EditorGate.PreviewQuiz();
        }

        /// <summary>
        /// Ignores out-of-range indices and moves to the same position. The move itself is left to
        /// the panel, and Questions is only refreshed here, not reordered. For example, moving 0 to
        /// 2 in a three-question list calls MoveQuestionIndex(0, 2) and then NotifyAllQuestions.
        /// </summary>
        public override void MoveItems(int nOldIndex, int nNewIndex)
        {
            if (nOldIndex < 0 || nOldIndex >= Questions.Count)
            {
                return;
            }
            if (nNewIndex < 0 || nNewIndex >= Questions.Count)
            {
                return;
            }
            if (nOldIndex == nNewIndex)
            {
                return;
            }
            _propertiesPanel.MoveQuestionIndex(nOldIndex, nNewIndex);
            NotifyAllQuestions();
        }



    }
}
