/*
 * Wraps ReusableDialog behind IReusableDialogWrapper. The message-box overloads narrow down to the
 * nine-argument one, filling in an OK button, no secondary or third button and no actions. That
 * overload records in ButtonActionViewModel which button closed the dialog and runs that button's
 * action after ShowModal returns. The text-input and confirmation overloads instead pass a content
 * object to the bool overload and read its result.
 */
namespace WPFCommonFiles.CustomControls
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using WPFCommonFiles.Extensibility.Dialogs;
    using WPFCommonFiles.Interfaces;
    using WPFElementsRes.Properties;
    using WPFSharedFiles.Dialogs;

    /// <summary>
    /// Shows each dialog in a ReusableDialog; once it has closed, the action of the button that
    /// closed it runs.
    /// </summary>
    public class ReusableDialogWrapper : IReusableDialogWrapper
    {
        /// <summary>
        /// Uses an empty title; the only button is OK, with no action.
        /// </summary>
        public void ShowModal(string message, MessageBoxImage image) => ShowModal(string.Empty, message, image);

        public void ShowModal(string title, string message, MessageBoxImage image) =>
            ShowModal(title, message, Resources.IDS_OK, null, image, null, null);

        public void ShowModal(string title, string message, string primaryButtonText, string secondaryButtonText, MessageBoxImage image,
            Action primaryAction, Action secondaryAction) =>
            ShowModal(title, message, primaryButtonText, secondaryButtonText, null, image, primaryAction, secondaryAction, null);

        public void ShowModal(string title, string message, string primaryButtonText, string secondaryButtonText, string thirdButtonText,
            MessageBoxImage image, Action primaryAction, Action secondaryAction, Action thirdAction)
        {
            // The third button is shown only when it has text, so a null or empty thirdButtonText
            // hides it even when thirdAction is set.
            var viewModel = new ButtonActionViewModel(primaryAction, secondaryAction, thirdAction)
            {
                ThirdButtonText = thirdButtonText,
                ShowThirdActionButton = !string.IsNullOrEmpty(thirdButtonText)
            };
            ReusableDialog.ShowModal(new MessageBoxContent(viewModel, title, message, primaryButtonText, secondaryButtonText, image));
            // ChosenAction stays null when the dialog closes without any of the three buttons, and
            // a button given a null action also leaves nothing to run.
            viewModel.ChosenAction?.Invoke();
        }

        public bool ShowModal(ReusableDialogContent content, Window owner, bool showInTaskbar) =>
            ReusableDialog.ShowModal(content, owner, showInTaskbar);

        public string ShowModal(Window owner, string title, string label, IEnumerable<ValidationRule> validationRules, int maxLength, string initialText)
        {
            var viewModel = new TextInputDialogViewModel(validationRules)
            {
                HeaderText = title,
                Label = label,
                Text = initialText,
                PrimaryButtonText = Resources.IDS_OK,
                SecondaryButtonText = Resources.IDS_Cancel
            };
            // A false result from the dialog gives null; a true one gives the view model's current
            // text.
            return ShowModal(new TextInputDialogContent(viewModel, maxLength), owner, false) ? viewModel.Text : null;
        }

        public bool ShowModalConfirmationDialog(ConfirmationDialogViewModel viewModel, Window owner) =>
            ShowModal(new ConfirmationDialogContent(viewModel), owner, false);

        /// <summary>
        /// Remembers the action of the button that closed the dialog.
        /// </summary>
        private class ButtonActionViewModel : ReusableDialogViewModel
        {
            private readonly Action _primaryAction;
            private readonly Action _secondaryAction;
            private readonly Action _thirdAction;

            public ButtonActionViewModel(Action primaryAction, Action secondaryAction, Action thirdAction)
            {
                _primaryAction = primaryAction;
                _secondaryAction = secondaryAction;
                _thirdAction = thirdAction;
            }

            public Action ChosenAction { get; private set; }

            protected override void PrimaryButtonHandler()
            {
                // The action is recorded before the base handler runs, so ChosenAction is set
                // whatever the base handler then does.
                ChosenAction = _primaryAction;
                base.PrimaryButtonHandler();
            }

            protected override void SecondaryButtonHandler()
            {
                ChosenAction = _secondaryAction;
                base.SecondaryButtonHandler();
            }

            protected override void ThirdButtonHandler()
            {
                ChosenAction = _thirdAction;
                base.ThirdButtonHandler();
            }
        }
    }
}
