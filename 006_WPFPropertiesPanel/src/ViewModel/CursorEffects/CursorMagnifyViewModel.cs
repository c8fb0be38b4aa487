/*
 * Backs the cursor magnify section of a WPF properties panel. Size, zoom, shadow, softness and
 * ease in/out are bindable properties. When a setter stores a changed value, it forwards the value
 * to the injected IPropertiesPanel with a setter for the CursorMagnify category. The effect is
 * addressed as EffectType.Zoom for bypass, ease and revert-all calls. Revert commands ask the
 * panel to restore values rather than changing the fields here. UpdateRevertableProperties and
 * UpdateEaseInOutProperties bring the panel's state back into the revertable flags and ease
 * values.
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
using Theming.Colors;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    /// <summary>
    /// Change notification comes from ViewModelBase. The boolean result of SetProperty decides
    /// whether a new value is passed on to the panel.
    /// </summary>
    public class CursorMagnifyViewModel : WPFCommonViewModel.ViewModel.ViewModelBase, ICursorMagnifyViewModel
    {

        /// <summary>
        /// The one panel that receives every value change, revert and ease call in this class. It
        /// is also shared with the BypassableEffectViewModel built in the constructor.
        /// </summary>
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Queried on each change or revert, never cached. Value changes ask for the CursorMagnify
        /// category, and the revert commands ask for the revert setter.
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
        /// Built in the constructor, not injected, so each instance holds its own expander.
        /// </summary>
        public IPropertiesExpander PropertiesExpander { get; }

        /// <summary>
        /// Gets the preset view model
        /// </summary>
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        #endregion
        public CursorMagnifyViewModel(WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
                                       IGetPropertySetterProvider getPropertySetterProvider,
                                       IEffectModifier effectModifier,
                                       WPFCommonFiles.Interfaces.ITimelineSelectionState timelineSelectionState,
                                       IThemeColorPaletteFactory themeColorPaletteFactory,
                                       WPFCommonFiles.ViewModel.IColorPickerStateViewModel colorPickerStateViewModel,
                                       WPFCommonFiles.Interfaces.IHistoryFreezer historyFreezer,
                                       IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Every argument is checked before anything is stored, so a null throws
            // ArgumentNullException naming the parameter and no half-built instance is returned.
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

            //We don't need to save these as a local members
            EffectModifier = effectModifier;
            TimelineSelectionState = timelineSelectionState;
            ThemeColorPaletteFactory = themeColorPaletteFactory;
            ColorPickerStateViewModel = colorPickerStateViewModel;
            HistoryFreezer = historyFreezer;
            PresetableEffectViewModel = presetableEffectViewModel;

            // Bypass is keyed to EffectType.Zoom, the same effect type used by the ease and
            // RevertAll calls in this class.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectType.Zoom);

            this.PropertiesExpander = new PropertiesExpander();
        }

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
                // Only a change reported by SetProperty reaches the panel; assigning the same size
                // again sends nothing.
                if (SetProperty(ref _size, value))
                {
                    // The circle size is sent unchanged as CursorMagnifyCircleSize. Of the four
                    // values here, only softness is rescaled.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorMagnifyCircleSize, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorMagnify));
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

        #region Zoom
        /// <summary>
        /// Gets the value of the Zoom.
        /// </summary>
        /// <value>
        /// The zoom.
        /// </value>
        public double Zoom
        {
            get { return _zoom; }
            set
            {
                if (SetProperty(ref _zoom, value))
                {
                    // Zoom is sent as is, so a bound value of 2.0 arrives at the panel as 2.0
                    // under CursorMagnifyZoom.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorMagnifyZoom, _zoom, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorMagnify));
                }
            }
        }

        private double _zoom;

        /// <summary>
        /// Gets the value of the IsZoomRevertable.
        /// </summary>
        public bool IsZoomRevertable
        {
            get { return _isZoomRevertable; }
            set
            {
                SetProperty(ref _isZoomRevertable, value);
            }
        }
        private bool _isZoomRevertable;

        #endregion Zoom

        #region Shadow
        /// <summary>
        /// Gets the value of the Shadow.
        /// </summary>
        /// <value>
        /// The shadow.
        /// </value>
        public double Shadow
        {
            get { return _shadow; }
            set
            {
                if (SetProperty(ref _shadow, value))
                {
                    // Shadow is sent unscaled under CursorMagnifyShadow.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorMagnifyShadow, _shadow, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorMagnify));
                }
            }
        }
        
        private double _shadow;

        /// <summary>
        /// Gets the value of the IsShadowRevertable.
        /// </summary>
        public bool IsShadowRevertable
        {
            get { return _isShadowRevertable; }
            set
            {
                SetProperty(ref _isShadowRevertable, value);
            }
        }
        private bool _isShadowRevertable;

        #endregion Shadow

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
                    // Softness is held on a 0 to 100 scale and divided by 100 before sending, e.g.
                    // 25 becomes 0.25.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorMagnifySoftness, _softness / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.CursorMagnify));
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
                    _propertiesPanel.ChangeEffectEaseIn(EffectType.Zoom, _easeIn);
                    // IsEaseInRevertable is computed from EaseIn and has no field of its own.
                    // Without this notice, bindings would miss EaseIn moving to or from zero.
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
                    _propertiesPanel.ChangeEffectEaseOut(EffectType.Zoom, _easeOut);
                    // As with ease in, the computed IsEaseOutRevertable needs its own change
                    // notice each time EaseOut changes.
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



        #region Revert Commands

        private void RevertAll()
        {
            // All four value properties are reverted in one RevertEffect call. Ease in and ease
            // out are left out; only their own commands reset them.
            var revertableProperties = new List<PropertyType>() { PropertyType.CursorMagnifyCircleSize, PropertyType.CursorMagnifyZoom, PropertyType.CursorMagnifyShadow, PropertyType.CursorMagnifySoftness };
            _propertiesPanel.RevertEffect(EffectType.Zoom, revertableProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertAllCommand;
        /// <summary>
        /// Each command is created on first read and reused after that. Its can-execute delegate
        /// always returns true, so it never reports itself disabled.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll, () => { return true; }));

        private ICommand _revertSizeCommand;
        public ICommand RevertSizeCommand => _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(() =>
        {
            // Each single-property command reverts exactly one property type through
            // RevertPropertyValue with the revert setter.
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorMagnifyCircleSize, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertZoomCommand;
        public ICommand RevertZoomCommand => _revertZoomCommand ?? (_revertZoomCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorMagnifyZoom, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertShadowCommand;
        public ICommand RevertShadowCommand => _revertShadowCommand ?? (_revertShadowCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorMagnifyShadow, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertSoftnessCommand;
        public ICommand RevertSoftnessCommand => _revertSoftnessCommand ?? (_revertSoftnessCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorMagnifySoftness, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertEaseInCommand;
        public ICommand RevertEaseInCommand => _revertEaseInCommand ?? (_revertEaseInCommand = new RelayCommand(() =>
        {
            // Writes 0.0 to the panel directly and leaves _easeIn and IsEaseInRevertable
            // unchanged. They only update when EaseIn is set, e.g. through
            // UpdateEaseInOutProperties.
            _propertiesPanel.ChangeEffectEaseIn(EffectType.Zoom, 0.0);
        }, () => { return true; }));

        private ICommand _revertEaseOutCommand;
        public ICommand RevertEaseOutCommand => _revertEaseOutCommand ?? (_revertEaseOutCommand = new RelayCommand(() =>
        {
            // Like the ease-in command, this resets only the panel's value, not _easeOut.
            _propertiesPanel.ChangeEffectEaseOut(EffectType.Zoom, 0.0);
        }, () => { return true; }));

        #endregion Revert Commands

        #region Public methods
        /// <summary>
        /// Updates IsRevertable for all properties on the effect according to the revertableProperties.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Each flag is set on its own from membership in the list, so any mix of the four can
            // be true. The ease flags are not touched because they are computed from the ease
            // values.
            IsSizeRevertable = revertableProperties.Contains(PropertyType.CursorMagnifyCircleSize);
            IsSoftnessRevertable = revertableProperties.Contains(PropertyType.CursorMagnifySoftness);
            IsZoomRevertable = revertableProperties.Contains(PropertyType.CursorMagnifyZoom);
            IsShadowRevertable = revertableProperties.Contains(PropertyType.CursorMagnifyShadow);
        }
        #endregion PublicMethods

        /// <summary>
        /// Event update happens when one of the CursorMagnify properties have changed
        /// </summary>
        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            // Assigning through the setters means each changed value is also sent back to the
            // panel and raises its revertable notice, while an unchanged value does nothing.
            EaseIn = args.CursorMagnifyEaseIn;
            EaseOut = args.CursorMagnifyEaseOut;
        }
    }
}
