/*
 * A WPF user control whose code-behind only loads its XAML and adds a bool dependency property,
 * PropertiesShowing, so XAML or a parent can set or bind it.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for UnsupportedEffectsMessageLineSeparator.xaml
    /// </summary>
    public partial class UnsupportedEffectsMessageLineSeparator : UserControl
    {
        /// <summary>
        /// Registered as "PropertiesShowing" with a default of false, which it reports until
        /// something sets it.
        /// </summary>
        public static readonly DependencyProperty PropertiesShowingProperty =
        DependencyProperty.Register(
        "PropertiesShowing",
        typeof( bool ),
        typeof( UnsupportedEffectsMessageLineSeparator ),
        new PropertyMetadata( false )
      );

        public UnsupportedEffectsMessageLineSeparator()
        {
            InitializeComponent();
        }

        public bool PropertiesShowing
        {
            // GetValue returns object, so the value is cast back to the registered bool type.
            get { return (bool)GetValue( PropertiesShowingProperty ); }
            set { SetValue( PropertiesShowingProperty, value ); }
        }
    }
}
