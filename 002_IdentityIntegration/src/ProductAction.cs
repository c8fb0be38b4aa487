/*
 * Implements product actions as thin calls over the registration gate, identity service, dialog
 * wrapper and URL launcher. These cover unlocking a key, resetting a trial, purchasing, and
 * opening the account, newsletter, support, key-lookup and feedback pages. Unlock refreshes the
 * user profile after every attempt, and TrialReset refreshes it only after a successful reset. The
 * account and feedback pages receive the identity sign-in token.
 */
using Identity.Product.UI.Interfaces;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using NeverTranslateNS;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using System;
using System.Threading;
using System.Windows;

namespace IdentityIntegration
{
    public class ProductAction : IProductAction, IUnlocker, ITrialManager, IUserAction, IProductUnlocker
    {
        private readonly IIdentityService _identity;
        private readonly IRegistrationGate _registrationGate;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IUrlLauncherGate _urlLauncherGate;

        public ProductAction(
            IIdentityService identityService,
            IRegistrationGate registrationGate,
            IReusableDialogWrapper resuableDialogWrapper,
            IUrlLauncherGate urlLauncherGate)
        {
            _identity = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
            _reusableDialogWrapper = resuableDialogWrapper ?? throw new ArgumentNullException(nameof(resuableDialogWrapper));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
        }

        public bool Unlock(string key)
        {
            return Unlock(key, UnlockContext.Normal);
        }

        public bool Unlock(string key, UnlockContext unlockContext)
        {
            // Outcome table: ERR_BADKEY with an expired registration shows the invalid-key message
            // and returns false. ERR_BADKEY otherwise returns true. Any other code below ERR_NONE
            // returns false with no dialog, and everything else returns true.
            var retVal = _registrationGate.Unlock(key);
            var success = true;
            // The profile is refreshed before the code is inspected, so the refresh happens even
            // when the result is false.
            _identity.RefreshUserProfile();

            if (retVal == ActivationErrorCode.ERR_BADKEY)
            {
                if (_registrationGate.IsExpired())
                {
                    _reusableDialogWrapper.ShowModal(Resources.IDS_Reg_Invalid_Key,
                        MessageBoxImage.Exclamation);
                    success = false;
                }
                else
                {
                    success = true;
                }
            }
            else if (retVal < ActivationErrorCode.ERR_NONE)
            {
                success = false;
            }

            return success;
        }

        public bool ExtendTrial()
        {
            return true;
        }

        public bool TrialReset()
        {
            // The profile is refreshed only when the gate reports a successful reset; a failure
            // shows a message and returns false.
            if (_registrationGate.ResetTrial())
            {
                _identity.RefreshUserProfile();
                return true;
            }
            _reusableDialogWrapper.ShowModal(Resources.IDS_Reg_Unable_Reset_Trial,
                MessageBoxImage.Exclamation);
            return false;
        }

        public void Purchase()
        {
            _registrationGate.Purchase();
        }

        public void ShowMyAccount()
        {
            _urlLauncherGate.LaunchMyAccount(_identity.GetSignInToken());
        }

        public void Subscribe()
        {
            _urlLauncherGate.LaunchNewsletter();
        }

        public void ContactUs()
        {
            _urlLauncherGate.LaunchContactCustomerService();
        }

        public void LostKey()
        {
            _urlLauncherGate.LaunchKeyLookup();
        }

        public void GiveFeedback()
        {
            // When the UI culture's three-letter Windows language name is JPN (compared ignoring
            // case), the feedback page opens without the sign-in token. Every other culture passes
            // the token.
            if(string.Compare(Thread.CurrentThread.CurrentUICulture.ThreeLetterWindowsLanguageName, NeverTranslateClass.NeverTranslate("JPN"), StringComparison.OrdinalIgnoreCase) != 0)
            {
                _urlLauncherGate.LaunchFeedback(_identity.GetSignInToken());
            }
            else
            {
                _urlLauncherGate.LaunchFeedback();
            }
        }
    }
}
