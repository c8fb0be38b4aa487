// Stand-in for the sign-in library's account windows (Identity.Product.UI): one plain window with
// the screen's text and image, an optional element and a row of buttons.
namespace Identity.Product.UI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Media;
    using Identity.Product.Services.Model;
    using Identity.Product.UI.Interfaces;

    public class AccountWindow : Window
    {
        private static readonly ResourceDictionary ButtonStyles = new ResourceDictionary { Source = new Uri("/Identity-UI-Win;component/ResourceDictionaries/ButtonStyles.xaml", UriKind.Relative) };
        private readonly StackPanel _body = new StackPanel { Margin = new Thickness(16), MaxWidth = 420 };
        private readonly StackPanel _buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 16, 0, 0) };
        private readonly ProductData.Colors _colors;

        public AccountWindow(string title, ProductData productData, IntPtr owner)
        {
            Title = string.IsNullOrEmpty(productData.Name) ? title : productData.Name + " - " + title;
            Icon = productData.Icon;
            _colors = productData.ProductColors;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = owner == IntPtr.Zero ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;
            new WindowInteropHelper(this).Owner = owner;
            Resources.MergedDictionaries.Add(ButtonStyles);
            var root = new DockPanel();
            DockPanel.SetDock(_buttons, Dock.Bottom);
            _body.Children.Add(_buttons);
            root.Children.Add(_body);
            Content = root;
        }

        public void AddContent(IContent content)
        {
            if (content == null)
            {
                return;
            }

            var image = content.Image == null ? null : new Image { Source = content.Image, MaxHeight = 96, Margin = new Thickness(0, 0, 0, 8) };
            if (image != null && content.ImageAboveHeadline)
            {
                Add(image);
            }

            AddText(content.Headline, FontWeights.Bold);
            if (image != null && !content.ImageAboveHeadline)
            {
                Add(image);
            }

            AddText(content.BodyText, FontWeights.Normal);
        }

        public void AddText(string text, FontWeight weight)
        {
            if (!string.IsNullOrEmpty(text))
            {
                Add(new TextBlock { Text = text, FontWeight = weight, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8), Foreground = new SolidColorBrush(_colors.TextColor) });
            }
        }

        public void Add(UIElement element) => _body.Children.Insert(_body.Children.Count - 1, element);

        /// <summary>
        /// The first button is the primary one, in the product's colours. A button whose action
        /// gives true closes the window.
        /// </summary>
        public void AddButton(string caption, Func<bool> action)
        {
            var button = new Button { Content = caption, Style = (Style)ButtonStyles["Identity.SecondaryButton"] };
            if (_buttons.Children.Count == 0)
            {
                button.Background = new SolidColorBrush(_colors.PrimaryButtonColor);
                button.Foreground = new SolidColorBrush(_colors.PrimaryButtonForegroundColor);
                button.IsDefault = true;
            }

            button.Click += (sender, e) =>
            {
                if (action())
                {
                    Close();
                }
            };
            _buttons.Children.Add(button);
        }

        /// <summary>
        /// Shows the window modally and then frees its elements, so that a shared control can be
        /// shown again elsewhere.
        /// </summary>
        public void ShowModal()
        {
            ShowDialog();
            _body.Children.Clear();
        }
    }
}
