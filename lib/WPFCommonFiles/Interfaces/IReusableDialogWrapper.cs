/*
 * Shows modal dialogs in several shapes. Message boxes come in one-, two- and three-button forms,
 * and each button text is matched by position to the Action run when that button is chosen. Other
 * overloads show arbitrary dialog content, a validated single-line text prompt and a confirmation
 * dialog.
 */
namespace WPFCommonFiles.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using WPFCommonFiles.Extensibility.Dialogs;
    using WPFSharedFiles.Dialogs;

    /// <summary>
    /// Shows the product's modal dialogs: message boxes whose buttons run actions, confirmations,
    /// a text prompt and any dialog content.
    /// </summary>
    public interface IReusableDialogWrapper
    {
        void ShowModal(string message, MessageBoxImage image);

        void ShowModal(string title, string message, MessageBoxImage image);

        void ShowModal(string title, string message, string primaryButtonText, string secondaryButtonText, MessageBoxImage image,
            Action primaryAction, Action secondaryAction);

        /// <summary>
        /// The three button texts match primaryAction, secondaryAction and thirdAction in that
        /// order.
        /// </summary>
        void ShowModal(string title, string message, string primaryButtonText, string secondaryButtonText, string thirdButtonText,
            MessageBoxImage image, Action primaryAction, Action secondaryAction, Action thirdAction);

        bool ShowModal(ReusableDialogContent content, Window owner, bool showInTaskbar);

        /// <summary>
        /// The text prompt runs the entered text through the given validation rules, limits it to
        /// maxLength characters, starts with initialText and returns a string.
        /// </summary>
        string ShowModal(Window owner, string title, string label, IEnumerable<ValidationRule> validationRules, int maxLength, string initialText);

        bool ShowModalConfirmationDialog(ConfirmationDialogViewModel viewModel, Window owner);
    }
}
