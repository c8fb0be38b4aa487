/*
 * Builds and refreshes the In, Center (During) and Out tabs of a behavior properties panel as
 * lists of BehaviorControlBlockViewModel blocks, merging the settings of every behavior in the
 * view model's BehaviorIdList into one block per setting. On load it generates all three tabs.
 * Later UpdateBehaviorPropertiesEvent args are sorted by tab, and each tab is either rebuilt, when
 * its set of style names changed, or updated in place. Each block merges values object by object
 * through its AlreadyUpdated flag: the first value is taken, and a differing later value turns a
 * combo box to Mixed or a number to the larger value. Start/End method pairs bracket each pass and
 * clear the flags afterwards, while fields keep the style, offset and movement-modifier blocks and
 * the movement types seen, so later passes can toggle their sliders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ParamUI = InteropDependencies.Effects.ParameterUserInterfaceType;
using ParamUnit = InteropDependencies.Effects.ParameterUnitType;
using RenderType = WPFCommonFiles.DataTypes.BehaviorRenderType;
using CharacterOrderType = WPFCommonFiles.DataTypes.BehaviorCharacterOrderType;
using MovementType = WPFCommonFiles.DataTypes.BehaviorMovementType;
using DirectionType = WPFCommonFiles.DataTypes.BehaviorDirectionType;
using WPFPropertiesPanel.ViewModel.Behaviors;
using WPFCommonFiles;
using WPFCommonFiles.Helpers;
using InteropDependencies.Effects;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelBehaviorSection.xaml
    /// </summary>
    public partial class PropertiesPanelBehaviorSection : UserControl
    {
        #region Members
        /// <summary>
        /// Unit suffixes and format strings applied to a block's text box by FormatParameterTextBox
        /// and FormatAttributeTextBox; values show either two decimals or none.
        /// </summary>
        private const string Seconds_Tag = "s";
        private const string Percentage_Tag = "%";
        private const string Degree_Tag = "°";
        private const string Two_Decimal_Places = "{0:F2}";
        private const string Zero_Decimal_Places = "{0:F0}";
        /// <summary>
        /// Raw loop count that means loop forever; UpdateLoopsAttribute maps it to a checked loop
        /// box instead of treating it as a number.
        /// </summary>
        private const double Loop_Forever_Value = -1.0;

        /// <summary>
        /// Movement types seen while merging the In and Out movement blocks, one entry per object
        /// and call with duplicates allowed; ResetInteroplaterModifierSlidersVisibility reads them
        /// to decide which modifier sliders to show. Both lists are cleared at the start of full
        /// generation and of each update pass.
        /// </summary>
        private List<MovementType> _InActiveInterpolaterList = new List<MovementType>();
        private List<MovementType> _OutActiveInterpolaterList = new List<MovementType>();
        /// <summary>
        /// Sub-behavior names per tab as last gathered by GenerateStyleControl, one per behavior id
        /// with duplicates kept; ShouldRefreshTab compares incoming names against them to decide
        /// whether a tab must be rebuilt.
        /// </summary>
        private List<string> _InSubBehaviorNames = new List<string>();
        private List<string> _CenterSubBehaviorNames = new List<string>();
        private List<string> _OutSubBehaviorNames = new List<string>();
        /// <summary>
        /// True when at least one behavior's parent media allows per-character behavior; computed
        /// once per full generation and gates the Type (render type and character order) and offset
        /// blocks.
        /// </summary>
        private bool _ParentMediaAllowsPerTextType;
        /// <summary>
        /// Set by GenerateRenderTypeAndCharacterOrderControl and read by GenerateOffsetControl
        /// later in the same tab's generation, so the Type block must be built before the offset
        /// block; true unless the merged render type is Object.
        /// </summary>
        private bool _ShowOffsetControl;
        /// <summary>
        /// References to blocks created during generation, kept so update passes can reach them
        /// directly; Center has no bounciness, tension or speed blocks, and each field is
        /// overwritten whenever its tab is generated again.
        /// </summary>
        private BehaviorControlBlockViewModel _InStyleVM;
        private BehaviorControlBlockViewModel _CenterStyleVM;
        private BehaviorControlBlockViewModel _OutStyleVM;
        private BehaviorControlBlockViewModel _InOffsetVM;
        private BehaviorControlBlockViewModel _CenterOffsetVM;
        private BehaviorControlBlockViewModel _OutOffsetVM;
        private BehaviorControlBlockViewModel _InBouncinessVM;
        private BehaviorControlBlockViewModel _OutBouncinessVM;
        private BehaviorControlBlockViewModel _InTensionVM;
        private BehaviorControlBlockViewModel _OutTensionVM;
        private BehaviorControlBlockViewModel _InSpeedVM;
        private BehaviorControlBlockViewModel _OutSpeedVM;
        /// <summary>
        /// Taken from DataContext whenever it changes; null when the DataContext is not a
        /// BehaviorSectionViewModel, in which case loading and updating do nothing.
        /// </summary>
        private BehaviorSectionViewModel _behaviorSectionVM;
        #endregion

        #region Methods
        public PropertiesPanelBehaviorSection()
        {
            // Handlers are attached before InitializeComponent, so a DataContext assigned while
            // the XAML loads is still captured.
            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;

            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Without a view model there is nothing to subscribe to or generate.
            if (_behaviorSectionVM == null)
            {
                return;
            }
            // Subscriptions come before generation so refresh and update events raised from here
            // on reach this control.
            _behaviorSectionVM.RefreshTabEvent += OnRefreshTab;
            _behaviorSectionVM.UpdatePropertiesEvent += OnUpdateProperties;

            // StartBlockGeneration must run first because it computes the per-character flag and
            // clears the movement lists that GenerateControls fills; EndBlockGeneration afterwards
            // resets merge flags and revert state across all three tabs.
            StartBlockGeneration();
            _behaviorSectionVM.InTabControlBlocks.ReplaceRange(GenerateControls(SubBehaviorType.In));
            _behaviorSectionVM.DuringTabControlBlocks.ReplaceRange(GenerateControls(SubBehaviorType.Center));
            _behaviorSectionVM.OutTabControlBlocks.ReplaceRange(GenerateControls(SubBehaviorType.Out));

            EndBlockGeneration();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as cast leaves the field null for any other DataContext type.
            _behaviorSectionVM = DataContext as BehaviorSectionViewModel;
        }

        private bool AnyParentMediaAllowPerCharacterBehavior()
        {
            // ORs the answer for each behavior id without short-circuiting, so every id is
            // queried; an empty id list yields false.
            bool anyParentMediaAllowsPerCharacterBehavior = false;
            foreach (var behaviorId in _behaviorSectionVM?.BehaviorIdList)
            {
                anyParentMediaAllowsPerCharacterBehavior |= _behaviorSectionVM.PropertiesPanel.ParentMediaAllowsPerCharacterBehavior(behaviorId);
            }
            return anyParentMediaAllowsPerCharacterBehavior;
        }

        private void OnUpdateProperties(object sender, UpdateBehaviorPropertiesEventArgs e)
        {
            // BeginInvoke queues the update on this control's dispatcher and returns at once, so
            // the blocks are only touched on the UI thread and after the raising code has
            // finished.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                UpdateProperties(e.BehaviorPropertyArgsList);
            }));
        }

        /// <summary>
        /// Applies one batch of property args to all three tabs inside a
        /// StartBlockUpdate/EndBlockUpdate bracket.
        /// </summary>
        [SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Pending: eliminate need for code styling overrides")]
        private void UpdateProperties(List<BehaviorPropertyArgs> behaviorPropertyArgsList)
        {
            // Both null cases leave the panel untouched and skip the Start/End bracket entirely.
            if (behaviorPropertyArgsList == null || _behaviorSectionVM == null)
            {
                return;
            }
            StartBlockUpdate();
            // Each sub-behavior arg is routed to its tab's list by type; a behavior with In,
            // Center and Out parts contributes one entry to each list, and any other type is
            // dropped.
            var inTabArgs = new List<SubBehaviorPropertyArgs>();
            var duringTabArgs = new List<SubBehaviorPropertyArgs>();
            var outTabArgs = new List<SubBehaviorPropertyArgs>();


            foreach (var behavior in behaviorPropertyArgsList)
            {
                foreach (var subBehavior in behavior.SubBehaviorPropertiesList)
                {
                    switch (subBehavior.SubBehaviorType)
                    {
                        case SubBehaviorType.In:
                            inTabArgs.Add(subBehavior);
                            break;
                        case SubBehaviorType.Center:
                            duringTabArgs.Add(subBehavior);
                            break;
                        case SubBehaviorType.Out:
                            outTabArgs.Add(subBehavior);
                            break;
                    }
                }
            }

            // A tab is rebuilt when its set of style names changed, because the blocks
            // GenerateControls builds depend on the style; otherwise the existing blocks are
            // updated in place. Example: stored names [A, B] and incoming [A, A] leave B
            // unmatched, so the tab is rebuilt.
            if (ShouldRefreshTab(inTabArgs, _InStyleVM, _InSubBehaviorNames))
            {
                // Only reached when ShouldRefreshTab returned true, which requires _InStyleVM to
                // be non-null.
                _behaviorSectionVM.RefreshTab(_InStyleVM.SubBehaviorType);
            }
            else
            {
                UpdateTabProperties(_behaviorSectionVM.InTabControlBlocks, inTabArgs);                
            }

            if (ShouldRefreshTab(duringTabArgs, _CenterStyleVM, _CenterSubBehaviorNames))
            {
                _behaviorSectionVM.RefreshTab(_CenterStyleVM.SubBehaviorType);
            }
            else
            {
                UpdateTabProperties(_behaviorSectionVM.DuringTabControlBlocks, duringTabArgs);
            }

            if (ShouldRefreshTab(outTabArgs, _OutStyleVM, _OutSubBehaviorNames))
            {
                _behaviorSectionVM.RefreshTab(_OutStyleVM.SubBehaviorType);
            }
            else
            {
                UpdateTabProperties(_behaviorSectionVM.OutTabControlBlocks, outTabArgs);                
            }
            // Merge flags are cleared and revert state recomputed only after all three tabs are
            // done.
            EndBlockUpdate();
        }

        private void StartBlockGeneration()
        {
            // IsConstructing stays true until EndBlockGeneration, so it covers the generation of
            // all three tabs.
            _behaviorSectionVM.IsConstructing = true;
            // Computed once here and reused by every GenerateControls call until the next full
            // generation, including OnRefreshTab rebuilds.
            _ParentMediaAllowsPerTextType = AnyParentMediaAllowPerCharacterBehavior();
            // Cleared so the movements collected by GenerateMovementControl reflect only this
            // generation.
            _InActiveInterpolaterList.Clear();
            _OutActiveInterpolaterList.Clear();
        }

        private void EndBlockGeneration()
        {
            // Resets AlreadyUpdated on every block of all three tabs so the next merge pass takes
            // its first value fresh rather than comparing it with values from this pass.
            foreach (var blockVM in _behaviorSectionVM.InTabControlBlocks.Concat(_behaviorSectionVM.DuringTabControlBlocks).Concat(_behaviorSectionVM.OutTabControlBlocks))
            {
                blockVM.AlreadyUpdated = false;
            }
            // ForceUIUpdate and UpdateRevertState run after the flags are reset and before
            // IsConstructing is cleared.
            _behaviorSectionVM.PropertiesPanel.ForceUIUpdate();
            _behaviorSectionVM.UpdateRevertState();
            _behaviorSectionVM.IsConstructing = false;
        }

        private void StartBlockUpdate()
        {
            // Revertable is cleared on every block and then ORed back by each merged attribute,
            // parameter or style, so after the pass a block is revertable when any object reported
            // its value as revertable.
            _behaviorSectionVM.IsUpdating = true;
            foreach (var blockVM in _behaviorSectionVM.InTabControlBlocks.Concat(_behaviorSectionVM.DuringTabControlBlocks).Concat(_behaviorSectionVM.OutTabControlBlocks))
            {
                blockVM.Revertable = false;
            }
            // Lists and modifier sliders are reset here; UpdateTabProperties refills the lists
            // from the MovementType attributes and ResetInteroplaterModifierSlidersVisibility then
            // shows only the sliders matching those movements.
            _InActiveInterpolaterList?.Clear();
            _OutActiveInterpolaterList?.Clear();
            // Each modifier block field is null until its tab's edge controls have been generated,
            // hence the checks.
            if (_InBouncinessVM != null)
            {
                _InBouncinessVM.ShowSliderBlock = false;
            }
            if (_InTensionVM != null)
            {
                _InTensionVM.ShowSliderBlock = false;
            }
            if (_InSpeedVM != null)
            {
                _InSpeedVM.ShowSliderBlock = false;
            }
            if (_OutBouncinessVM != null)
            {
                _OutBouncinessVM.ShowSliderBlock = false;
            }
            if (_OutTensionVM != null)
            {
                _OutTensionVM.ShowSliderBlock = false;
            }
            if (_OutSpeedVM != null)
            {
                _OutSpeedVM.ShowSliderBlock = false;
            }
        }

        private void EndBlockUpdate()
        {
            // Same reset as after generation; without it the next update would compare its first
            // object's value with the current one and could show Mixed or the larger number.
            foreach (var blockVM in _behaviorSectionVM.InTabControlBlocks.Concat(_behaviorSectionVM.DuringTabControlBlocks).Concat(_behaviorSectionVM.OutTabControlBlocks))
            {
                blockVM.AlreadyUpdated = false;
            }
            _behaviorSectionVM.UpdateRevertState();
            _behaviorSectionVM.IsUpdating = false;
        }

        /// <summary>
        /// Merges incoming values into an existing tab's blocks in two passes: attribute blocks
        /// first, matched by BehaviorAttributeType, then parameter blocks, matched by
        /// ParameterName. Every block scans all args of the tab, so each object's value goes once
        /// through the block's AlreadyUpdated merge.
        /// </summary>
        private void UpdateTabProperties(WPFCommonFiles.DataTypes.ObservableRangeCollection<BehaviorControlBlockViewModel> blockCollection, List<SubBehaviorPropertyArgs> tabArgs)
        {
            if (blockCollection == null || tabArgs == null)
            {
                return;
            }
            foreach (var blockVM in blockCollection)
            {
                switch (blockVM.BehaviorAttributeType)
                {
                    // Parameter blocks are skipped here and handled by the second loop below.
                    case BehaviorAttributeType.Parameter:
                        break;
                    // The Type block carries both render type and character order: render types of
                    // all objects are merged first, then AlreadyUpdated is reset so the
                    // character-order merge starts fresh with the merged render type already in
                    // place.
                    case BehaviorAttributeType.RenderType:
                        foreach (var subBehavior in tabArgs)
                        {
                            foreach (var attribute in subBehavior.SubBehaviorAttributesList)
                            {
                                if (attribute.BehaviorAttributeType == BehaviorAttributeType.RenderType)
                                {
                                    UpdateRenderTypeAttribute(blockVM, (int)attribute.Value);
                                    blockVM.Revertable |= attribute.IsRevertable;
                                }
                            }
                        }
                        // Without this reset the first character order would be treated as a later
                        // value and compared with the one left from the previous pass.
                        blockVM.AlreadyUpdated = false;
                        foreach (var subBehavior in tabArgs)
                        {
                            foreach (var attribute in subBehavior.SubBehaviorAttributesList)
                            {
                                if (attribute.BehaviorAttributeType == BehaviorAttributeType.CharacterOrder)
                                {
                                    UpdateCharacterOrderAttribute(blockVM, (int)attribute.Value);
                                    blockVM.Revertable |= attribute.IsRevertable;
                                }
                            }
                        }
                        // The offset slider is shown for any merged render type other than Object,
                        // including MixedType.
                        ResetOffsetControlVisibility(blockVM.BehaviorRenderType != RenderType.Object, blockVM.SubBehaviorType);
                        break;
                    // Merging movements also records them in the tab's active list, which then
                    // decides which modifier sliders are shown.
                    case BehaviorAttributeType.MovementType:
                        foreach (var subBehavior in tabArgs)
                        {
                            foreach (var attribute in subBehavior.SubBehaviorAttributesList)
                            {
                                if (attribute.BehaviorAttributeType == BehaviorAttributeType.MovementType)
                                {
                                    UpdateMovementAttribute(blockVM, (int)attribute.Value);
                                    blockVM.Revertable |= attribute.IsRevertable;
                                }
                            }
                        }
                        ResetInteroplaterModifierSlidersVisibility(blockVM.SubBehaviorType);
                        break;
                    case BehaviorAttributeType.LoopsCount:
                        foreach (var subBehavior in tabArgs)
                        {
                            foreach (var attribute in subBehavior.SubBehaviorAttributesList)
                            {
                                if (attribute.BehaviorAttributeType == BehaviorAttributeType.LoopsCount)
                                {
                                    UpdateLoopsAttribute(blockVM, (int)attribute.Value);
                                    blockVM.Revertable |= attribute.IsRevertable;
                                }
                            }
                        }
                        // Stores the merged loop display value as the view model's previous loop
                        // value, as GenerateLoopsControl does after generation.
                        _behaviorSectionVM.PrevLoopDisplayValue = blockVM.Value;
                        break;
                    // Remaining attribute blocks take numeric values merged by
                    // UpdateAttributeValue; for example offsets 0.5 then 1.2 show 1.2.
                    default:
                        foreach (var subBehavior in tabArgs)
                        {
                            foreach (var attribute in subBehavior.SubBehaviorAttributesList)
                            {
                                if (blockVM.BehaviorAttributeType == attribute.BehaviorAttributeType)
                                {
                                    UpdateAttributeValue(blockVM, attribute.Value);
                                    blockVM.Revertable |= attribute.IsRevertable;
                                }
                            }
                        }
                        break;
                }
            }

            // Parameter blocks are matched by name; the names movement and direction go to the
            // combo box handlers and any other name goes to the numeric merge.
            foreach (var blockVM in blockCollection)
            {
                if (blockVM.BehaviorAttributeType == BehaviorAttributeType.Parameter)
                {
                    foreach (var subBehavior in tabArgs)
                    {
                        foreach (var parameter in subBehavior.SubBehaviorParametersList)
                        {
                            if (blockVM.ParameterName == parameter.Name && parameter.Name == "movement")
                            {
                                UpdateMovementParameter(blockVM, parameter.CurrentValue);
                                blockVM.Revertable |= parameter.IsRevertable;
                            }
                            else if (blockVM.ParameterName == parameter.Name && parameter.Name == "direction")
                            {
                                UpdateDirectionParameter(blockVM, parameter.CurrentValue);
                                blockVM.Revertable |= parameter.IsRevertable;
                            }
                            else if (blockVM.ParameterName == parameter.Name)
                            {
                                UpdateParameterValue(blockVM, parameter.CurrentValue);
                                blockVM.Revertable |= parameter.IsRevertable;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares incoming sub-behavior names with the names stored at the last generation as
        /// sets: it returns true when either side has a name the other lacks, so order and
        /// duplicates are ignored. Any null input returns false, which makes the caller update in
        /// place. It also ORs each sub-behavior's IsRevertable into the style block.
        /// </summary>
        private bool ShouldRefreshTab(List<SubBehaviorPropertyArgs> tabArgs, BehaviorControlBlockViewModel styleVM, List<string> previousSubBehaviorNames)
        {
            if (tabArgs == null || styleVM == null || previousSubBehaviorNames == null)
            {
                return false;
            }

            List<string> behaviorStyles = tabArgs.Select(subBehaviorArg => subBehaviorArg.SubBehaviorName).ToList();
            // Symmetric difference: names only in the incoming list united with names only in the
            // stored list. Example: stored [A, A] and incoming [A] give an empty result, so no
            // rebuild.
            IEnumerable<string> subBehaviorNameUnions = behaviorStyles.Except(previousSubBehaviorNames).Union(previousSubBehaviorNames.Except(behaviorStyles));

            foreach (var subBehavior in tabArgs)
            {
                styleVM.Revertable |= subBehavior.IsRevertable;
            }
            return subBehaviorNameUnions.Any();
        }

        /// <summary>
        /// Takes the first value of a pass and marks the block updated; any later differing value
        /// sets MixedType. Example: Object, Object stays Object, while Object followed by another
        /// type becomes MixedType.
        /// </summary>
        private void UpdateRenderTypeAttribute(BehaviorControlBlockViewModel blockVM, int value)
        {
            if (blockVM == null)
            {
                return;
            }
            if (blockVM.AlreadyUpdated && (int)blockVM.BehaviorRenderType != value)
            {
                blockVM.BehaviorRenderType = RenderType.MixedType;
                return;
            }
            blockVM.BehaviorRenderType = (RenderType)value;
            blockVM.AlreadyUpdated = true;
        }

        /// <summary>
        /// Must run after the render type has been merged, since it reads BehaviorRenderType.
        /// </summary>
        private void UpdateCharacterOrderAttribute(BehaviorControlBlockViewModel blockVM, int value)
        {
            if (blockVM == null)
            {
                return;
            }
            // A mixed render type forces the character order to Mixed; for a non-Object render
            // type a later differing character order also makes both parts Mixed, so this call can
            // change the render type as well.
            if (blockVM.BehaviorRenderType == RenderType.MixedType || (blockVM.AlreadyUpdated && blockVM.BehaviorRenderType != RenderType.Object && (int)blockVM.BehaviorCharacterOrderType != value))
            {
                blockVM.BehaviorRenderType = RenderType.MixedType;
                blockVM.BehaviorCharacterOrderType = CharacterOrderType.Mixed;
                return;
            }
            if (blockVM.BehaviorRenderType == RenderType.Object)
            {
                // This object isn't overriding the attribute, so reset it
                blockVM.BehaviorCharacterOrderType = CharacterOrderType.Mixed;
                blockVM.AlreadyUpdated = true;
                return;
            }
            blockVM.BehaviorCharacterOrderType = (CharacterOrderType)value;
            blockVM.AlreadyUpdated = true;
        }
        /// <summary>
        /// Uses the same merge as the movement attribute but does not add to the active movement
        /// lists, so movement parameters never affect modifier slider visibility. Convert.ToInt32
        /// rounds the double to the nearest integer, halves to even.
        /// </summary>
        private void UpdateMovementParameter(BehaviorControlBlockViewModel blockVM, double value)
        {
            if (blockVM == null)
            {
                return;
            }
            UpdateMovement(blockVM, Convert.ToInt32(value));
        }

        /// <summary>
        /// Records the movement in the In or Out list before merging; Center blocks are merged
        /// without being recorded. Each call adds one entry, so a list holds one movement per
        /// object merged.
        /// </summary>
        private void UpdateMovementAttribute(BehaviorControlBlockViewModel blockVM, int value)
        {
            if (blockVM == null || _InActiveInterpolaterList == null || _OutActiveInterpolaterList == null)
            {
                return;
            }
            if (blockVM.SubBehaviorType == SubBehaviorType.In)
            {
                _InActiveInterpolaterList.Add((MovementType)value);
            }
            else if (blockVM.SubBehaviorType == SubBehaviorType.Out)
            {
                _OutActiveInterpolaterList.Add((MovementType)value);
            }
            UpdateMovement(blockVM, value);
        }

        /// <summary>
        /// Shared movement merge: the first value of a pass is taken and marks the block, and any
        /// later value that differs from the one shown switches the block to Mixed.
        /// </summary>
        private void UpdateMovement(BehaviorControlBlockViewModel blockVM, int value)
        {
            if (blockVM.AlreadyUpdated && (int)blockVM.BehaviorMovementType != value)
            {
                blockVM.BehaviorMovementType = MovementType.Mixed;
                return;
            }
            blockVM.BehaviorMovementType = (MovementType)value;
            blockVM.AlreadyUpdated = true;
        }

        /// <summary>
        /// Same first-value-then-Mixed merge for the direction combo box; the double parameter
        /// value is rounded to an integer and cast to the direction enum.
        /// </summary>
        private void UpdateDirectionParameter(BehaviorControlBlockViewModel blockVM, double value)
        {
            if (blockVM == null)
            {
                return;
            }
            var modelDirection = (DirectionType)Convert.ToInt32(value);
            if (blockVM.AlreadyUpdated && blockVM.BehaviorDirectionType != modelDirection)
            {
                blockVM.BehaviorDirectionType = DirectionType.Mixed;
                return;
            }
            blockVM.BehaviorDirectionType = modelDirection;
            blockVM.AlreadyUpdated = true;
        }

        /// <summary>
        /// Merges loop counts into a loop-forever checkbox plus a numeric value. The first object
        /// sets the checkbox to whether its count is -1 and the value to its display value; a later
        /// object whose forever state disagrees sets the checkbox to null, the indeterminate state,
        /// which then stays, and the value keeps the larger display value.
        /// </summary>
        private void UpdateLoopsAttribute(BehaviorControlBlockViewModel blockVM, double value)
        {
            if (blockVM == null)
            {
                return;
            }

            var displayVal = _behaviorSectionVM.ConvertAttributeValueForView(value, blockVM.BehaviorAttributeType);
            // Example: counts 3 then -1; the first call sets IsChecked false, the second sees
            // false with -1 and sets null, and Value keeps the larger of the two display values.
            if (blockVM.AlreadyUpdated)
            {
                if (blockVM.IsChecked == false && value == Loop_Forever_Value)
                {
                    blockVM.IsChecked = null;
                }
                else if (blockVM.IsChecked == true && value != Loop_Forever_Value)
                {
                    blockVM.IsChecked = null;
                }
                blockVM.Value = Math.Max(displayVal, blockVM.Value);
            }
            else
            {
                blockVM.IsChecked = value == Loop_Forever_Value;
                blockVM.Value = displayVal;
                blockVM.AlreadyUpdated = true;
            }
        }

        /// <summary>
        /// Converts the stored attribute value to its display form before merging, so comparison
        /// and maximum are taken on display values.
        /// </summary>
        private void UpdateAttributeValue(BehaviorControlBlockViewModel blockVM, double value)
        {
            if (blockVM == null)
            {
                return;
            }
            var displayVal = _behaviorSectionVM.ConvertAttributeValueForView(value, blockVM.BehaviorAttributeType);
            UpdateValue(blockVM, displayVal);
        }

        /// <summary>
        /// Parameters convert by unit type rather than attribute type; the block's
        /// ParameterUnitType must be set before this call, as GenerateParameterControls does in its
        /// object initializer.
        /// </summary>
        private void UpdateParameterValue(BehaviorControlBlockViewModel blockVM, double value)
        {
            if (blockVM == null)
            {
                return;
            }
            var displayVal = _behaviorSectionVM.ConvertParameterValueForView(value, blockVM.ParameterUnitType);
            UpdateValue(blockVM, displayVal);
        }

        /// <summary>
        /// Numeric merge: the first value of a pass is taken and marks the block, and a later
        /// differing value keeps the larger of the two, so mixed selections show the maximum
        /// instead of a mixed marker. Example: 0.5, 1.2, 0.8 shows 1.2; an equal later value just
        /// sets the same value again.
        /// </summary>
        private void UpdateValue(BehaviorControlBlockViewModel blockVM, double displayVal)
        {
            if (blockVM.AlreadyUpdated && blockVM.Value != displayVal)
            {
                blockVM.Value = Math.Max(displayVal, blockVM.Value);
                return;
            }
            blockVM.Value = displayVal;
            blockVM.AlreadyUpdated = true;
        }

        /// <summary>
        /// Shows or hides the offset slider of the given tab; does nothing when that tab's offset
        /// field is null, which holds until an offset block has been generated for it.
        /// </summary>
        private void ResetOffsetControlVisibility(bool showOffsetControl, SubBehaviorType subBehaviorType)
        {
            BehaviorControlBlockViewModel offsetVM;
            switch (subBehaviorType)
            {
                case SubBehaviorType.In:
                    offsetVM = _InOffsetVM;
                    break;
                case SubBehaviorType.Center:
                    offsetVM = _CenterOffsetVM;
                    break;
                case SubBehaviorType.Out:
                    offsetVM = _OutOffsetVM;
                    break;
                default:
                    offsetVM = null;
                    break;
            }
            if (offsetVM == null)
            {
                return;
            }
            offsetVM.ShowSliderBlock = showOffsetControl;
        }

        /// <summary>
        /// Shows the bounciness slider if any recorded movement is Bounce, the tension slider for
        /// Elastic, and the speed slider for any other movement. Sliders are only turned on here;
        /// hiding comes from StartBlockUpdate or from blocks being created hidden. Center and other
        /// types have no modifier blocks and return early.
        /// </summary>
        private void ResetInteroplaterModifierSlidersVisibility(SubBehaviorType subBehaviorType)
        {
            // The default branch leaves this as a new empty list, but the null block checks below
            // return first.
            List<MovementType> activeInterpolaterList = new List<MovementType>();
            BehaviorControlBlockViewModel bouncinessVM;
            BehaviorControlBlockViewModel tensionVM;
            BehaviorControlBlockViewModel speedVM;
            switch (subBehaviorType)
            {
                case SubBehaviorType.In:
                    bouncinessVM = _InBouncinessVM;
                    tensionVM = _InTensionVM;
                    speedVM = _InSpeedVM;
                    activeInterpolaterList = _InActiveInterpolaterList;
                    break;
                case SubBehaviorType.Out:
                    bouncinessVM = _OutBouncinessVM;
                    tensionVM = _OutTensionVM;
                    speedVM = _OutSpeedVM;
                    activeInterpolaterList = _OutActiveInterpolaterList;
                    break;
                default:
                    bouncinessVM = null;
                    tensionVM = null;
                    speedVM = null;
                    break;
            }
            if (bouncinessVM == null || tensionVM == null || speedVM == null || activeInterpolaterList == null)
            {
                return;
            }
            // Example: movements [Bounce, Elastic] show the bounciness and tension sliders and
            // leave the speed slider as it was.
            foreach (var movement in activeInterpolaterList)
            {
                switch (movement)
                {
                    case MovementType.Bounce:
                        bouncinessVM.ShowSliderBlock = true;
                        break;
                    case MovementType.Elastic:
                        tensionVM.ShowSliderBlock = true;
                        break;
                    default:
                        speedVM.ShowSliderBlock = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds one tab's blocks with GenerateControls, bracketed by IsConstructing; it reuses
        /// the per-character flag from the last full generation instead of recomputing it.
        /// </summary>
        private void OnRefreshTab(object sender, RefreshBehaviorsTabEventArgs e)
        {
            if (_behaviorSectionVM == null)
            {
                return;
            }

            _behaviorSectionVM.IsConstructing = true;
            switch (e.SubBehaviorType)
            {
                case SubBehaviorType.In:
                    _behaviorSectionVM.InTabControlBlocks.ReplaceRange(GenerateControls(e.SubBehaviorType));
                    break;
                case SubBehaviorType.Center:
                    _behaviorSectionVM.DuringTabControlBlocks.ReplaceRange(GenerateControls(e.SubBehaviorType));
                    break;
                case SubBehaviorType.Out:
                    _behaviorSectionVM.OutTabControlBlocks.ReplaceRange(GenerateControls(e.SubBehaviorType));
                    break;
            }
            _behaviorSectionVM.IsConstructing = false;
        }

        /// <summary>
        /// Builds a tab's block list in display order: style first and, when the style is None,
        /// nothing else; then the Type block if per-character behavior is allowed, the movement
        /// block for In and Out, the parameter blocks, and the tab's trailing attribute blocks.
        /// </summary>
        private List<BehaviorControlBlockViewModel> GenerateControls(SubBehaviorType subBehaviorType)
        {
            List<BehaviorControlBlockViewModel> blockList = new List<BehaviorControlBlockViewModel>();
            var noneSelected = GenerateStyleControl(blockList, subBehaviorType);
            // If style is None, do nothing further.
            if (noneSelected)
            {
                return blockList;
            }
            if (_ParentMediaAllowsPerTextType)
            {
                GenerateRenderTypeAndCharacterOrderControl(blockList, subBehaviorType);
            }

            // The center tab does not have options for this.
            if (subBehaviorType != SubBehaviorType.Center)
            {
                GenerateMovementControl(blockList, subBehaviorType);
            }            
            GenerateParameterControls(blockList, subBehaviorType);

            // Center gets loop time, offset, delay and loops; In and Out get speed, bounciness,
            // tension and offset.
            if (subBehaviorType == SubBehaviorType.Center)
            {
                GenerateEndOfPanelCenterTabAttributeControls(blockList);
            }
            
            if (subBehaviorType != SubBehaviorType.Center)
            {
                GenerateEndOfPanelEdgeTabAttributeControls(blockList, subBehaviorType);
            }
            // Runs last because it needs both the movements recorded by the movement block and the
            // modifier blocks assigned by the trailing controls; for Center it returns without
            // changes.
            ResetInteroplaterModifierSlidersVisibility(subBehaviorType);
            return blockList;
        }

        /// <summary>
        /// Chooses format, unit suffix and step size from the parameter's unit: two decimals except
        /// for whole percentages, a 0.01 step for seconds and 1.0 for the other known units.
        /// Distance gets no suffix, and unknown units only get the two-decimal format, with tag and
        /// step left as the block had them.
        /// </summary>
        private void FormatParameterTextBox(BehaviorControlBlockViewModel blockVM)
        {
            switch (blockVM.ParameterUnitType)
            {
                case ParamUnit.Radian:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    blockVM.TextBoxTag = Degree_Tag;
                    blockVM.StepAmount = 1.0;
                    break;
                case ParamUnit.Distance:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    blockVM.StepAmount = 1.0;
                    break;
                case ParamUnit.Percentage:
                    blockVM.TextBoxStringFormat = Zero_Decimal_Places;
                    blockVM.TextBoxTag = Percentage_Tag;
                    blockVM.StepAmount = 1.0;
                    break;
                case ParamUnit.Seconds:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    blockVM.TextBoxTag = Seconds_Tag;
                    blockVM.StepAmount = 0.01;
                    break;
                default:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    break;
            }
        }

        /// <summary>
        /// Keyed by attribute type instead of unit; unlike the parameter version, the default case
        /// also sets a step of 1.0.
        /// </summary>
        private void FormatAttributeTextBox(BehaviorControlBlockViewModel blockVM)
        {
            switch (blockVM.BehaviorAttributeType)
            {
                // Seconds
                case BehaviorAttributeType.LoopTime:
                case BehaviorAttributeType.RandomOffset:
                case BehaviorAttributeType.Delay:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    blockVM.TextBoxTag = Seconds_Tag;
                    blockVM.StepAmount = 0.01;
                    break;
                // No Units
                case BehaviorAttributeType.Tension:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    blockVM.StepAmount = 0.01;
                    break;
                // Percent
                case BehaviorAttributeType.Speed:
                case BehaviorAttributeType.Bounciness:
                    blockVM.TextBoxStringFormat = Zero_Decimal_Places;
                    blockVM.TextBoxTag = Percentage_Tag;
                    blockVM.StepAmount = 1.0;
                    break;
                // No Decimals
                case BehaviorAttributeType.LoopsCount:
                    blockVM.TextBoxStringFormat = Zero_Decimal_Places;
                    blockVM.StepAmount = 1.0;
                    break;
                // Other
                default:
                    blockVM.TextBoxStringFormat = Two_Decimal_Places;
                    blockVM.StepAmount = 1.0;
                    break;
            }
        }

        /// <summary>
        /// Merges the parameter lists of all behavior ids into one list and builds one block per
        /// parameter name: the first occurrence creates the block, with its range taken from that
        /// occurrence, and later occurrences with the same name only merge their values. Interface
        /// types other than the three handled create no block.
        /// </summary>
        [SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Awaiting Careful decoupling")]
        private void GenerateParameterControls(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            BehaviorControlBlockViewModel blockVM;
            // Keyed by parameter name across both loops, so a name first built as a combo box is
            // only updated, not rebuilt, if it later appears as a text value.
            Dictionary<string, BehaviorControlBlockViewModel> blockTracker = new Dictionary<string, BehaviorControlBlockViewModel>();
            List<BehaviorParameterInfo> parameterListForAll = new List<BehaviorParameterInfo>();
            foreach (var behaviorId in _behaviorSectionVM?.BehaviorIdList)
            {
                var parameterListForObject = _behaviorSectionVM?.PropertiesPanel.GetBehaviorParameterInfo(behaviorId, subBehaviorType);
                // The list grows in BehaviorIdList order, each behavior keeping its own parameter
                // order.
                parameterListForAll = parameterListForAll.Concat(parameterListForObject).ToList();
            }

            // Build a new control for each new type of parameter and update the value for those parameters already created.
            // Movement and Direction are handled first, ahead of the text value parameters.
            foreach (var parameter in parameterListForAll)
            {
                switch (parameter.InterfaceType)
                {
                    case ParamUI.ComboBoxDirection:
                        if (blockTracker.TryGetValue(parameter.Name, out blockVM))
                        {
                            UpdateDirectionParameter(blockVM, parameter.CurrentValue);
                        }
                        else
                        {
                            var genericParameterDirectionVM = new BehaviorControlBlockViewModel(subBehaviorType, parameter.Name, _behaviorSectionVM, EffectTypeHelper.BehaviorParameterModelStringToDisplayString(parameter.Name), showCheckBoxBlock: false, showSliderBlock: false, showCombBoxWithFlyoutBlock: true, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider);
                            // Items are populated before the merge sets the selected direction.
                            genericParameterDirectionVM.PopulateDirectionComboBox();
                            UpdateDirectionParameter(genericParameterDirectionVM, parameter.CurrentValue);
                            blockTracker.Add(parameter.Name, genericParameterDirectionVM);
                            blockList.Add(genericParameterDirectionVM);
                        }
                        break;
                    case ParamUI.ComboBoxMovement:
                        if (blockTracker.TryGetValue(parameter.Name, out blockVM))
                        {
                            UpdateMovementParameter(blockVM, parameter.CurrentValue);
                        }
                        else
                        {
                            var movementComboBoxVM = new BehaviorControlBlockViewModel(subBehaviorType, parameter.Name, _behaviorSectionVM, EffectTypeHelper.BehaviorParameterModelStringToDisplayString(parameter.Name), showCheckBoxBlock: false, showSliderBlock: false, showCombBoxWithFlyoutBlock: true, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider);
                            movementComboBoxVM.PopulateMovementComboBox();
                            UpdateMovementParameter(movementComboBoxVM, parameter.CurrentValue);
                            blockTracker.Add(parameter.Name, movementComboBoxVM);
                            blockList.Add(movementComboBoxVM);
                        }
                        break;
                }
            }

            // Second pass so every text-value block follows all combo-box blocks in the list.
            foreach (var parameter in parameterListForAll)
            {
                switch (parameter.InterfaceType)
                {
                    case ParamUI.TextValue:
                        if (blockTracker.TryGetValue(parameter.Name, out blockVM))
                        {
                            UpdateParameterValue(blockVM, parameter.CurrentValue);
                        }
                        else
                        {
                            // The first occurrence's min and max are converted to display units,
                            // matching the values converted by UpdateParameterValue.
                            var paramBlockVM = new BehaviorControlBlockViewModel(subBehaviorType, parameter.Name, _behaviorSectionVM, EffectTypeHelper.BehaviorParameterModelStringToDisplayString(parameter.Name), _behaviorSectionVM.ConvertParameterValueForView(parameter.MinValue, parameter.UnitType), _behaviorSectionVM.ConvertParameterValueForView(parameter.MaxValue, parameter.UnitType), showCheckBoxBlock: false, showSliderBlock: true, showCombBoxWithFlyoutBlock: false, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider)
                            {
                                ParameterUnitType = parameter.UnitType,
                            };

                            UpdateParameterValue(paramBlockVM, parameter.CurrentValue);
                            // Formatting depends on ParameterUnitType, which is why it follows the
                            // initializer.
                            FormatParameterTextBox(paramBlockVM);
                            blockTracker.Add(parameter.Name, paramBlockVM);
                            blockList.Add(paramBlockVM);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the trailing Center blocks in display order; the offset block is only added when
        /// per-character behavior is allowed.
        /// </summary>
        private void GenerateEndOfPanelCenterTabAttributeControls(List<BehaviorControlBlockViewModel> blockList)
        {
            // Loop Time precedes Offset for this tab
            GenerateLoopTimeControl(blockList);
            if (_ParentMediaAllowsPerTextType)
            {
                GenerateOffsetControl(blockList, SubBehaviorType.Center);
            }
            GenerateDelayControl(blockList);
            GenerateLoopsControl(blockList);
        }

        /// <summary>
        /// Speed, bounciness and tension are always created for In and Out but start hidden; their
        /// visibility is decided afterwards by ResetInteroplaterModifierSlidersVisibility.
        /// </summary>
        private void GenerateEndOfPanelEdgeTabAttributeControls(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            // Speed is at the top of the In and Out tabs
            GenerateSpeedControl(blockList, subBehaviorType);
            GenerateBouncinessControl(blockList, subBehaviorType);
            GenerateTensionControl(blockList, subBehaviorType);
            if (_ParentMediaAllowsPerTextType)
            {
                GenerateOffsetControl(blockList, subBehaviorType);
            }
        }

        /// <summary>
        /// Builds the Style combo block and reports whether the tab's style is None. A null list
        /// counts as None, so GenerateControls stops at once. Each behavior id contributes one
        /// name, and the full list, duplicates included, is stored for ShouldRefreshTab before it
        /// is deduplicated here.
        /// </summary>
        private bool GenerateStyleControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return true;
            }
            BehaviorControlBlockViewModel styleVM = new BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.Style, _behaviorSectionVM, WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Style, showCheckBoxBlock: false, showSliderBlock: false, showCombBoxWithFlyoutBlock: true, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider);
            styleVM.PopulateStyleComboBox();
            List<string> subBehaviorNames = new List<string>();
            foreach (var behaviorId in _behaviorSectionVM.BehaviorIdList)
            {
                subBehaviorNames.Add(_behaviorSectionVM.PropertiesPanel.GetSubBehaviorName(behaviorId, subBehaviorType));
            }
            SetSubBehaviorNames(subBehaviorNames, subBehaviorType);

            // Union of a list with itself removes duplicates and keeps first-seen order; more than
            // one distinct name shows Mixed. Example: [A, A] becomes [A] and shows A, while [A, B]
            // shows Mixed.
            subBehaviorNames = subBehaviorNames.Union(subBehaviorNames).ToList();
            var noneSelected = false;
            if (subBehaviorNames.Count > 1)
            {
                styleVM.BehaviorStyleType = WPFCommonFiles.DataTypes.BehaviorStyleType.Mixed;
            }
            else
            {
                styleVM.BehaviorStyleType = EffectTypeHelper.BehaviorStyleModelStringToStyleType(subBehaviorNames.First());
                // Only a single shared name can mean None; a mix that includes it still gets the
                // remaining controls.
                noneSelected = subBehaviorNames.First() == NeverTranslateNS.NeverTranslateClass.NeverTranslate("none");
            }
            blockList.Add(styleVM);

            // Stored so UpdateProperties can pass it to ShouldRefreshTab and read its
            // SubBehaviorType.
            AssignStyleVMMember(styleVM, subBehaviorType);

            return noneSelected;
        }

        /// <summary>
        /// Merges the render types of all behaviors, then resets AlreadyUpdated and merges
        /// character orders, the same two-step order used by UpdateTabProperties.
        /// </summary>
        private void GenerateRenderTypeAndCharacterOrderControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return;
            }
            var renderTypeNCharacterOrderVM = new BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.RenderType, _behaviorSectionVM, WPFElementsRes.Properties.Resources.IDS_Type, showCheckBoxBlock: false, showSliderBlock: false, showCombBoxWithFlyoutBlock: true, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider);
            renderTypeNCharacterOrderVM.PopulateTypeAndCharacterOrderComboBox();
            foreach (var behaviorId in _behaviorSectionVM.BehaviorIdList)
            {
                UpdateRenderTypeAttribute(renderTypeNCharacterOrderVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.RenderType));
            }
            renderTypeNCharacterOrderVM.AlreadyUpdated = false;
            foreach (var behaviorId in _behaviorSectionVM.BehaviorIdList)
            {
                UpdateCharacterOrderAttribute(renderTypeNCharacterOrderVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.CharacterOrder));
            }
            // Read by GenerateOffsetControl later in the same GenerateControls call to decide
            // whether the offset slider starts visible.
            _ShowOffsetControl = renderTypeNCharacterOrderVM.BehaviorRenderType != RenderType.Object;
            blockList.Add(renderTypeNCharacterOrderVM);
        }

        /// <summary>
        /// Loop time exists only on the Center tab; the 0.1 to 5.0 range goes to the block as is,
        /// without the unit conversion applied to parameter ranges.
        /// </summary>
        private void GenerateLoopTimeControl(List<BehaviorControlBlockViewModel> blockList)
        {
            if (blockList == null)
            {
                return;
            }
            const double minValue = 0.1;
            const double maxValue = 5.0;
            BehaviorControlBlockViewModel loopTimeVM = new BehaviorControlBlockViewModel(SubBehaviorType.Center, BehaviorAttributeType.LoopTime, _behaviorSectionVM, WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_LoopTime, minValue, maxValue, showCheckBoxBlock: false, showSliderBlock: true, showCombBoxWithFlyoutBlock: false, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider);
            foreach (var behaviorId in _behaviorSectionVM.BehaviorIdList)
            {
                UpdateAttributeValue(loopTimeVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(behaviorId, SubBehaviorType.Center, BehaviorAttributeType.LoopTime));
            }
            FormatAttributeTextBox(loopTimeVM);
            blockList.Add(loopTimeVM);
        }

        /// <summary>
        /// Range 0 to 2, formatted as seconds; the slider starts visible only when
        /// _ShowOffsetControl is true, and update passes can change that through
        /// ResetOffsetControlVisibility.
        /// </summary>
        private void GenerateOffsetControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return;
            }
            const double minValue = 0.0;
            const double maxValue = 2.0;
            BehaviorControlBlockViewModel offsetVM = new BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.RandomOffset, _behaviorSectionVM, WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Offset, minValue, maxValue, showCheckBoxBlock: false, showSliderBlock: _ShowOffsetControl, showCombBoxWithFlyoutBlock: false, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider);
            foreach (var behaviorId in _behaviorSectionVM.BehaviorIdList)
            {
                UpdateAttributeValue(offsetVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.RandomOffset));
            }
            FormatAttributeTextBox(offsetVM);

            AssignOffsetVMMember(offsetVM, subBehaviorType);

            blockList.Add(offsetVM);
        }

        /// <summary>
        /// Range 1 to 10, created hidden; the field assignment is what lets StartBlockUpdate and
        /// the visibility reset reach it.
        /// </summary>
        private void GenerateTensionControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return;
            }
            const double minValue = 1.0;
            const double maxValue = 10.0;
            BehaviorControlBlockViewModel tensionVM = new BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.Tension, _behaviorSectionVM, WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Tension, minValue, maxValue, showCheckBoxBlock: false, showSliderBlock: false, showCombBoxWithFlyoutBlock: false, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider);
            foreach (var behaviorId in _behaviorSectionVM.BehaviorIdList)
            {
                UpdateAttributeValue(tensionVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.Tension));
            }
            FormatAttributeTextBox(tensionVM);

            AssignTensionVMMember(tensionVM, subBehaviorType);

            blockList.Add(tensionVM);
        }

        /// <summary>
        /// Range 1 to 95 shown as a whole percentage; created hidden like tension.
        /// </summary>
        private void GenerateBouncinessControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return;
            }
            const double minValue = 1.0;
            const double maxValue = 95.0;
            BehaviorControlBlockViewModel bouncinessVM = new BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.Bounciness, _behaviorSectionVM, WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Bounce, minValue, maxValue, showCheckBoxBlock: false, showSliderBlock: false, showCombBoxWithFlyoutBlock: false, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider);
            foreach (var behaviorId in _behaviorSectionVM.BehaviorIdList)
            {
                UpdateAttributeValue(bouncinessVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.Bounciness));
            }
            FormatAttributeTextBox(bouncinessVM);

            AssignBouncinessVMMember(bouncinessVM, subBehaviorType);

            blockList.Add(bouncinessVM);
        }

       /// <summary>
       /// Every behavior's movement is merged and recorded in the tab's active list, which
       /// GenerateControls later uses for slider visibility.
       /// </summary>
       private void GenerateMovementControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return;
            }

            BehaviorControlBlockViewModel movementVM = new BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.MovementType, _behaviorSectionVM, WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Movement, showCheckBoxBlock: false, showSliderBlock: false, showCombBoxWithFlyoutBlock: true, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider);
            movementVM.PopulateMovementComboBox();
            foreach (var behaviorId in _behaviorSectionVM.BehaviorIdList)
            {
                UpdateMovementAttribute(movementVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.MovementType));
            }

            blockList.Add(movementVM);
        }

        /// <summary>
        /// Center-only delay with a 0 to 4 range in seconds.
        /// </summary>
        private void GenerateDelayControl(List<BehaviorControlBlockViewModel> blockList)
        {
            if (blockList == null)
            {
                return;
            }
            const double minValue = 0;
            const double maxValue = 4;
            BehaviorControlBlockViewModel delayVM = new BehaviorControlBlockViewModel(SubBehaviorType.Center, BehaviorAttributeType.Delay, _behaviorSectionVM, WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Delay, minValue, maxValue, showCheckBoxBlock: false, showSliderBlock: true, showCombBoxWithFlyoutBlock: false, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider);
            foreach (var behaviorId in _behaviorSectionVM.BehaviorIdList)
            {
                UpdateAttributeValue(delayVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(behaviorId, SubBehaviorType.Center, BehaviorAttributeType.Delay));
            }
            FormatAttributeTextBox(delayVM);

            blockList.Add(delayVM);
        }

        /// <summary>
        /// The only block with both a checkbox and a slider: the checkbox reflects loop forever, -1
        /// in the stored counts, and the slider covers 0 to 10.
        /// </summary>
        private void GenerateLoopsControl(List<BehaviorControlBlockViewModel> blockList)
        {
            if (blockList == null)
            {
                return;
            }
            const double minValue = 0;
            const double maxValue = 10;
            BehaviorControlBlockViewModel loopsVM = new BehaviorControlBlockViewModel(SubBehaviorType.Center, BehaviorAttributeType.LoopsCount, _behaviorSectionVM, WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Loops, minValue, maxValue, showCheckBoxBlock: true, showSliderBlock: true, showCombBoxWithFlyoutBlock: false, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider);
            foreach (var behaviorId in _behaviorSectionVM.BehaviorIdList)
            {
                UpdateLoopsAttribute(loopsVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(behaviorId, SubBehaviorType.Center, BehaviorAttributeType.LoopsCount));
            }
            // Records the merged display value as the view model's previous loop value;
            // UpdateTabProperties does the same after each update of this block.
            _behaviorSectionVM.PrevLoopDisplayValue = loopsVM.Value;
            FormatAttributeTextBox(loopsVM);
            blockList.Add(loopsVM);
        }

        /// <summary>
        /// Range 0 to 100 as whole percentages, hidden until a movement other than Bounce or
        /// Elastic is recorded.
        /// </summary>
        private void GenerateSpeedControl(List<BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
        {
            if (blockList == null)
            {
                return;
            }
            const double minValue = 0.0;
            const double maxValue = 100.0;
            BehaviorControlBlockViewModel speedVM = new BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.Speed, _behaviorSectionVM, WPFElementsRes.Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Speed, minValue, maxValue, showCheckBoxBlock: false, showSliderBlock: false, showCombBoxWithFlyoutBlock: false, _behaviorSectionVM.HistoryFreezer, _behaviorSectionVM.ProjectEditRateProvider, _behaviorSectionVM.GetPropertySetterProvider);
            foreach (var behaviorId in _behaviorSectionVM.BehaviorIdList)
            {
                UpdateAttributeValue(speedVM, _behaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(behaviorId, subBehaviorType, BehaviorAttributeType.Speed));
            }
            FormatAttributeTextBox(speedVM);

            AssignSpeedVMMember(speedVM, subBehaviorType);

            blockList.Add(speedVM);
        }

        /// <summary>
        /// Style and offset blocks are kept for all three tabs; other sub-behavior types leave
        /// every field unchanged.
        /// </summary>
        private void AssignStyleVMMember(BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
        {
            switch (subBehaviorType)
            {
                case SubBehaviorType.In:
                    _InStyleVM = blockVM;
                    break;
                case SubBehaviorType.Center:
                    _CenterStyleVM = blockVM;
                    break;
                case SubBehaviorType.Out:
                    _OutStyleVM = blockVM;
                    break;
            }
        }

        private void AssignOffsetVMMember(BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
        {
            switch (subBehaviorType)
            {
                case SubBehaviorType.In:
                    _InOffsetVM = blockVM;
                    break;
                case SubBehaviorType.Center:
                    _CenterOffsetVM = blockVM;
                    break;
                case SubBehaviorType.Out:
                    _OutOffsetVM = blockVM;
                    break;
            }
        }

        /// <summary>
        /// Bounciness, tension and speed blocks are only kept for In and Out; a Center block leaves
        /// the fields unchanged.
        /// </summary>
        private void AssignBouncinessVMMember(BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
        {
            switch (subBehaviorType)
            {
                case SubBehaviorType.In:
                    _InBouncinessVM = blockVM;
                    break;
                case SubBehaviorType.Out:
                    _OutBouncinessVM = blockVM;
                    break;
            }
        }

        private void AssignTensionVMMember(BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
        {
            switch (subBehaviorType)
            {
                case SubBehaviorType.In:
                    _InTensionVM = blockVM;
                    break;
                case SubBehaviorType.Out:
                    _OutTensionVM = blockVM;
                    break;
            }
        }

        private void AssignSpeedVMMember(BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
        {
            switch (subBehaviorType)
            {
                case SubBehaviorType.In:
                    _InSpeedVM = blockVM;
                    break;
                case SubBehaviorType.Out:
                    _OutSpeedVM = blockVM;
                    break;
            }
        }

        /// <summary>
        /// Stores the list reference itself; GenerateStyleControl then assigns a new deduplicated
        /// list to its local variable, so the stored list keeps duplicates.
        /// </summary>
        private void SetSubBehaviorNames(List<string> subBehaviorNames, SubBehaviorType subBehaviorType)
        {
            switch (subBehaviorType)
            {
                case SubBehaviorType.In:
                    _InSubBehaviorNames = subBehaviorNames;
                    break;
                case SubBehaviorType.Center:
                    _CenterSubBehaviorNames = subBehaviorNames;
                    break;
                case SubBehaviorType.Out:
                    _OutSubBehaviorNames = subBehaviorNames;
                    break;
            }
        }
        #endregion
    }
}
