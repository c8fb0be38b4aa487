/*
 * Drives the offline activation and deactivation view models through their commands and watches
 * CloseRequested to see how the dialog would close. A do-nothing command is passed in, and
 * delegates stand in for the user's answers.
 */
namespace IdentityIntegration.Tests
{
    using System;
    using System.Windows.Input;
    using IdentityIntegration.ViewModels;
    using Xunit;

    public class OfflineDialogViewModelTests
    {
        /// <summary>
        /// This is passed where the view models take a command of their own; it never raises
        /// CanExecuteChanged and does nothing when run.
        /// </summary>
        private class NoCommand : ICommand
        {
            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter)
            {
            }
        }

        [Fact]
        public void RegisterIsEnabledOnlyOnceACertificateIsEntered()
        {
            var viewModel = new OfflineActivationViewModel(new NoCommand(), () => false) { ActivationCertificateRequest = "request" };
            bool? closedWith = null;
            viewModel.CloseRequested += (sender, result) => closedWith = result;

            // With a request set but no certificate from the web, the primary button is disabled.
            // Entering a certificate enables it, and running it closes the dialog with true.
            Assert.False(viewModel.PrimaryButtonCommand.CanExecute(null));
            viewModel.LicenseCertificateFromWeb = "certificate";
            Assert.True(viewModel.PrimaryButtonCommand.CanExecute(null));
            viewModel.PrimaryButtonCommand.Execute(null);
            Assert.True(closedWith);
        }

        [Fact]
        public void ExitClosesOnlyWhenTheUserDoesNotContinue()
        {
            var keepActivating = true;
            var viewModel = new OfflineActivationViewModel(new NoCommand(), () => keepActivating);
            bool? closedWith = null;
            viewModel.CloseRequested += (sender, result) => closedWith = result;

            // The delegate answers whether to keep activating. While it returns true, Exit raises
            // no close; once it returns false, the dialog closes with false.
            viewModel.SecondaryButtonCommand.Execute(null);
            Assert.Null(closedWith);
            keepActivating = false;
            viewModel.SecondaryButtonCommand.Execute(null);
            Assert.False(closedWith);
        }

        [Fact]
        public void DeactivationCertificateIsMadeOnlyAfterConfirmation()
        {
            var confirmed = false;
            var made = 0;
            // Each call of the generator increments made, so made counts the certificates produced
            // and the first one is "certificate 1".
            var viewModel = new OfflineDeactivationViewModel(new NoCommand(), () => "certificate " + ++made, () => confirmed);

            // Without confirmation the command must not call the generator at all.
            viewModel.GenerateDeactivationCertificateCommand.Execute(null);
            Assert.Equal(0, made);
            Assert.False(viewModel.HasGeneratedCertificate);
            confirmed = true;
            viewModel.GenerateDeactivationCertificateCommand.Execute(null);
            Assert.Equal("certificate 1", viewModel.DeactivationCertificateRequest);
            Assert.True(viewModel.HasGeneratedCertificate);
        }
    }
}
