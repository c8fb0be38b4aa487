/*
 * The constructor fills a ReusableDialogViewModel with the title and button texts, then lays out a
 * DockPanel with an optional 32-pixel system icon docked left and the wrapping message beside it.
 * IconFor maps the MessageBoxImage to a System.Drawing system icon, which is converted to a WPF
 * bitmap through its handle.
 */
namespace WPFSharedFiles.Dialogs
{
    using System;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// A message box for ReusableDialog: the system icon of the image, the message and the buttons.
    /// </summary>
    public class MessageBoxContent : ReusableDialogContent
    {
        /// <summary>
        /// Uses a fresh view model; the other constructor lets a caller pass a subclass, for
        /// example one that overrides PrimaryButtonCanClick.
        /// </summary>
        public MessageBoxContent(string title, string message, string primaryButtonText, string secondaryButtonText, MessageBoxImage image)
            : this(new ReusableDialogViewModel(), title, message, primaryButtonText, secondaryButtonText, image)
        {
        }

        public MessageBoxContent(ReusableDialogViewModel viewModel, string title, string message, string primaryButtonText, string secondaryButtonText, MessageBoxImage image)
        {
            viewModel.HeaderText = title;
            viewModel.PrimaryButtonText = primaryButtonText;
            viewModel.SecondaryButtonText = secondaryButtonText;
            // A null or empty secondaryButtonText hides the secondary button, overriding the view
            // model's default of shown.
            viewModel.ShowSecondaryActionButton = !string.IsNullOrEmpty(secondaryButtonText);
            ViewModel = viewModel;

            var panel = new DockPanel();
            var icon = IconFor(image);
            // An image with no mapped icon, such as None, leaves the panel holding only the
            // message.
            if (icon != null)
            {
                var picture = new System.Windows.Controls.Image
                {
                    Width = 32,
                    Height = 32,
                    Margin = new Thickness(0, 0, 12, 0),
                    VerticalAlignment = VerticalAlignment.Top,
                    Source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions())
                };
                DockPanel.SetDock(picture, Dock.Left);
                panel.Children.Add(picture);
            }

            // Added last, so the DockPanel's last child fills the space to the right of the icon;
            // MaxWidth 420 makes long messages wrap.
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 420 });
            Content = panel;
        }

        private static Icon IconFor(MessageBoxImage image)
        {
            switch (image)
            {
                case MessageBoxImage.Error:
                    return SystemIcons.Error;
                case MessageBoxImage.Warning:
                    return SystemIcons.Warning;
                case MessageBoxImage.Question:
                    return SystemIcons.Question;
                case MessageBoxImage.Information:
                    return SystemIcons.Information;
                default:
                    return null;
            }
        }
    }
}
