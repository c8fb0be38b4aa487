/*
 * Supplies the account controller's trial operations. ExtendTrial just reports success. TrialReset
 * asks the registration gate to reset the trial, refreshes the identity service's user profile on
 * success, and otherwise shows a modal warning and returns false.
 */
using System;
using Identity.Product.UI.Interfaces;
using InteropDependencies.Registration;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;

namespace IdentityIntegration
{
    public class NalpeironTrialManager : ITrialManager
    {
        private readonly IIdentityService _identityService;
        private readonly IRegistrationGate _registrationGate;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;

        public NalpeironTrialManager(IIdentityService identityService,
            IRegistrationGate registrationGate,
            IReusableDialogWrapper reusableDialogWrapper)
        {
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        }


        public bool ExtendTrial()
        {
            return true;
        }

        public bool TrialReset()
        {
            // On success the identity service's profile is refreshed so the new trial length and
            // days left reach the controller's copy before true is returned.
            if (_registrationGate.ResetTrial())
            {
                _identityService.RefreshUserProfile();
                return true;
            }

            // On failure a modal exclamation dialog with the resource message is shown, and it
            // blocks until dismissed before false is returned.
            _reusableDialogWrapper.ShowModal(WPFElementsRes.Properties.Resources.IDS_Reg_Unable_Reset_Trial, System.Windows.MessageBoxImage.Exclamation);
            return false;
        }
    }
}
