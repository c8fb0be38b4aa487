namespace WPFCommonControls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A tab control with the panel's flat look: its style and template are in Themes/Generic.xaml.
    /// </summary>
    public class CustomTabControl : TabControl
    {
        static CustomTabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomTabControl), new FrameworkPropertyMetadata(typeof(CustomTabControl)));
        }
    }
}
