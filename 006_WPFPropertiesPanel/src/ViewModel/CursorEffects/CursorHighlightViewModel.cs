/*
 * Backs the cursor highlight section of a WPF properties panel. Each editable value is a bindable
 * property: colour, opacity, size, softness, ease in and ease out. When a setter stores a changed
 * value, it pushes a converted form of it to the injected IPropertiesPanel. Value changes also
 * pass along a setter that IGetPropertySetterProvider returns for the CursorHighlight category.
 * The revert commands work the other way: they ask the panel to restore properties and do not edit
 * the fields here. UpdateRevertableProperties and UpdateEaseInOutProperties bring the panel's
 * state back into the revertable flags and ease values. The other injected services are only
 * stored and exposed for binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFPropertiesPanel.Effects;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonViewModel.Command;
using WPFCommonFiles.Interfaces;
using System.Windows.Media;
using Theming.Colors;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    /// <summary>
    /// Change notification comes from ViewModelBase, and the boolean result of its SetProperty
    /// decides whether any value is forwarded to the panel.
    /// </summary>
    public class CursorHighlightViewModel : WPFCommonViewModel.ViewModel.ViewModelBase, ICursorHighlightViewModel
    {
        /// <summary>
        /// Every value change and every revert in this class goes to this panel. The constructor
        /// also hands it to the BypassableEffectViewModel, so both objects work on the same panel
        /// instance.
        /// </summary>
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Asked for a fresh setter on every change or revert rather than once at construction.
        /// Value changes ask for the CursorHighlight category, and the revert commands ask for the
        /// separate revert setter.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        #region INJECTED DEPENDENCIES

        /// <summary>
        /// Used for triggering events that change EffectHandler and TimeLineEditor state
        /// </summary>
        public IEffectModifier EffectModifier { get; }

        /// <summary>
        /// Allows us to Freeze and Unfreeze the history when modifying properties
        /// </summary>
        public ITimelineSelectionState TimelineSelectionState { get; }

        /// <summary>
        /// Used to create IColorPaletteViewModels
        /// </summary>
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        /// <summary>
        /// Gives us access for our one State
        /// </summary>
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        /// <summary>
        /// Gives us access to freeze the history
        /// </summary>
        public IHistoryFreezer HistoryFreezer { get; }

        /// <summary>
        /// A ViewModel for the <see cref="WPFPropertiesPanel.View.BypassableEffect"/> object that is used for adding bypassability
        /// </summary>
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        /// <summary>
        /// Created in the constructor rather than injected, so each instance of this view model
        /// gets its own expander.
        /// </summary>
        public IPropertiesExpander PropertiesExpander { get; }

        /// <summary>
        /// Injected and exposed for binding, but no member of this class calls it.
        /// </summary>
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        #endregion INJECTED DEPENDENCIES

        public CursorHighlightViewModel(WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
                                        IGetPropertySetterProvider getPropertySetterProvider,
                                        IEffectModifier effectModifier,
                                        WPFCommonFiles.Interfaces.ITimelineSelectionState timelineSelectionState,
                                        IThemeColorPaletteFactory themeColorPaletteFactory,
                                        WPFCommonFiles.ViewModel.IColorPickerStateViewModel colorPickerStateViewModel,
                                        WPFCommonFiles.Interfaces.IHistoryFreezer historyFreezer,
                                        IPresetableEffectViewModel presetableEffectViewModel)
        {
            // All eight arguments are checked before any field is assigned. A null throws
            // ArgumentNullException naming the parameter, so no partly set instance leaves the
            // constructor.
            if (propertiesPanel == null) { throw new ArgumentNullException("propertiesPanel"); }
            if (getPropertySetterProvider == null) { throw new ArgumentNullException("getPropertySetterProvider"); }
            if (effectModifier == null) { throw new ArgumentNullException("effectModifier"); }
            if (timelineSelectionState == null) { throw new ArgumentNullException("timelineSelectionState"); }
            if (themeColorPaletteFactory == null) { throw new ArgumentNullException("themeColorPaletteFactory"); }
            if (colorPickerStateViewModel == null) { throw new ArgumentNullException("colorPickerStateViewModel"); }
            if (historyFreezer == null) { throw new ArgumentNullException("historyFreezer"); }
            if (presetableEffectViewModel == null) { throw new ArgumentNullException("presetableEffectViewModel"); }

            _propertiesPanel = propertiesPanel;
            _getPropertySetterProvider = getPropertySetterProvider;

            //We don't need to save this as a local member.
            EffectModifier = effectModifier;
            TimelineSelectionState = timelineSelectionState;
            ThemeColorPaletteFactory = themeColorPaletteFactory;
            ColorPickerStateViewModel = colorPickerStateViewModel;
            HistoryFreezer = historyFreezer;
            PresetableEffectViewModel = presetableEffectViewModel;

            // Bypass state is tied to EffectType.CursorHighlight, which is the same effect type
            // used by the ease calls and RevertAll below.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.CursorHighlight);

            this.PropertiesExpander = new PropertiesExpander();

        }

        /// <summary>
        /// Gets the value of the Color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public Color Color
        {
            get { return _color; }
            set
            {
                // The panel is updated only when SetProperty returns true, so assigning the
                // current colour again sends nothing.
                if (SetProperty(ref _color, value))
                {
                    // The channels are sent as fractions from 0 to 1. For example, R=255, G=128,
                    // B=0 sends 1.0, about 0.502 and 0.0. All three go out together in one
                    // ChangeEffectDoublePropertyValues call under the LowlightRed, LowlightGreen
                    // and LowlightBlue property types. Alpha is not sent.
                    var properties = new Dictionary<PropertyType, double>
                        {
                            { PropertyType.LowlightRed, value.R / 255.0 },
                            { PropertyType.LowlightGreen, value.G / 255.0 },
                            { PropertyType.LowlightBlue, value.B / 255.0 }
                        };
                    _propertiesPanel.ChangeEffectDoublePropertyValues(properties, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorHighlight));
                }
            }
        }

        private Color _color;

        /// <summary>
        /// Defaults to true. Unlike the value properties, this flag only serves the view and is
        /// never sent to the panel.
        /// </summary>
        private bool _shouldShowColorSwatch = true;

        public bool ShouldShowColorSwatch
        {
            get { return _shouldShowColorSwatch; }
            set
            {
                SetProperty(ref _shouldShowColorSwatch, value);
            }
        }

        /// <summary>
        /// Gets the value of the IsColorRevertable.
        /// </summary>
        public bool IsColorRevertable
        {
            // Written by UpdateRevertableProperties. Setting it only raises a change notice; the
            // actual revert is done by RevertColorCommand.
            get { return _isColorRevertable; }
            set
            {
                SetProperty(ref _isColorRevertable, value);
            }
        }
        private bool _isColorRevertable;

        #region Opacity

        /// <summary>
        /// Gets the value of the Opacity.
        /// </summary>
        /// <value>
        /// The opacity.
        /// </value>
        public double Opacity
        {
            get { return _opacity; }
            set
            {
                // Opacity is kept here on a 0 to 100 scale and sent as a fraction under
                // PropertyType.Opacity, e.g. 75 becomes 0.75.
                if (SetProperty(ref _opacity, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.Opacity, _opacity / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorHighlight));
                }
            }
        }

        private double _opacity;

        /// <summary>
        /// Gets the value of the IsOpacityRevertable.
        /// </summary>
        public bool IsOpacityRevertable
        {
            get { return _isOpacityRevertable; }
            set
            {
                SetProperty(ref _isOpacityRevertable, value);
            }
        }
        private bool _isOpacityRevertable;

        #endregion Opacity

        #region Size

        /// <summary>
        /// Gets the value of the Size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        public double Size
        {
            get { return _size; }
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size is sent unchanged as PropertyType.Scale. Opacity and softness, by
                    // contrast, are divided by 100 before sending.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.Scale, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorHighlight));
                }
            }
        }

        private double _size;


        /// <summary>
        /// Gets the value of the IsSizeRevertable.
        /// </summary>
        public bool IsSizeRevertable
        {
            get { return _isSizeRevertable; }
            set
            {
                SetProperty(ref _isSizeRevertable, value);
            }
        }

        private bool _isSizeRevertable;

        #endregion Size

        #region Softness

        /// <summary>
        /// Gets the value of the Softness.
        /// </summary>
        /// <value>
        /// The softness.
        /// </value>
        public double Softness
        {
            get { return _softness; }
            set
            {
                if (SetProperty(ref _softness, value))
                {
                    // Softness is sent as PropertyType.Blur, divided by 100, so 40 here sends 0.4.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.Blur, _softness / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorHighlight));
                }
            }
        }

        private double _softness;

        /// <summary>
        /// Gets the value of the IsSoftnessRevertable.
        /// </summary>
        public bool IsSoftnessRevertable
        {
            get { return _isSoftnessRevertable; }
            set
            {
                SetProperty(ref _isSoftnessRevertable, value);
            }
        }
        private bool _isSoftnessRevertable;

        #endregion Softness

        #region EaseInOut

        /// <summary>
        /// Gets the Ease In Value
        /// </summary>
        public double EaseIn
        {
            get { return _easeIn; }
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    //Update the Effect Here
                    _propertiesPanel.ChangeEffectEaseIn(EffectType.CursorHighlight, _easeIn);
                    // IsEaseInRevertable has no backing field; it is computed from EaseIn. Its
                    // change notice has to be raised here, or bindings would keep the old answer
                    // after EaseIn moves to or from zero.
                    OnPropertyChanged(nameof(IsEaseInRevertable));
                }
            }
        }
        private double _easeIn;

        /// <summary>
        /// Is the easeIn revertable right now?
        /// </summary>
        public bool IsEaseInRevertable { get { return EaseIn != 0; } }

        /// <summary>
        /// Gets the EaseOut Value
        /// </summary>
        public double EaseOut
        {
            get { return _easeOut; }
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    //Update the Effect Here
                    _propertiesPanel.ChangeEffectEaseOut(EffectType.CursorHighlight, _easeOut);
                    // Same reason as for ease in: IsEaseOutRevertable is computed from EaseOut, so
                    // it needs its own notice whenever EaseOut changes.
                    OnPropertyChanged(nameof(IsEaseOutRevertable));
                }
            }
        }
        private double _easeOut;



        /// <summary>
        /// Is the easeOut revertable right now?
        /// </summary>
        public bool IsEaseOutRevertable { get { return EaseOut != 0; } }

        #endregion EaseInOut

        /// <summary>
        /// Returns a new list on each call. RevertAll and RevertColorCommand both use it for the
        /// three colour channels.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties()
        {
            return new List<PropertyType>() { PropertyType.LowlightRed, PropertyType.LowlightGreen, PropertyType.LowlightBlue };
        }

        #region Revert Commands

        private void RevertAll()
        {
            // RevertAll reverts six properties in one RevertEffect call: opacity, scale and blur,
            // followed by the three colour channels. Ease values are not in this list; only their
            // own commands reset them.
            var revertableProperties = new List<PropertyType>() { PropertyType.Opacity, PropertyType.Scale, PropertyType.Blur };
            var revertableProps = revertableProperties.Concat(ColorProperties());
            _propertiesPanel.RevertEffect(EffectType.CursorHighlight, revertableProps, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertAllCommand;
        /// <summary>
        /// Each command is built on first read and then reused. Its can-execute delegate always
        /// returns true, so the command never reports itself disabled.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll, () => { return true; }));

        private ICommand _revertColorCommand;
        public ICommand RevertColorCommand => _revertColorCommand ?? (_revertColorCommand = new RelayCommand(() =>
        {
            // Restores all three colour channels together with RevertPropertyValues, unlike the
            // single-property commands below.
            _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertOpacityCommand;
        public ICommand RevertOpacityCommand => _revertOpacityCommand ?? (_revertOpacityCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.Opacity, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertSizeCommand;
        public ICommand RevertSizeCommand => _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.Scale, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertSoftnessCommand;
        public ICommand RevertSoftnessCommand => _revertSoftnessCommand ?? (_revertSoftnessCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.Blur, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertEaseInCommand;
        public ICommand RevertEaseInCommand => _revertEaseInCommand ?? (_revertEaseInCommand = new RelayCommand(() =>
        {
            // Sends 0.0 straight to the panel without touching _easeIn. The EaseIn property and
            // IsEaseInRevertable change only when something assigns EaseIn, such as
            // UpdateEaseInOutProperties.
            _propertiesPanel.ChangeEffectEaseIn(EffectType.CursorHighlight, 0.0);
        }, () => { return true; }));

        private ICommand _revertEaseOutCommand;
        public ICommand RevertEaseOutCommand => _revertEaseOutCommand ?? (_revertEaseOutCommand = new RelayCommand(() =>
        {
            // Like RevertEaseInCommand, this writes 0.0 to the panel only and leaves _easeOut as
            // it is.
            _propertiesPanel.ChangeEffectEaseOut(EffectType.CursorHighlight, 0.0);
        }, () => { return true; }));

        #endregion Revert Commands

        #region Public methods
        /// <summary>
        /// Updates IsRevertable for all properties on the effect according to the revertableProperties.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Colour counts as revertable when any one of its three channels is listed; a list
            // holding only LowlightGreen still makes IsColorRevertable true. Each check below
            // walks revertableProperties again. The ease flags are not set here because they are
            // computed.
            var colorProperties = new List<PropertyType>() { PropertyType.LowlightRed, PropertyType.LowlightGreen, PropertyType.LowlightBlue };
            IsColorRevertable = revertableProperties.Intersect(colorProperties).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.Opacity);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.Scale);
            IsSoftnessRevertable = revertableProperties.Contains(PropertyType.Blur);
        }
        #endregion Public methods

        /// <summary>
        /// Event update happens when one of the CursorHighlight properties have changed
        /// </summary>
        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            // Goes through the public setters, so each changed value is also sent back to the
            // panel via ChangeEffectEaseIn or ChangeEffectEaseOut and raises its revertable
            // notice. A value equal to the current one does nothing.
            EaseIn = args.CursorHighlightEaseIn;
            EaseOut = args.CursorHighlightEaseOut;
        }
    }
}
