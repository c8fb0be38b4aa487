/*
 * Sets the view model's timeline selection flag ShowAllEffectsOnMedia to true when this control
 * loads and back to false when it unloads.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelMedia.xaml
    /// </summary>
    public partial class PropertiesPanelMedia : UserControl
    {
        private ViewModel.PropertiesPanelViewModel ViewModel { get; set; }

        public PropertiesPanelMedia()
        {
            InitializeComponent();

            this.Loaded += PropertiesPanelMediaLoaded;
            this.Unloaded += PropertiesPanelMediaUnloaded;
        }

        /// <summary>
        /// Clears the flag on the view model captured at load, even if DataContext changed since.
        /// </summary>
        void PropertiesPanelMediaUnloaded(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
                this.ViewModel.TimelineSelectionState.ShowAllEffectsOnMedia = false;
        }

        void PropertiesPanelMediaLoaded(object sender, RoutedEventArgs e)
        {
            // A null or differently typed DataContext leaves ViewModel null, so both handlers do
            // nothing.
            this.ViewModel = this.DataContext as ViewModel.PropertiesPanelViewModel;

            if (this.ViewModel != null)
                this.ViewModel.TimelineSelectionState.ShowAllEffectsOnMedia = true;
        }
    }
}
