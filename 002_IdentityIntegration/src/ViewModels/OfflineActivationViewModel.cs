/*
 * Holds the state of the offline activation dialog: the certificate request to hand to the user,
 * the activation page address, and the license certificate the user brings back. The register
 * button stays disabled until that certificate is non-empty. The exit button goes through a
 * confirmation callback before reaching the base behaviour.
 */
using EditionConstantsCS;
using WPFElementsRes.Properties;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using WPFSharedFiles.Dialogs;

namespace IdentityIntegration.ViewModels
{
    public class OfflineActivationViewModel : ReusableDialogViewModel
    {
        private readonly Func<bool> _confirmCancellation;

        public string ActivationCertificateRequest
        {
            get { return _activationCertificateRequest; }
            set { SetProperty(ref _activationCertificateRequest, value); }
        }

        public string ActivationUrl { get; }

        public string LicenseCertificateFromWeb
        {
            get { return _licenseCertificateFromWeb; }
            set { SetProperty(ref _licenseCertificateFromWeb, value); }
        }

        public ICommand SaveAsCommand { get; }

        public OfflineActivationViewModel(ICommand saveAsCommand, Func<bool> confirmCancellation)
        {
            SaveAsCommand = saveAsCommand ?? throw new ArgumentNullException(nameof(saveAsCommand));
            _confirmCancellation = confirmCancellation ?? throw new ArgumentNullException(nameof(confirmCancellation));
            // Read through ResourceManager by an edition-specific key, so a missing entry leaves
            // this null.
            ActivationUrl = Resources.ResourceManager.GetString(EditionConstants.ActivationUrlResourceKey);

            ShowCheckbox = false;
            ShowThirdActionButton = false;
            ShowWindowCloseButton = false;
            PrimaryButtonText = Resources.IDS_License_Register;
            SecondaryButtonText = Resources.IDS_Exit;
        }

        [SuppressMessage("Performance", "CA1822:Mark members as static", Justification = "Hacky AF")]
        protected override bool PrimaryButtonCanClick()
        {
            // Enables the register button only once a non-empty certificate has been entered; null
            // keeps it disabled.
            return !string.IsNullOrEmpty(LicenseCertificateFromWeb);
        }

        protected override void SecondaryButtonHandler()
        {
            // The callback answers whether to keep going. Only a false answer reaches the base
            // secondary-button behaviour.
            if(!_confirmCancellation())
            {
                base.SecondaryButtonHandler();
            }
        }

        private string _activationCertificateRequest;
        private string _licenseCertificateFromWeb;
    }
}
