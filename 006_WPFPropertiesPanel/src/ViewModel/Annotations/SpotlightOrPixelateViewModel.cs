/*
 * Exposes a single pixelation intensity setting for a callout, together with its revert command.
 * UpdateProperties takes the value and revert flag from the host. The Intensity setter converts
 * the UI value and forwards it to the IPropertiesPanel only once the panel is ready.
 */
using System;
using System.Windows.Input;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    public class SpotlightOrPixelateViewModel : ViewModelBase, ISpotlightOrPixelateViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }

        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }

        private double _intensity;
        private bool _isIntensityRevertable;
        private ICommand _revertIntensityCommand;

        public SpotlightOrPixelateViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider, IPresetableAnnotationViewModel presetableAnnotationViewModel, ICalloutSelectionStateViewModel calloutSelectionStateViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
        }

        public double Intensity
        {
            get => _intensity;
            set
            {
                // The new value is kept locally even when the panel is not ready; in that case
                // nothing is sent.
                if (SetProperty(ref _intensity, value) && _propertiesPanel.IsReady)
                {
                    // The UI works in hundreds and the panel in fractions: an Intensity of 75 is
                    // sent as 0.75.
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.Pixelation, PropertyType.CalloutSectionProperties_PixelationIntensity, _intensity / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Pixelation));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value);
        }

        /// <summary>
        /// Cached on first use and always executable. It resets only the pixelation intensity
        /// through the provider's revert setter.
        /// </summary>
        public ICommand RevertIntensityCommand =>
            _revertIntensityCommand ??
            (_revertIntensityCommand = new RelayCommand(
                () => _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.CalloutSectionProperties_PixelationIntensity, CalloutType.Pixelation, _getPropertySetterProvider.GetRevertPropertySetter()),
                () => true));

        public void UpdateProperties(SpotlightOrPixelateEventArgs args)
        {
            // Because this goes through the setter, an incoming value that differs from the stored
            // one is sent back to the panel as well.
            Intensity = args.Intensity;
            IsIntensityRevertable = args.IsIntensityRevertable;
        }
    }
}
