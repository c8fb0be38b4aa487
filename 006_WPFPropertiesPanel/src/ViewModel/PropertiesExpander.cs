/*
 * Shows or hides a properties section through a visibility value that a command flips.
 */
using InteropDependencies;
using System.Windows;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel
{
    public class PropertiesExpander : ViewModelBase, IPropertiesExpander
    {

        /// <summary>
        /// Starts at the default Visibility value, Visible, so the first toggle collapses the
        /// section.
        /// </summary>
        private Visibility _contentsVisibility;
        public Visibility PropertiesVisibility
        {
            get { return _contentsVisibility; }
            set
            {
                SetProperty(ref _contentsVisibility, value);
            }
        }
        private void ToggleExpander()
        {
            // Any value other than Visible, including Hidden, toggles to Visible.
            PropertiesVisibility = PropertiesVisibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        private ICommand _toggleExpanderCommand;
        public ICommand ToggleExpanderCommand
        {
            get { return _toggleExpanderCommand ?? (_toggleExpanderCommand = new RelayCommand(ToggleExpander, () => true)); }
        }
    }
}
