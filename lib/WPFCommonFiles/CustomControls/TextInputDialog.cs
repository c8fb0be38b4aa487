/*
 * Builds the text prompt that ReusableDialogWrapper shows. The view model re-runs its validation
 * rules on each change of Text and stores the first error. The content binds a text box, updating
 * on every keystroke, and an error line to that view model, so OK's enabled state follows the
 * typing.
 */
namespace WPFCommonFiles.CustomControls
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using WPFSharedFiles.Dialogs;

    /// <summary>
    /// A text prompt: OK is enabled while the text is not blank and every validation rule accepts
    /// it; the first rule that fails gives the error shown under the box.
    /// </summary>
    public class TextInputDialogViewModel : ReusableDialogViewModel
    {
        private readonly List<ValidationRule> _validationRules;
        private string _text;
        private string _errorText;

        public TextInputDialogViewModel(IEnumerable<ValidationRule> validationRules)
        {
            // The rules are copied into a list, so the caller's sequence is read once; a null
            // sequence gives no rules, and then only blank text is refused.
            _validationRules = validationRules?.ToList() ?? new List<ValidationRule>();
        }

        public string Label { get; set; }

        public string Text
        {
            get => _text;
            set
            {
                // Validation runs only when the value actually changes, including the initial text
                // set in the wrapper's initializer; setting the same text again keeps the current
                // error.
                if (SetProperty(ref _text, value))
                {
                    // Rules run in order with the current culture, and FirstOrDefault stops at the
                    // first failure, so later rules are not evaluated. With no failure, or a
                    // failure without ErrorContent, ErrorText becomes null, which
                    // PrimaryButtonCanClick counts as valid.
                    ErrorText = _validationRules.Select(rule => rule.Validate(value, CultureInfo.CurrentCulture))
                                                .FirstOrDefault(result => !result.IsValid)?.ErrorContent?.ToString();
                }
            }
        }

        public string ErrorText
        {
            get => _errorText;
            private set => SetProperty(ref _errorText, value);
        }

        protected override bool PrimaryButtonCanClick() => !string.IsNullOrWhiteSpace(Text) && ErrorText == null;
    }

    /// <summary>
    /// The label, the text box and the error line of a TextInputDialogViewModel.
    /// </summary>
    public class TextInputDialogContent : ReusableDialogContent
    {
        public TextInputDialogContent(TextInputDialogViewModel viewModel, int maxLength)
        {
            ViewModel = viewModel;
            var textBox = new TextBox { MaxLength = maxLength, Margin = new Thickness(0, 6, 0, 6) };
            textBox.SetBinding(TextBox.TextProperty, new Binding(nameof(TextInputDialogViewModel.Text)) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var error = new TextBlock { TextWrapping = TextWrapping.Wrap };
            error.SetBinding(TextBlock.TextProperty, new Binding(nameof(TextInputDialogViewModel.ErrorText)));
            var panel = new StackPanel();
            // The label is copied once here, so later changes to Label do not show.
            panel.Children.Add(new TextBlock { Text = viewModel.Label });
            panel.Children.Add(textBox);
            panel.Children.Add(error);
            Content = panel;
            // Focus is deferred to Loaded so that the caret is in the box as soon as the dialog
            // shows.
            Loaded += (sender, e) => textBox.Focus();
        }
    }
}
