/*
 * Tracks whether the properties panel is open. A toggle command flips it, and a
 * FocusOnMarkerNameEvent forces it open.
 */
using System;
using Prism.Events;
using WPFCommonFiles;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.DataTypes;


namespace WPFPropertiesPanel.ViewModel
{
    public class PropertiesPanelVisualStateViewModel : ViewModelBase, IPropertiesPanelVisualState
    {
        private readonly IEventAggregator _eventAggregator;


        public PropertiesPanelVisualStateViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            // Publishing the marker-name focus event only ever opens the panel, never closes it.
            _eventAggregator.GetEvent<FocusOnMarkerNameEvent>().Subscribe(OpenPropertiesPanel);

            TogglePropertiesCommand = new RelayCommand(ToggleProperties, () => true);
        }

        public ICommand TogglePropertiesCommand { get; }

        private void ToggleProperties()
        {
            IsPanelOpen = !IsPanelOpen;
        }

        /// <summary>
        /// Starts false, so the panel begins closed until something opens it.
        /// </summary>
        private bool _isPanelOpen;
        public bool IsPanelOpen
        {
            get { return _isPanelOpen; }
            set
            {
                SetProperty(ref _isPanelOpen, value);
            }
        }

        private void OpenPropertiesPanel()
        {
            IsPanelOpen = true;
        }
    }
}
