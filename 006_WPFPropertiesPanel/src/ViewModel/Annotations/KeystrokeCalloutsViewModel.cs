/*
 * Backs the keystroke callout section of the properties panel: a list of callout shapes, the
 * chosen shape, the key text, and the revert flags and commands.
 * UpdateKeystrokeCalloutSectionProperties fills the section from KeystrokeCalloutEventArgs. The
 * SelectedCallout and Keystrokes setters forward changes to IPropertiesPanel. Shape revert runs
 * through the panel and key revert through IPropertyReverter, and the shape list is built once, on
 * first read.
 */
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles;
using WPFCommonFiles.Annotations;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    public class KeystrokeCalloutsViewModel : ViewModelBase
    {
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Built by OnLoadKeystrokeCallouts on the first read of KeystrokeCallouts and then reused;
        /// Lazy makes that build run once.
        /// </summary>
        private readonly Lazy<List<CalloutShapeComboBoxItem>> _keystrokeCallouts;
        private CalloutShapeComboBoxItem _selectedCallout;
        private bool _isKeystrokeCalloutShapeRevertable;
        private ICommand _revertShapeCommand;
        private string _keystrokes;
        private ICommand _revertKeystrokeCommand;
        private bool _isKeystrokeCalloutRevertable;
        private ICommand _revertKeystrokeCalloutCommand;
        private bool _isKeystrokeCalloutKeyRevertable;
        private readonly IPropertyReverter _propertyReverter;

        public KeystrokeCalloutsViewModel(IPropertiesPanel propertiesPanel, IPropertyReverter propertyReverter,
            IPresetableAnnotationViewModel presetableAnnotationViewModel, ICalloutSelectionStateViewModel calloutSelectionStateViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _propertyReverter = propertyReverter ?? throw new ArgumentNullException(nameof(propertyReverter));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            _keystrokeCallouts = new Lazy<List<CalloutShapeComboBoxItem>>(OnLoadKeystrokeCallouts);
        }

        public List<CalloutShapeComboBoxItem> KeystrokeCallouts => _keystrokeCallouts.Value;

        /// <summary>
        /// Keeps the order of AnnotationCollections.KeystrokeCallouts and skips any entry whose
        /// file name is absent from LegacyCalloutFileToShapeMap, so such callouts never appear in
        /// the list; each item pairs the file name with its mapped shape name and type.
        /// </summary>
        private List<CalloutShapeComboBoxItem> OnLoadKeystrokeCallouts()
        {
            List<CalloutShapeComboBoxItem> keystrokeCallouts = new List<CalloutShapeComboBoxItem>();

            foreach (AnnotationData item in AnnotationCollections.KeystrokeCallouts)
            {
                if (CalloutConverter.LegacyCalloutFileToShapeMap.TryGetValue(item.FileName, out string name))
                    keystrokeCallouts.Add(new CalloutShapeComboBoxItem(item.FileName, name, item.Type));
            }
            return keystrokeCallouts;
        }
        public CalloutShapeComboBoxItem SelectedCallout
        {
            get => _selectedCallout;
            set
            {
                // Pushes to the panel only when the value changed, is not null and its shape maps
                // back to a file name; clearing the selection to null updates the binding but
                // changes nothing in the panel.
                if (SetProperty(ref _selectedCallout, value) && _selectedCallout != null && CalloutConverter.LegacyCalloutShapeToFileMap.TryGetValue(_selectedCallout.CalloutShape, out string fileName))
                    _propertiesPanel.ChangeCalloutType(CalloutType.KeystrokeCallout, fileName, _selectedCallout.Type);
            }
        }
        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
        public bool IsKeystrokeCalloutShapeRevertable
        {
            get => _isKeystrokeCalloutShapeRevertable;
            set => SetProperty(ref _isKeystrokeCalloutShapeRevertable, value);
        }
        /// <summary>
        /// Commands are created on first read and cached; shape revert goes through the panel,
        /// while key revert below goes through IPropertyReverter.
        /// </summary>
        public ICommand RevertShapeCommand => _revertShapeCommand ?? (_revertShapeCommand = new RelayCommand(() => { _propertiesPanel.RevertCalloutShape(CalloutType.KeystrokeCallout); }));
        public string Keystrokes
        {
            get => _keystrokes;
            set
            {
                // Any changed value, including an empty string, is forwarded as the keystroke key.
                if (SetProperty(ref _keystrokes, value))
                    _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.KeystrokeCallout, PropertyType.KeystrokeCalloutKey, _keystrokes);
            }
        }
        public ICommand RevertKeystrokeCommand => _revertKeystrokeCommand ?? (_revertKeystrokeCommand = new RelayCommand(() => { _propertyReverter.RevertCalloutProperty(PropertyType.KeystrokeCalloutKey, CalloutType.KeystrokeCallout); }));
        public bool IsKeystrokeCalloutRevertable
        {
            get => _isKeystrokeCalloutRevertable;
            set => SetProperty(ref _isKeystrokeCalloutRevertable, value);
        }
        public bool IsKeystrokeCalloutKeyRevertable
        {
            get => _isKeystrokeCalloutKeyRevertable;
            set => SetProperty(ref _isKeystrokeCalloutKeyRevertable, value);
        }
        public void UpdateKeystrokeCalloutSectionProperties(KeystrokeCalloutEventArgs args)
        {
            // NoKeystroke clears the selection; otherwise the first list item whose file maps to
            // the incoming key style is chosen, or null if none does. Reading KeystrokeCallouts
            // here builds the list if it was not built yet.
            SelectedCallout = args.KeyStyle == KeystrokeStyle.NoKeystroke ? null 
                : KeystrokeCallouts.FirstOrDefault(x => CalloutConverter.FilenametoKeystyleMap[x.CalloutFileName] == args.KeyStyle);

            // Since both setters forward changes, refreshing from args also sends a changed shape
            // or key back to the panel.
            Keystrokes = args.KeyStyle == KeystrokeStyle.NoKeystroke ? string.Empty : args.Key;

            IsKeystrokeCalloutShapeRevertable = args.IsShapeRevertable;
            IsKeystrokeCalloutKeyRevertable = args.IsKeyRevertable;

            // The section-level flag is set whenever either part can be reverted.
            IsKeystrokeCalloutRevertable = args.IsKeyRevertable || args.IsShapeRevertable;

        }
    }
}
