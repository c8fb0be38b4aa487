namespace WPFCommonFiles.ValidationRules
{
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Rejects text that holds a character that a file name cannot hold; the error shown is
    /// ErrorMessage's text.
    /// </summary>
    public class ContainsValidFilenameCharsValidationRule : ValidationRule
    {
        public ErrorMessageContainer ErrorMessage { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var text = value as string ?? string.Empty;
            return text.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                ? ValidationResult.ValidResult
                : new ValidationResult(false, ErrorMessage?.ErrorMessage);
        }
    }

    /// <summary>
    /// Holds a validation rule's message; a DependencyObject, so the message can be bound in XAML.
    /// </summary>
    public class ErrorMessageContainer : DependencyObject
    {
        public static readonly DependencyProperty ErrorMessageProperty =
            DependencyProperty.Register(nameof(ErrorMessage), typeof(string), typeof(ErrorMessageContainer));

        public string ErrorMessage
        {
            get => (string)GetValue(ErrorMessageProperty);
            set => SetValue(ErrorMessageProperty, value);
        }
    }
}
