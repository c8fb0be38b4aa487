/*
 * Normalizes a URL typed into the attached text box when the box loses focus: the text goes by
 * reference through a helper, and whatever comes back replaces the box's text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using WPFCommonFiles.Helpers;

namespace WPFPropertiesPanel.AttachedBehaviors
{
    public class AddProtocolTextBoxValueOnFocusLostBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            AssociatedObject.LostFocus += OnLostFocus;
            // Both focus events are handled, so one focus change can run the fix-up twice on the
            // same text.
            AssociatedObject.LostKeyboardFocus += OnLostFocus;
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            string urlText = AssociatedObject.Text;
            EffectTypeHelper.FixUpHotspotURL(ref urlText);

            AssociatedObject.Text = urlText;
        }
    }
}
