// Stand-in for the sign-in library's sign-in control (Identity.Product.UI.Controls): instead of
// the sign-in service's pages it asks for the e-mail address to sign in with.
namespace Identity.Product.UI.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    public class SignInControl : UserControl
    {
        private static SignInControl _globalSignInControl;
        private readonly TextBox _emailAddressBox = new TextBox { MinWidth = 280, Margin = new Thickness(0, 4, 0, 0) };

        public SignInControl()
        {
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = "E-mail address" });
            panel.Children.Add(_emailAddressBox);
            Content = panel;
        }

        /// <summary>
        /// The one control that every account controller of the process shows.
        /// </summary>
        public static SignInControl GlobalSignInControl => _globalSignInControl ?? (_globalSignInControl = new SignInControl());

        public string EmailAddress => _emailAddressBox.Text.Trim();
    }
}
