/*
 * Defines a content control carrying an integer StepValue, 0 by default, that styles can bind to.
 * The static constructor points the default style key at StepPanel, so a theme style for this type
 * applies instead of ContentControl's.
 */
using System.Windows;
using System.Windows.Controls;

namespace IdentityIntegration.UI
{
    public class StepPanel : ContentControl
    {
        public static readonly DependencyProperty StepValueProperty = DependencyProperty.Register("StepValue", typeof(int), typeof(StepPanel), new PropertyMetadata(0));

        public int StepValue
        {
            get { return (int)GetValue(StepValueProperty); }
            set { SetValue(StepValueProperty, value); }
        }

        static StepPanel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StepPanel), new FrameworkPropertyMetadata(typeof(StepPanel)));
        }
    }
}
