/*
 * Provides a WPF trigger action that, when fired, puts the string form of its bindable
 * ClipboardObject on the clipboard. The trigger's parameter is not used.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interactivity;

namespace IdentityIntegration.UI
{
    [ExcludeFromCodeCoverage]
    public class CopyToClipboardAction : TriggerAction<DependencyObject>
    {
        /// <summary>
        /// Registered as a dependency property so XAML can bind the object to copy.
        /// </summary>
        public static readonly DependencyProperty ClipboardObjectProperty =
            DependencyProperty.Register("ClipboardObject", typeof(object), typeof(CopyToClipboardAction));

        public object ClipboardObject
        {
            get { return GetValue(ClipboardObjectProperty); }
            set { SetValue(ClipboardObjectProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            Clipboard.SetText(ClipboardObject?.ToString());
        }
    }
}
