/*
 * Shows the properties panel as a Grid bound to its DataContext; the ViewModel and
 * PropertiesPanelVisualState properties both read and write that one DataContext, so setting
 * either replaces the other.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanel : Grid
    {
        public PropertiesPanel(WPFPropertiesPanel.ViewModel.PropertiesPanelViewModel propertiesPanelViewModel) : base()
        {
            InitializeComponent();
            this.ViewModel = propertiesPanelViewModel;
        }

        public WPFPropertiesPanel.ViewModel.IPropertiesPanelViewModel ViewModel
        {
            // Yields null unless DataContext holds a PropertiesPanelViewModel, as happens after
            // PropertiesPanelVisualState is set.
            get { return DataContext as WPFPropertiesPanel.ViewModel.PropertiesPanelViewModel; }
            set
            {
                DataContext = value;
            }             
        }


        public WPFCommonFiles.IPropertiesPanelVisualState PropertiesPanelVisualState
        {
            get { return DataContext as WPFCommonFiles.IPropertiesPanelVisualState; }
            set
            {
                DataContext = value;
            }
        }
    }
}
