/*
 * Drives the offline deactivation dialog. A command asks for confirmation and, if it is given,
 * fetches a deactivation certificate from the supplied provider into
 * DeactivationCertificateRequest, where SaveAsCommand can save it. Only the OK button is shown.
 * HasGeneratedCertificate, derived from the stored certificate, tells the hosting dialog whether
 * one was produced.
 */
using EditionConstantsCS;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using System;
using System.Windows.Input;
using WPFSharedFiles.Dialogs;

namespace IdentityIntegration.ViewModels
{
    public class OfflineDeactivationViewModel : ReusableDialogViewModel
    {
        public string DeactivationCertificateRequest
        {
            get
            {
                return _deactivationCertificateRequest;
            }

            set
            {
                SetProperty(ref _deactivationCertificateRequest, value);
                // HasGeneratedCertificate is computed from this value, so its change is raised by
                // hand for bindings to update.
                OnPropertyChanged(nameof(HasGeneratedCertificate));
            }
        }

        public string DeactivationUrl { get; }

        public bool HasGeneratedCertificate => !string.IsNullOrEmpty(DeactivationCertificateRequest);

        public ICommand GenerateDeactivationCertificateCommand { get; }

        public ICommand SaveAsCommand { get; }

        public OfflineDeactivationViewModel(ICommand saveAsCommand, Func<string> deactivationCertificateProvider, Func<bool> confirmDeactivation)
        {
            SaveAsCommand = saveAsCommand ?? throw new ArgumentNullException(nameof(saveAsCommand));
            _deactivationCertificateProvider = deactivationCertificateProvider ?? throw new ArgumentNullException(nameof(deactivationCertificateProvider));
            _confirmDeactivation = confirmDeactivation ?? throw new ArgumentNullException(nameof(confirmDeactivation));
            DeactivationUrl = Resources.ResourceManager.GetString(EditionConstants.DeactivationUrlResourceKey);

            ShowCheckbox = false;
            ShowSecondaryActionButton = false;
            ShowThirdActionButton = false;
            PrimaryButtonText = Resources.IDS_OK;

            GenerateDeactivationCertificateCommand = new RelayCommand(OnDeactivationCertificateRequest);
        }

        /// <summary>
        /// Declining never calls the provider and leaves any earlier certificate in place.
        /// Confirming replaces it with whatever the provider returns, so a null or empty result
        /// clears HasGeneratedCertificate.
        /// </summary>
        private void OnDeactivationCertificateRequest()
        {
            var isConfirmed = _confirmDeactivation();
            if(isConfirmed)
            {
                DeactivationCertificateRequest = _deactivationCertificateProvider();
            }
        }

        private Func<string> _deactivationCertificateProvider;
        private Func<bool> _confirmDeactivation;
        private string _deactivationCertificateRequest;
    }
}
