/*
 * Backs one row of a behavior section in the properties panel: a slider, a check box or a two-tier
 * combo box flyout that edits one animation attribute or custom parameter. Every edit is fanned
 * out to each behavior id in the owning BehaviorSectionViewModel through its PropertiesPanel.
 * Slider changes go through Value, then SetValues, then SetParameterValue or SetAttributeValue,
 * which convert view units to model units. Flyout choices go through the enum setters, which
 * rebuild the header text and push the enum as a number. One of the Populate methods must fill
 * FirstTierItems first, since the header and flyout revert do nothing while the collection is
 * empty. Writes are skipped while the section is constructing or updating. Undo history is
 * bracketed either per write or by the focus-driven StartControlEdit/EndControlEdit pair this
 * class exposes.
 */
using InteropDependencies;
using InteropDependencies.Effects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using WPFCommonFiles.AttachedProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.ViewModel.Behaviors
{
    /// <summary>
    /// One instance exists per control row. It is also its own IHistoryFreezer, so a focused
    /// control can open one history edit that spans many value writes. Calls are forwarded to the
    /// injected freezer, and a flag is kept that stops SetValues from opening nested edits.
    /// </summary>
    public class BehaviorControlBlockViewModel : ViewModelBase, IHistoryFreezerProvider, IHistoryFreezer
    {
        /// <summary>
        /// Sentinel stored in the Loops attribute. The check box writes it, and SetAttributeValue
        /// reads it back to leave a forever-looping behavior untouched by slider changes.
        /// </summary>
        private const double Loop_Forever_Value = -1;
        /// <summary>
        /// Min_Duration and Max_Duration bound the span that DurationInPercent values are mapped
        /// onto in SetAttributeValue; 100 percent maps to Min_Duration and 0 percent to
        /// Max_Duration.
        /// </summary>
        private const double Max_Duration = 6.0;
        private const double Min_Duration = 0.0;

        /// <summary>
        /// The backend default getters are compared against this value; a match means there is no
        /// default, and the revert for that behavior is skipped.
        /// </summary>
        private const double Default_Not_Set = -2.0;

        private string _ControlName = string.Empty;
        private readonly BehaviorSectionViewModel _BehaviorSectionVM; // Hold a reference to the section for updates
        /// <summary>
        /// Injected freezer that receives every StartControlEdit/EndControlEdit pair, whether it
        /// comes from SetValues, SetBehaviorStyle or the focus-driven calls forwarded by this
        /// class.
        /// </summary>
        private readonly IHistoryFreezer _historyFreezer;
        /// <summary>
        /// Its EditRate scales Offset, Delay and DurationInPercent values before they are written.
        /// These are treated as time units in the view and as rate-multiplied units in the backend.
        /// </summary>
        private readonly IProjectEditRateProvider _projectEditRateProvider;
        /// <summary>
        /// Asked for the Effect property setter on every custom parameter write in
        /// SetParameterValue.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private double _MinValue;
        private double _MaxValue;
        private double _Value;
        private bool _Revertable;
        private bool _ShowSliderBlock;
        /// <summary>
        /// Starts false, so SliderBlockEnabled starts true and slider edits are allowed until the
        /// box is checked.
        /// </summary>
        private bool? _IsChecked = false;
        private bool _ShowCheckBoxBlock;
        private bool _ShowComboBoxWithFlyoutBlock;
        /// <summary>
        /// While false, SetValues drops every write; IsChecked clears it whenever the check box is
        /// fully checked.
        /// </summary>
        private bool _SliderBlockEnabled = true;
        private List<string> _ComboBoxList = new List<string>();
        /// <summary>
        /// Each enum field defaults to its none-like value. UpdateComboBoxFlyoutHeader and the
        /// flyout items use these values to tell which kind of flyout is active.
        /// </summary>
        private BehaviorStyleType _BehaviorStyleType = BehaviorStyleType.NoStyleType;
        private string _ComboBoxFlyoutHeader = string.Empty;
        private BehaviorRenderType _BehaviorRenderType;
        private BehaviorCharacterOrderType _BehaviorCharacterOrderType;
        private BehaviorMovementType _BehaviorMovementType = BehaviorMovementType.NoMovement;
        private BehaviorDirectionType _BehaviorDirectionType = BehaviorDirectionType.Default;
        private ICommand _RevertValueCommand;
        private ICommand _RevertComboFlyoutCommand;
        /// <summary>
        /// Chooses the view-to-model conversion in SetParameterValue: Percentage is divided by 100,
        /// Angle is turned from degrees to radians, and anything else is passed as is.
        /// </summary>
        public ParameterUnitType ParameterUnitType { get; set; } = ParameterUnitType.None;
        /// <summary>
        /// Also used by ValuesCloseEnough, so changing the format also changes which Value
        /// assignments count as no change.
        /// </summary>
        public string TextBoxStringFormat { get; set; } = NeverTranslateNS.NeverTranslateClass.NeverTranslate("{0}");
        public bool AlreadyUpdated { get; set; }

        /// <summary>
        /// These four overloads only fill in the gaps for the main constructor. Overloads without a
        /// range pass 0 for both MinValue and MaxValue. Overloads taking an attribute type pass an
        /// empty ParameterName. Overloads taking a parameter name pass BehaviorAttributeType.None,
        /// which the rest of the class reads as a custom parameter.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType, BehaviorSectionViewModel behaviorSectionVM, string name,
                             bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock, IHistoryFreezer historyFreezer, IProjectEditRateProvider projectEditRateProvider,
                             IGetPropertySetterProvider getPropertySetterProvider) :
            this(subBehaviorType, behaviorAttributeType, string.Empty, behaviorSectionVM, name, 0, 0, showCheckBoxBlock, showSliderBlock, showCombBoxWithFlyoutBlock, historyFreezer, projectEditRateProvider, getPropertySetterProvider) { }

        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType, BehaviorSectionViewModel behaviorSectionVM, string name, double minValue, double maxValue,
                             bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock, IHistoryFreezer historyFreezer, IProjectEditRateProvider projectEditRateProvider,
                             IGetPropertySetterProvider getPropertySetterProvider) :
            this(subBehaviorType, behaviorAttributeType, string.Empty, behaviorSectionVM, name, minValue, maxValue, showCheckBoxBlock, showSliderBlock, showCombBoxWithFlyoutBlock, historyFreezer, projectEditRateProvider, getPropertySetterProvider) { }

        /// <summary>
        /// Any block built through this overload or the next one is treated as a custom parameter,
        /// so its writes go through SetParameterValue and are keyed by parameterName.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, string parameterName, BehaviorSectionViewModel behaviorSectionVM, string name,
                                             bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock, IHistoryFreezer historyFreezer, IProjectEditRateProvider projectEditRateProvider,
                                             IGetPropertySetterProvider getPropertySetterProvider) :
            this(subBehaviorType, BehaviorAttributeType.None, parameterName, behaviorSectionVM, name, 0, 0, showCheckBoxBlock, showSliderBlock, showCombBoxWithFlyoutBlock, historyFreezer, projectEditRateProvider, getPropertySetterProvider) { }

        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, string parameterName, BehaviorSectionViewModel behaviorSectionVM, string name, double minValue, double maxValue,
                                             bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock, IHistoryFreezer historyFreezer, IProjectEditRateProvider projectEditRateProvider,
                                             IGetPropertySetterProvider getPropertySetterProvider) :
            this(subBehaviorType, BehaviorAttributeType.None, parameterName, behaviorSectionVM, name, minValue, maxValue, showCheckBoxBlock, showSliderBlock, showCombBoxWithFlyoutBlock, historyFreezer, projectEditRateProvider, getPropertySetterProvider) { }

        /// <summary>
        /// The assignment order matters for LoadToolTip, which runs last and reads
        /// BehaviorAttributeType, SubBehaviorType and ParameterName. FirstTierItems starts empty,
        /// so flyout header and revert logic stay inert until a Populate method is called.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType, string parameterName, BehaviorSectionViewModel behaviorSectionVM, string name, double minValue, double maxValue,
                                             bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock, IHistoryFreezer historyFreezer, IProjectEditRateProvider projectEditRateProvider,
                                             IGetPropertySetterProvider getPropertySetterProvider)
        {
            _historyFreezer = historyFreezer;
            SubBehaviorType = subBehaviorType; // animate out, animate in, or animate during
            BehaviorAttributeType = behaviorAttributeType; // e.g. movement type, for enumeration of the passed in type
            ParameterName = parameterName;
            _BehaviorSectionVM = behaviorSectionVM;
            ControlName = name;
            MinValue = minValue;
            MaxValue = maxValue;
            ShowCheckBoxBlock = showCheckBoxBlock;
            ShowSliderBlock = showSliderBlock;
            ShowComboBoxWithFlyoutBlock = showCombBoxWithFlyoutBlock;
            FirstTierItems = new ObservableCollection<FirstTierComboBoxFlyoutItem>();
            // Snap-to-tick is turned on only for the Loops attribute, which takes whole loop
            // counts.
            EnableSnapToTick = (behaviorAttributeType == BehaviorAttributeType.Loops);
            _projectEditRateProvider = projectEditRateProvider;
            _getPropertySetterProvider = getPropertySetterProvider;
            // Must run after the type and parameter fields are set, because the tool tip is chosen
            // from them and is not recomputed later.
            LoadToolTip();
        }

        public string ParameterName { get; set; }
        public string TextBoxTag { get; set; }
        public string ToolTip { get; private set; }
        public SubBehaviorType SubBehaviorType { get; set; }
        public BehaviorAttributeType BehaviorAttributeType { get; set; }

        public bool EnableSnapToTick { get; set; }
        public double StepAmount { get; set; }
        /// <summary>
        /// Ten times the normal step; for example, a StepAmount of 0.5 gives a shift-step of 5.
        /// </summary>
        public double ShiftStepAmount { get { return 10.0 * StepAmount; } }

        public double MinValue
        {
            get { return _MinValue; }
            set { SetProperty(ref _MinValue, value); }
        }

        public double MaxValue
        {
            get { return _MaxValue; }
            set { SetProperty(ref _MaxValue, value); }
        }

        /// <summary>
        /// Compare value formatted into a string with the current string format, as the data bindings
        /// do not always allow expected string value.
        /// </summary>
        /// <returns>True if close enough, compares format strings.</returns>
        private bool ValuesCloseEnough(double value1, double value2)
        {
            // For example, with TextBoxStringFormat set to "{0:F1}", 1.04 and 1.0 both format as
            // "1.0". The values count as equal, and the Value setter skips the write.
            var formattedString = string.Format(TextBoxStringFormat, value1);
            var value2FormattedString = string.Format(TextBoxStringFormat, value2);
            return formattedString == value2FormattedString;
        }

        public double Value
        {
            get { return _Value; }
            set
            {
                // Equality is judged by the displayed text rather than raw doubles. Values that
                // round to the same text cause no backend write and no change notification.
                if (ValuesCloseEnough(_Value, value))
                {
                    return;
                }

                _Value = value;
                // The backend write uses the block's own attribute type. SetValues may still drop
                // it while the section is constructing or updating, or while the slider is
                // disabled, but _Value and the notification below are updated in any case.
                SetValues(_Value, BehaviorAttributeType);
                OnPropertyChanged(nameof(Value));
            }
        }

        public bool Revertable
        {
            get { return _Revertable; }
            set { SetProperty(ref _Revertable, value); }
        }

        public string ControlName
        {
            get { return _ControlName; }
            set { SetProperty(ref _ControlName, value); }
        }

        public bool? IsChecked
        {
            get { return _IsChecked; }
            set
            {
                // A bool? is used, so null is a distinct state from false. Going from null to
                // false, or back, still counts as a change.
                if (_IsChecked != value)
                {
                    _IsChecked = value;
                    // The slider is disabled only when the box is fully checked; false or null
                    // leave it enabled.
                    SliderBlockEnabled = (_IsChecked != true);

                    // Changes that come in while the section is being built or refreshed from the
                    // model only update local state, so that loading does not write back to the
                    // backend.
                    if (!(_BehaviorSectionVM.IsConstructing || _BehaviorSectionVM.IsUpdating))
                    {
                        foreach (ObjectId behaviorId in _BehaviorSectionVM.BehaviorIdList)
                        {
                            // Checking always writes the forever sentinel to the AnimateDuring
                            // Loops attribute, whatever this block's own SubBehaviorType is.
                            // Unchecking restores the current slider Value. This is written
                            // directly, not through SetValues, so no history bracket is opened
                            // here.
                            if (_IsChecked == true)
                            {
                                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType.SubBehaviorAnimateDuring, BehaviorAttributeType.Loops, Loop_Forever_Value);
                            }
                            else
                            {
                                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType.SubBehaviorAnimateDuring, BehaviorAttributeType.Loops, Value);
                            }
                        }
                    }

                    OnPropertyChanged(nameof(IsChecked));
                }
            }
        }

        public bool ShowSliderBlock
        {
            get { return _ShowSliderBlock; }
            set
            {
                // Any change to one visibility flag also raises notifications for the other two.
                // Bindings that read all three are refreshed together. Only a real change, as
                // reported by SetProperty, triggers this.
                if (SetProperty(ref _ShowSliderBlock, value))
                {
                    OnPropertyChanged(nameof(ShowCheckBoxBlock));
                    OnPropertyChanged(nameof(ShowComboBoxWithFlyoutBlock));
                }
            }
        }

        public bool SliderBlockEnabled
        {
            get { return _SliderBlockEnabled; }
            set { SetProperty(ref _SliderBlockEnabled, value); }
        }

        public bool ShowCheckBoxBlock
        {
            get { return _ShowCheckBoxBlock; }
            set
            {
                if (SetProperty(ref _ShowCheckBoxBlock, value))
                {
                    OnPropertyChanged(nameof(ShowSliderBlock));
                    OnPropertyChanged(nameof(ShowComboBoxWithFlyoutBlock));
                }
            }
        }

        public bool ShowComboBoxWithFlyoutBlock
        {
            get { return _ShowComboBoxWithFlyoutBlock; }
            set
            {
                if (SetProperty(ref _ShowComboBoxWithFlyoutBlock, value))
                {
                    OnPropertyChanged(nameof(ShowCheckBoxBlock));
                    OnPropertyChanged(nameof(ShowSliderBlock));
                }
            }
        }

        public List<string> ComboBoxList
        {
            get { return _ComboBoxList; }
            set { SetProperty(ref _ComboBoxList, value); }
        }

        public BehaviorStyleType BehaviorStyleType
        {
            get { return _BehaviorStyleType; }
            set
            {
                // Assigning NoStyleType never returns early, even when it is already current. Only
                // a repeat of a real style is ignored.
                if (_BehaviorStyleType == value && value != BehaviorStyleType.NoStyleType)
                {
                    // Only return when the values are the same, and it's not setting the unknown value.
                    return;
                }

                // While the section is constructing or updating, the style is only stored and
                // shown in the header. It is not pushed to the backend.
                if (_BehaviorSectionVM.IsConstructing || _BehaviorSectionVM.IsUpdating)
                {
                    _BehaviorStyleType = value;
                    UpdateComboBoxFlyoutHeader();
                    return;
                }

                _BehaviorStyleType = value;
                // In the normal path NoStyleType is stored but never pushed. Only real styles
                // reach SetBehaviorStyle, which refreshes the section tab for TypeStyle blocks.
                if (_BehaviorStyleType != BehaviorStyleType.NoStyleType)
                {
                    SetBehaviorStyle(_BehaviorStyleType);
                }
            }
        }

        public string ComboBoxFlyoutHeader
        {
            get { return _ComboBoxFlyoutHeader; }
            set { SetProperty(ref _ComboBoxFlyoutHeader, value); }
        }

        public BehaviorRenderType BehaviorRenderType
        {
            get { return _BehaviorRenderType; }
            set
            {
                if (_BehaviorRenderType == value)
                {
                    return;
                }

                _BehaviorRenderType = value;

                // Choosing All clears the character order first. That setter updates the header,
                // and because NoOrder is not pushed, only the render type below is written.
                if (_BehaviorRenderType == BehaviorRenderType.All)
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.NoOrder;
                }

                UpdateComboBoxFlyoutHeader();

                // The render enum is written as its integer value under CharacterDelivery.
                // SetValues still routes by the block's own BehaviorAttributeType, so for a
                // custom-parameter block the value goes to ParameterName instead.
                if (_BehaviorRenderType != BehaviorRenderType.NoRenderType)
                {
                    SetValues((int)_BehaviorRenderType, BehaviorAttributeType.CharacterDelivery);
                }
            }
        }

        public BehaviorCharacterOrderType BehaviorCharacterOrderType
        {
            get { return _BehaviorCharacterOrderType; }
            set
            {
                if (_BehaviorCharacterOrderType == value)
                {
                    return;
                }

                _BehaviorCharacterOrderType = value;

                UpdateComboBoxFlyoutHeader();

                // NoOrder updates only the header, and nothing is written. A real order is written
                // as its integer under CharacterOrder.
                if (_BehaviorCharacterOrderType != BehaviorCharacterOrderType.NoOrder)
                {
                    SetValues((int)_BehaviorCharacterOrderType, BehaviorAttributeType.CharacterOrder);
                }
            }
        }

        public BehaviorMovementType BehaviorMovementType
        {
            get { return _BehaviorMovementType; }
            set
            {
                if (_BehaviorMovementType == value)
                {
                    return;
                }

                _BehaviorMovementType = value;

                UpdateComboBoxFlyoutHeader();

                // A block whose attribute is Movement writes under that attribute. Any other block
                // passes None; when the block's own attribute is None, SetValues sends the number
                // to the custom parameter named by ParameterName.
                if (_BehaviorMovementType != BehaviorMovementType.NoMovement)
                {
                    if (BehaviorAttributeType == BehaviorAttributeType.Movement)
                    {
                        SetValues((int)_BehaviorMovementType, BehaviorAttributeType);
                    }
                    else
                    {
                        SetValues((int)_BehaviorMovementType, BehaviorAttributeType.None);
                    }
                }
            }
        }

        public BehaviorDirectionType BehaviorDirectionType
        {
            get { return _BehaviorDirectionType; }
            set
            {
                if (_BehaviorDirectionType == value)
                {
                    return;
                }

                _BehaviorDirectionType = value;

                UpdateComboBoxFlyoutHeader();

                // Default is the unset value, so it only updates the header. Any other direction
                // is written as its integer value through SetValues.
                if (_BehaviorDirectionType != BehaviorDirectionType.Default)
                {
                    SetValues((int)_BehaviorDirectionType, BehaviorAttributeType.None);
                }
            }
        }

        /// <summary>
        /// Both commands are created lazily and kept for reuse. Their can-execute always returns
        /// true, so the revert buttons are never disabled by the command itself.
        /// </summary>
        public ICommand RevertValueCommand => _RevertValueCommand ??
                                              (_RevertValueCommand = new RelayCommand(() => { RevertValue(); },
                                                  () => { return true; }));

        public ICommand RevertComboFlyoutCommand => _RevertComboFlyoutCommand ??
                                                   (_RevertComboFlyoutCommand = new RelayCommand(() => { RevertComboBoxFlyout(); },
                                                       () => { return true; }));

        public void RevertValue()
        {
            // The section is the only route to the backend; without it there is nothing to revert.
            if (_BehaviorSectionVM == null) { return; }

            foreach (ObjectId behaviorId in _BehaviorSectionVM.BehaviorIdList)
            {
                // Each behavior id is reverted on its own. An id with no stored default keeps its
                // current value, while the other ids are still reverted.
                if (BehaviorAttributeType == BehaviorAttributeType.None) // this means it's a custom parameter
                {
                    // Get the value of the prameter from the backend
                    var defaultValue = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorParameterValue(behaviorId, ParameterName, SubBehaviorType);
                    // The default comes back in model units. It is converted to view units here,
                    // and SetParameterValue converts it back, for example 0.5 to 50 and back to
                    // 0.5 for a Percentage parameter.
                    if (defaultValue != Default_Not_Set)
                    {
                        // convert value of the parameter based on stored type locally - convert value to view
                        var convertedValue = _BehaviorSectionVM.ConvertParameterValueForView(defaultValue, ParameterUnitType);

                        // set in backend
                        SetParameterValue(behaviorId, convertedValue);
                    }
                }
                else // this is a built in behavior type
                {
                    // get the value of the attributeType from the backend
                    var defaultValue = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorAttributeValue(behaviorId, BehaviorAttributeType, SubBehaviorType);
                    // The same round trip is done for built-in attributes: the default is
                    // converted for the view, then SetAttributeValue applies the model-side
                    // scaling again, such as multiplying by EditRate for Offset and Delay.
                    if (defaultValue != Default_Not_Set)
                    {
                        // convert value of the attribute based on known type
                        var convertedValue = _BehaviorSectionVM.ConvertAttributeValueForView(defaultValue, BehaviorAttributeType);

                        // set using the standard convert for the value of attribute
                        SetAttributeValue(behaviorId, convertedValue, BehaviorAttributeType);
                    }
                }
            }
        }

        public void RevertComboBoxFlyout()
        {
            // Nothing is done until a Populate method has filled the flyout. The kind of the first
            // item decides which branch runs, in the same order as UpdateComboBoxFlyoutHeader.
            if (FirstTierItems == null || !FirstTierItems.Any()) { return; }

            //If statements only go to first level - if currently at second level, we should revert everything on first level
            //Go in order of appearance in combo box
            if (FirstTierItems.First().BehaviorRenderType != BehaviorRenderType.NoRenderType)
            {
                // For the render flyout, both the delivery type and the character order are reset
                // for each behavior. The raw defaults are passed without any view conversion.
                foreach (ObjectId behaviorId in _BehaviorSectionVM.BehaviorIdList)
                {
                    // Revert render category (all, letters, words, symbols)
                    var defaultValueRenderCategory = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorAttributeValue(behaviorId, BehaviorAttributeType.CharacterDelivery, SubBehaviorType);
                    if (defaultValueRenderCategory != Default_Not_Set)
                    {
                        SetAttributeValue(behaviorId, defaultValueRenderCategory, BehaviorAttributeType);
                    }

                    // Revert character order (forward, reverse, random)
                    var defaultValueCharacterOrder = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorAttributeValue(behaviorId, BehaviorAttributeType.CharacterOrder, SubBehaviorType);
                    // The character order has its own default and is written under CharacterOrder,
                    // independently of whether the delivery default existed.
                    if (defaultValueCharacterOrder != Default_Not_Set)
                    {
                        SetAttributeValue(behaviorId, defaultValueCharacterOrder, BehaviorAttributeType.CharacterOrder);
                    }
                }
            }
            else if (FirstTierItems.First().BehaviorMovementType != BehaviorMovementType.NoMovement)
            {
                // A movement flyout can belong to a built-in Movement attribute or to a custom
                // movement parameter. The block's attribute type decides which default is read and
                // where it is written.
                foreach (ObjectId behaviorId in _BehaviorSectionVM.BehaviorIdList)
                {
                    // Revert movement (Ease In, Ease Out, Ease In/Out, Smooth In, Smooth Out, Smooth In/Out, Linear, Natural, Smooth, None)
                    if (BehaviorAttributeType != BehaviorAttributeType.None)
                    {
                        // The default is always read from the Movement attribute. It is then
                        // written under this block's own attribute type.
                        var defaultValueMovement = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorAttributeValue(behaviorId, BehaviorAttributeType.Movement, SubBehaviorType);
                        if (defaultValueMovement != Default_Not_Set)
                        {
                            SetAttributeValue(behaviorId, defaultValueMovement, BehaviorAttributeType);
                        }
                    }
                    else
                    {
                        // Custom movement parameters read their default by ParameterName and write
                        // it back through SetParameterValue, where ParameterUnitType conversions
                        // still apply.
                        var defaultParameterValueMovement = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorParameterValue(behaviorId, ParameterName, SubBehaviorType);
                        if (defaultParameterValueMovement != Default_Not_Set)
                        {
                            SetParameterValue(behaviorId, defaultParameterValueMovement);
                        }
                    }
                }
            }
            else if (FirstTierItems.First().BehaviorDirectionType != BehaviorDirectionType.Default)
            {
                // Direction flyouts are reverted only as custom parameters keyed by ParameterName.
                foreach (ObjectId behaviorId in _BehaviorSectionVM.BehaviorIdList)
                {
                    var defaultParameterValueDirection = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorParameterValue(behaviorId, ParameterName, SubBehaviorType);
                    if (defaultParameterValueDirection != Default_Not_Set)
                    {
                        SetParameterValue(behaviorId, defaultParameterValueDirection);
                    }
                }
            }
            else if (FirstTierItems.First().BehaviorStyleType != BehaviorStyleType.NoStyleType)
            {
                // Styles are reverted by swapping the whole sub-behavior for the default one named
                // by the backend, not by writing a number.
                foreach (ObjectId behaviorId in _BehaviorSectionVM.BehaviorIdList)
                {
                    var defaultBehaviorName = _BehaviorSectionVM.PropertiesPanel.GetDefaultSubBehaviorName(behaviorId, SubBehaviorType);
                    // An empty or null name means the backend gave no default, and that behavior
                    // keeps its current style.
                    if (!string.IsNullOrEmpty(defaultBehaviorName))
                    {
                        _BehaviorSectionVM.PropertiesPanel.ChangeSubBehavior(behaviorId, SubBehaviorType, defaultBehaviorName);
                    }
                }
            }
        }

        /// <summary>
        /// When setting the ParameterValue, this setter should always execute, even while a
        /// slider or numeric updown is at focus. So we have to start a history edit to manage 
        /// the undo/redo for editing these controls. However, the revert logic can bypass this
        /// history, as it should be just a simple single history item so we capture it disabling this
        /// since it would be toggled anyway by focus lost.
        /// </summary>
        private bool ShouldFreezeHistoryForValueChange => !FocusReporterActive && !_BehaviorSectionVM.RevertPanelSectionActive;

        /// <summary>
        /// This is the shared write path for slider values and flyout enums. When no focus-driven
        /// edit and no section revert is active, each call is wrapped in its own
        /// StartControlEdit/EndControlEdit pair. During a focused drag, the whole drag becomes one
        /// history item opened by the control.
        /// </summary>
        private void SetValues(double value, BehaviorAttributeType behaviorAttributeType)
        {
            // Prevent updating when initializing or checking the box on the visual tree.  We should only
            // set the location/float values when manipulating those elements.
            if (_BehaviorSectionVM == null) { return; }

            // Writes are also dropped while the slider is disabled, that is while the loop-forever
            // box is checked. Enum setters that go through here are affected in the same way.
            if (_BehaviorSectionVM.IsConstructing || _BehaviorSectionVM.IsUpdating || !SliderBlockEnabled) { return; }

            // The freeze condition is checked again after the loop, so a start and end are paired
            // only if it gives the same answer both times.
            if (ShouldFreezeHistoryForValueChange)
            {
                _historyFreezer.StartControlEdit(FreezeType.Behavior);
            }

            // set the value in the backend
            foreach (ObjectId behaviorId in _BehaviorSectionVM.BehaviorIdList)
            {
                // The block's own attribute type picks the route, not the behaviorAttributeType
                // argument. Custom-parameter blocks always write by ParameterName, and the
                // argument is used only for attribute blocks.
                if (BehaviorAttributeType == BehaviorAttributeType.None) // Custom parameter
                {
                    SetParameterValue(behaviorId, value);
                }
                else
                {
                    SetAttributeValue(behaviorId, value, behaviorAttributeType);
                }
            }

            // This closes the history edit opened above, so one call to SetValues is one undo step
            // for all selected behaviors.
            if (ShouldFreezeHistoryForValueChange)
            {
                _historyFreezer.EndControlEdit(FreezeType.Behavior);
            }
        }

        /// <summary>
        /// Converts from the view's units to the model's before writing a custom double parameter
        /// on one behavior. The Effect property setter is fetched anew for each write.
        /// </summary>
        private void SetParameterValue(ObjectId behaviorId, double value)
        {
            // Percentages are stored as fractions, for example 50 becomes 0.5.
            if (ParameterUnitType == ParameterUnitType.Percentage)
            {
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorDoublePropertyValue(behaviorId, SubBehaviorType, 
                    ParameterName, value / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
            }
            else if (ParameterUnitType == ParameterUnitType.Angle)
            {
                // Angles are shown in degrees and stored in radians, for example 90 becomes 90 × π
                // / 180 ≈ 1.5708.
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorDoublePropertyValue(behaviorId, SubBehaviorType, 
                    ParameterName, value * Math.PI / 180.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
            }
            else
            {
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorDoublePropertyValue(behaviorId, 
                    SubBehaviorType, ParameterName, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
            }

        }

        /// <summary>
        /// Scales one built-in attribute value for the model and writes it for one behavior. The
        /// first two checks test the block's own attribute type, and the later ones test the
        /// argument. A call for another attribute still takes the Offset, Delay or
        /// DurationInPercent branch when the block itself is one of those.
        /// </summary>
        private void SetAttributeValue(ObjectId behaviorId, double value, BehaviorAttributeType behaviorAttributeType)
        {
            // Offset and Delay are multiplied by the edit rate; for example, 2 with an EditRate of
            // 30 is written as 60.
            if (BehaviorAttributeType == BehaviorAttributeType.Offset || BehaviorAttributeType == BehaviorAttributeType.Delay)
            {
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType, BehaviorAttributeType, value * _projectEditRateProvider.EditRate);
            }
            else if (BehaviorAttributeType == BehaviorAttributeType.DurationInPercent)
            {
                // The percentage is inverted over the 0 to 6 span, then scaled by the edit rate.
                // For example, 50 gives (0 + 0.5 × 6) × EditRate, which is 90 at a rate of 30. A
                // value of 100 gives 0, and 0 gives 6 × EditRate.
                double percentValue = (Min_Duration + (1.0 - (value / 100.0)) * Max_Duration) * _projectEditRateProvider.EditRate;
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType, BehaviorAttributeType, percentValue);
            }
            else if (behaviorAttributeType == BehaviorAttributeType.RandomSpeed)
            {
                // Random speed is shown as a percent and stored as a fraction, for example 25
                // becomes 0.25.
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType, behaviorAttributeType, value / 100.0);
            }
            else if (behaviorAttributeType == BehaviorAttributeType.Loops)
            {
                // The current loop count is read from the backend first. A behavior set to loop
                // forever keeps that setting, and slider changes do not overwrite it.
                var loopValue = _BehaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(behaviorId, SubBehaviorType, behaviorAttributeType);
                if (loopValue == Loop_Forever_Value)
                {
                    return; // When looping is forever - go to the early exit.
                }

                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType, behaviorAttributeType, value);
            }
            else
            {
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType, behaviorAttributeType, value);
            }
        }

        /// <summary>
        /// Swaps the sub-behavior for the chosen style on every selected behavior and refreshes the
        /// section tab. Only TypeStyle blocks change anything, but the history bracket is opened
        /// for every block type.
        /// </summary>
        private void SetBehaviorStyle(BehaviorStyleType styleType)
        {
            if (_BehaviorSectionVM == null) { return; }

            // Prevent updating when initializing.  We should only set the parameters when they are manipulated.
            if (_BehaviorSectionVM.IsConstructing) { return; }

            // Unlike SetValues, this always opens its own history edit, whether or not a
            // focus-driven edit is active.
            _historyFreezer.StartControlEdit(FreezeType.Behavior);

            if (BehaviorAttributeType == BehaviorAttributeType.TypeStyle)
            {
                foreach (ObjectId behaviorId in _BehaviorSectionVM.BehaviorIdList)
                {
                    _BehaviorSectionVM.PropertiesPanel.ChangeSubBehavior(behaviorId, SubBehaviorType, EffectTypeHelper.BehaviorStyleTypeToModelString(styleType));
                }

                // Runs after all behaviors are switched. Swapping the sub-behavior can change
                // which controls the tab needs, so it is refreshed once.
                _BehaviorSectionVM.RefreshTab(SubBehaviorType);
            }

            // This closes the bracket opened above, so the style swap across all behaviors is one
            // undo step.
            _historyFreezer.EndControlEdit(FreezeType.Behavior);
        }

        /// <summary>
        /// Rebuilds the closed flyout's text from the current enum values. The first item in
        /// FirstTierItems tells which kind of flyout this block shows.
        /// </summary>
        private void UpdateComboBoxFlyoutHeader()
        {
            // Nothing happens before a Populate call, so the header keeps its initial empty string
            // until then.
            if (FirstTierItems == null || !FirstTierItems.Any()) { return; }
            StringBuilder stringBuilder = new StringBuilder();
            string newHeaderString;

            // Each Populate method fills only one enum per first-tier item, so checking the first
            // item is enough to tell render, movement, direction and style flyouts apart.
            if (FirstTierItems.First().BehaviorRenderType != BehaviorRenderType.NoRenderType)
            {
                // render type takes priority, then movement, then direction, then style
                stringBuilder.Append(EffectTypeHelper.BehaviorRenderTypeToString(BehaviorRenderType));

                var characterOrder = EffectTypeHelper.BehaviorCharacterOrderTypeToString(BehaviorCharacterOrderType);
                // The order is appended after the render type when it has a display string. For
                // All, the order is NoOrder, and the result is just the render text if that order
                // string is empty.
                newHeaderString = string.IsNullOrEmpty(characterOrder) ? stringBuilder.ToString() : stringBuilder.Append(NeverTranslateNS.NeverTranslateClass.NeverTranslate(" - ") + characterOrder).ToString();
            }
            else if (FirstTierItems.First().BehaviorMovementType != BehaviorMovementType.NoMovement)
            {
                stringBuilder.Append(EffectTypeHelper.BehaviorMovementTypeToMenuString(BehaviorMovementType));

                var direction = EffectTypeHelper.BehaviorMovementTypeToHeaderString(BehaviorMovementType);
                // The movement's header string, when there is one, is put in front of the menu
                // text and joined to it with the same separator.
                newHeaderString = string.IsNullOrEmpty(direction) ? stringBuilder.ToString() : stringBuilder.Insert(0, direction + NeverTranslateNS.NeverTranslateClass.NeverTranslate(" - ")).ToString();
            }
            else if (FirstTierItems.First().BehaviorDirectionType != BehaviorDirectionType.Default)
            {
                newHeaderString = EffectTypeHelper.BehaviorDirectionTypeToString(BehaviorDirectionType);
            }
            else if (FirstTierItems.First().BehaviorStyleType != BehaviorStyleType.NoStyleType)
            {
                newHeaderString = EffectTypeHelper.BehaviorStyleTypeToDisplayString(BehaviorStyleType);
            }
            else
            {
                newHeaderString = string.Empty;
            }

            // An empty result is replaced by a fixed placeholder, so the header is never shown
            // blank.
            ComboBoxFlyoutHeader = string.IsNullOrEmpty(newHeaderString) ? NeverTranslateNS.NeverTranslateClass.NeverTranslate("-") : newHeaderString;
        }

        #region ComboBoxFlayout stuff

        /// <summary>
        /// Replaced wholesale by each Populate method rather than edited in place. The same
        /// instance is read by header and revert logic to learn the flyout kind.
        /// </summary>
        public ObservableCollection<FirstTierComboBoxFlyoutItem> FirstTierItems { get; set; }

        /// <summary>
        /// Builds the render-type flyout: All is picked directly from the first tier, and
        /// PerCharacter opens a second tier of character orders. The PerCharacter item has no
        /// first-tier command, so it can only be chosen through one of its orders.
        /// </summary>
        public void PopulateTypeAndCharacterOrderComboBox()
        {
            FirstTierItems = new ObservableCollection<FirstTierComboBoxFlyoutItem>
            {
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorRenderType = BehaviorRenderType.All,
                    FirstTierItemSelectedCommand = new RelayCommand(() => { RenderCategoryItemSelected(BehaviorRenderType.All); }, () => { return true; }),
                    SecondTierItems = null // If all, there is no second tier
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorRenderType = BehaviorRenderType.PerCharacter, // PerCharacter includes letter order stuff
                    SecondTierItems = PopulatePerCharacterItems()
                }
            };
        }

        /// <summary>
        /// Builds the character-order list in display order. The two IsSeparator entries carry no
        /// command, and both their enums keep their none-like defaults.
        /// </summary>
        private ObservableCollection<SecondTierComboBoxFlyoutItem> PopulatePerCharacterItems()
        {
            return new ObservableCollection<SecondTierComboBoxFlyoutItem>
            {
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.ForwardOrder,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.ForwardOrder); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.ReverseOrder,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.ReverseOrder); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CenterOutOrder,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.CenterOutOrder); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.EndsInOrder,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.EndsInOrder); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    IsSeparator = true
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.Random,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.Random); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.RandomClose,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.RandomClose); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.ImpactOut,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.ImpactOut); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.ImpactIn,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.ImpactIn); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.RandomFade,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.RandomFade); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.RandomGrid,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.RandomGrid); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    IsSeparator = true
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.RightToLeft,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.RightToLeft); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.LeftToRight,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.LeftToRight); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.BottomToTop,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.BottomToTop); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.TopToBottom,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { PerCharacterItemSelected(BehaviorCharacterOrderType.TopToBottom); }, () => { return true; })
                }
            };
        }

        /// <summary>
        /// The render type is set before the order is cleared. Both setters update the header, so
        /// the last one leaves it showing the render type alone.
        /// </summary>
        private void RenderCategoryItemSelected(BehaviorRenderType behaviorRenderType)
        {
            BehaviorRenderType = behaviorRenderType;
            BehaviorCharacterOrderType = BehaviorCharacterOrderType.NoOrder;
        }

        /// <summary>
        /// PerCharacter is set first and the order second. Each setter writes its own attribute, so
        /// one pick can produce two backend writes, each under its own history bracket.
        /// </summary>
        private void PerCharacterItemSelected(BehaviorCharacterOrderType behaviorCharacterOrderType)
        {
            BehaviorRenderType = BehaviorRenderType.PerCharacter;
            BehaviorCharacterOrderType = behaviorCharacterOrderType;
        }

        /// <summary>
        /// Builds the movement flyout. SmoothInOut, SmoothIn and SmoothOut also open second-tier
        /// variants, but each of the seven first-tier items can be chosen directly.
        /// </summary>
        public void PopulateMovementComboBox()
        {
            FirstTierItems = new ObservableCollection<FirstTierComboBoxFlyoutItem>
            {
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseInOut,
                    FirstTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.EaseInOut); }, () => { return true; }),
                    SecondTierItems = null // Only the Ease In, Ease Out, and Ease In/Out have second tiers
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInOut,
                    FirstTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInOut); }, () => { return true; }),
                    SecondTierItems = PopulateMovementEaseInOutItems()
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothIn,
                    FirstTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothIn); }, () => { return true; }),
                    SecondTierItems = PopulateMovementEaseInItems()
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothOut,
                    FirstTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothOut); }, () => { return true; }),
                    SecondTierItems = PopulateMovementEaseOutItems()
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Linear,
                    FirstTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.Linear); }, () => { return true; }),
                    SecondTierItems = null // Only the Ease In, Ease Out, and Ease In/Out have second tiers
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Natural,
                    FirstTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.Natural); }, () => { return true; }),
                    SecondTierItems = null // Only the Ease In, Ease Out, and Ease In/Out have second tiers
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Smooth,
                    FirstTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.Smooth); }, () => { return true; }),
                    SecondTierItems = null // Only the Ease In, Ease Out, and Ease In/Out have second tiers
                }
            };
        }

        /// <summary>
        /// Second-tier variants shown under SmoothInOut. Each one calls the same
        /// MovementItemSelected as the first tier, so a variant is stored as a single
        /// BehaviorMovementType.
        /// </summary>
        public ObservableCollection<SecondTierComboBoxFlyoutItem> PopulateMovementEaseInOutItems()
        {
            return new ObservableCollection<SecondTierComboBoxFlyoutItem>
            {
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInAndOutHeavy,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInAndOutHeavy); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInAndOutLight,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInAndOutLight); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInAndOutMedium,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInAndOutMedium); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInAndOutHeavyLinearEnd,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInAndOutHeavyLinearEnd); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInAndOutLightLinearEnd,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInAndOutLightLinearEnd); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInAndOutMediumLinearEnd,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInAndOutMediumLinearEnd); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInAndOutExtraHeavyLinearEnd,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInAndOutExtraHeavyLinearEnd); }, () => { return true; })
                }
            };
        }

        /// <summary>
        /// Second-tier variants shown under SmoothIn, in display order.
        /// </summary>
        public ObservableCollection<SecondTierComboBoxFlyoutItem> PopulateMovementEaseInItems()
        {
            return new ObservableCollection<SecondTierComboBoxFlyoutItem>
            {
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInExtraHeavy,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInExtraHeavy); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInHeavy,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInHeavy); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInMedium,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInMedium); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInLight,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInLight); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInUltraLight,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInUltraLight); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInLinearEnd,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInLinearEnd); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothInMediumLinearEnd,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothInMediumLinearEnd); }, () => { return true; })
                }
            };
        }

        /// <summary>
        /// Second-tier variants shown under SmoothOut, in display order.
        /// </summary>
        public ObservableCollection<SecondTierComboBoxFlyoutItem> PopulateMovementEaseOutItems()
        {
            return new ObservableCollection<SecondTierComboBoxFlyoutItem>
            {
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothOutUltraLight,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothOutUltraLight); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothOutLight,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothOutLight); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothOutMedium,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothOutMedium); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothOutHeavy,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothOutHeavy); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothOutExtraHeavy,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothOutExtraHeavy); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothOutUltraLightLinearStart,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothOutUltraLightLinearStart); }, () => { return true; })
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.SmoothOutLightLinearStart,
                    SecondTierItemSelectedCommand = new RelayCommand(() => { MovementItemSelected(BehaviorMovementType.SmoothOutLightLinearStart); }, () => { return true; })
                }
            };
        }

        /// <summary>
        /// All movement picks funnel through the BehaviorMovementType setter. Picking the current
        /// value again does nothing.
        /// </summary>
        private void MovementItemSelected(BehaviorMovementType behaviorMovementType)
        {
            BehaviorMovementType = behaviorMovementType;
        }

        /// <summary>
        /// Builds the direction flyout: four first-tier items and no second tier.
        /// </summary>
        public void PopulateDirectionComboBox()
        {
            FirstTierItems = new ObservableCollection<FirstTierComboBoxFlyoutItem>
            {
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorDirectionType = BehaviorDirectionType.Center,
                    FirstTierItemSelectedCommand = new RelayCommand(() => { DirectionItemSelected(BehaviorDirectionType.Center); }, () => { return true; }),
                    SecondTierItems = null // There are no second tier options in direction categories
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorDirectionType = BehaviorDirectionType.Left,
                    FirstTierItemSelectedCommand = new RelayCommand(() => { DirectionItemSelected(BehaviorDirectionType.Left); }, () => { return true; }),
                    SecondTierItems = null // There are no second tier options in direction categories
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorDirectionType = BehaviorDirectionType.Right,
                    FirstTierItemSelectedCommand = new RelayCommand(() => { DirectionItemSelected(BehaviorDirectionType.Right); }, () => { return true; }),
                    SecondTierItems = null // There are no second tier options in direction categories
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorDirectionType = BehaviorDirectionType.Both,
                    FirstTierItemSelectedCommand = new RelayCommand(() => { DirectionItemSelected(BehaviorDirectionType.Both); }, () => { return true; }),
                    SecondTierItems = null // There are no second tier options in direction categories
                }
            };
        }

        /// <summary>
        /// Goes through the setter, which refreshes the header and writes the direction as a number
        /// unless it is Default.
        /// </summary>
        private void DirectionItemSelected(BehaviorDirectionType behaviorDirectionType)
        {
            BehaviorDirectionType = behaviorDirectionType;
        }

        /// <summary>
        /// The style list comes from the behavior library of this block's sub-behavior, so it
        /// differs between animate in, out and during.
        /// </summary>
        public void PopulateStyleComboBox()
        {
            var behaviorStyleTypeList = EffectTypeHelper.GetBehaviorStyleTypes(_BehaviorSectionVM.PropertiesPanel.GetBehaviorLibrary(SubBehaviorType));
            // An empty or missing list returns before FirstTierItems is touched, so any earlier
            // collection and header stay as they were.
            if (behaviorStyleTypeList == null || !behaviorStyleTypeList.Any()) { return; }

            FirstTierItems = new ObservableCollection<FirstTierComboBoxFlyoutItem>();
            // Each command captures its own item from the lambda parameter, so every entry selects
            // its own style.
            behaviorStyleTypeList.ForEach(item => FirstTierItems.Add(new FirstTierComboBoxFlyoutItem()
            {
                BehaviorStyleType = item,
                FirstTierItemSelectedCommand = new RelayCommand(() => { StyleItemSelected(item); }, () => { return true; }),
                SecondTierItems = null // There are no second tier options in style categories
            }));
        }

        private void StyleItemSelected(BehaviorStyleType behaviorStyle)
        {
            BehaviorStyleType = behaviorStyle;
        }

        /// <summary>
        /// One entry in the flyout's first tier. Only one of the four enums is expected to be set
        /// away from its none-like default, and that one decides both the display name and which
        /// kind of flyout the list is.
        /// </summary>
        public class FirstTierComboBoxFlyoutItem
        {
            public BehaviorRenderType BehaviorRenderType { get; set; } = BehaviorRenderType.NoRenderType;
            public BehaviorMovementType BehaviorMovementType { get; set; } = BehaviorMovementType.NoMovement;
            public BehaviorDirectionType BehaviorDirectionType { get; set; } = BehaviorDirectionType.Default;
            public BehaviorStyleType BehaviorStyleType { get; set; } = BehaviorStyleType.NoStyleType;
            public ICommand FirstTierItemSelectedCommand { get; set; }

            /// <summary>
            /// Uses the same priority as UpdateComboBoxFlyoutHeader: render, then movement, then
            /// direction. Style is the fallback even when it is still NoStyleType.
            /// </summary>
            public string DisplayName
            {
                get
                {
                    // For render items this uses the same text as the first part of the header, so
                    // the closed header and the menu entry read alike.
                    if (BehaviorRenderType != BehaviorRenderType.NoRenderType)
                    {
                        return EffectTypeHelper.BehaviorRenderTypeToString(BehaviorRenderType);
                    }
                    else if (BehaviorMovementType != BehaviorMovementType.NoMovement)
                    {
                        return EffectTypeHelper.BehaviorMovementTypeToMenuString(BehaviorMovementType);
                    }
                    else if (BehaviorDirectionType != BehaviorDirectionType.Default)
                    {
                        return EffectTypeHelper.BehaviorDirectionTypeToString(BehaviorDirectionType);
                    }

                    // Movement items use the menu string here, not the header string that
                    // UpdateComboBoxFlyoutHeader puts in front.
                    return EffectTypeHelper.BehaviorStyleTypeToDisplayString(BehaviorStyleType);
                }
            }

            public ObservableCollection<SecondTierComboBoxFlyoutItem> SecondTierItems { get; set; }
        }

        /// <summary>
        /// One entry in a second-tier submenu. It carries either a character order or a movement
        /// variant; separators carry neither and have no command.
        /// </summary>
        public class SecondTierComboBoxFlyoutItem
        {
            public BehaviorCharacterOrderType BehaviorCharacterOrderType { get; set; } = BehaviorCharacterOrderType.NoOrder;
            public BehaviorMovementType BehaviorMovementType { get; set; } = BehaviorMovementType.NoMovement;
            public ICommand SecondTierItemSelectedCommand { get; set; }
            public bool IsSeparator { get; set; }

            /// <summary>
            /// The character order wins when it is set. Otherwise the movement menu string is used,
            /// and separator entries fall through to that too.
            /// </summary>
            public string DisplayName
            {
                get
                {
                    return BehaviorCharacterOrderType != BehaviorCharacterOrderType.NoOrder
                            ? EffectTypeHelper.BehaviorCharacterOrderTypeToString(BehaviorCharacterOrderType)
                            : EffectTypeHelper.BehaviorMovementTypeToMenuString(BehaviorMovementType);
                }
            }
        }

        #endregion

        #region ToolTip

        /// <summary>
        /// Runs once from the constructor. A built-in attribute picks its text by attribute type. A
        /// custom parameter picks it by its name together with the sub-behavior. Combinations not
        /// listed leave ToolTip null.
        /// </summary>
        private void LoadToolTip()
        {
            switch (BehaviorAttributeType)
            {
                case BehaviorAttributeType.CharacterDelivery:
                    {
                        ToolTip = Resources.IDS_BehaviorToolTip_Type;
                        break;
                    }

                case BehaviorAttributeType.DurationInFrames:
                    {
                        ToolTip = Resources.IDS_BehaviorToolTip_LoopTime;
                        break;
                    }

                case BehaviorAttributeType.Offset:
                    {
                        ToolTip = Resources.IDS_BehaviorToolTip_Offset;
                        break;
                    }

                case BehaviorAttributeType.Delay:
                    {
                        ToolTip = Resources.IDS_BehaviorToolTip_Delay;
                        break;
                    }

                case BehaviorAttributeType.Loops:
                    {
                        ToolTip = Resources.IDS_BehaviorToolTip_Loops;
                        break;
                    }

                case BehaviorAttributeType.Movement:
                    {
                        // A Movement attribute on an AnimateDuring block matches neither branch,
                        // so it gets no tool tip.
                        if (SubBehaviorType == SubBehaviorType.SubBehaviorAnimateIn)
                        {
                            ToolTip = Resources.IDS_BehaviorToolTip_Movement_In;
                        }
                        else if (SubBehaviorType == SubBehaviorType.SubBehaviorAnimateOut)
                        {
                            ToolTip = Resources.IDS_BehaviorToolTip_Movement_Out;
                        }
                        break;
                    }

                default:
                    // Only blocks without a matching attribute case reach this point. The
                    // parameter name is compared exactly, including case.
                    if (!string.IsNullOrEmpty(ParameterName))
                    {
                        if (ParameterName == "movement") // text animation
                        {
                            if (SubBehaviorType == SubBehaviorType.SubBehaviorAnimateDuring)
                            {
                                ToolTip = Resources.IDS_BehaviorToolTip_Movement_During;
                            }
                        }
                        else if (ParameterName == "direction") // icon animation
                        {
                            if (SubBehaviorType == SubBehaviorType.SubBehaviorAnimateIn)
                            {
                                ToolTip = Resources.IDS_BehaviorToolTip_Direction_In;
                            }
                            else if (SubBehaviorType == SubBehaviorType.SubBehaviorAnimateOut)
                            {
                                ToolTip = Resources.IDS_BehaviorToolTip_Direction_Out;
                            }
                        }
                    }
                    break;
            }
        }
        #endregion

        #region IHistoryFreezer

        /// <summary>
        /// Set while a focused control holds an edit open through this instance. While it is true,
        /// SetValues does not open nested history edits.
        /// </summary>
        private bool FocusReporterActive { get; set; }

        /// <summary>
        /// Controls receive this instance rather than the injected freezer, so their start and end
        /// calls also toggle FocusReporterActive.
        /// </summary>
        public IHistoryFreezer HistoryFreezer => this;

        /// <summary>
        /// With no section, the call is ignored entirely: nothing is forwarded and the flag stays
        /// false.
        /// </summary>
        public void StartControlEdit(FreezeType freezeType)
        {
            if (_BehaviorSectionVM == null) { return; }

            _historyFreezer.StartControlEdit(freezeType);
            // The flag is raised only after the outer edit has been opened. SetValues then joins
            // that edit instead of opening its own.
            FocusReporterActive = true;
        }

        /// <summary>
        /// The cancel flag is passed on unchanged to the injected freezer, and this instance only
        /// clears its flag.
        /// </summary>
        public void EndControlEdit(FreezeType freezeType, bool cancel)
        {
            if (_BehaviorSectionVM == null) { return; }

            _historyFreezer.EndControlEdit(freezeType, cancel);
            // The flag is cleared after the edit is closed, so later value writes go back to one
            // history item each.
            FocusReporterActive = false;
        }

        #endregion
    }
}
