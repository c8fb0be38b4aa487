/*
 * Shows the recording window and binds its XAML to a view model the caller supplies.
 */
using System.Windows;
using System.Windows.Controls;
using WPFRecorderInterop;

namespace WPFRecorder.RecordingUI
{
    /// <summary>
    /// Interaction logic for RecordingWindow.xaml
    /// </summary>
    public partial class RecordingWindow : Window
    {
        public RecordingWindow(RecorderWindowViewModel vm)
        {
            // Set before InitializeComponent, so bindings built from the XAML already see the view
            // model.
            DataContext = vm;
            InitializeComponent();
        }

    }
}
