/*
 * Runs a product-key activation through the registration gate and turns the resulting
 * ActivationErrorCode into the matching modal dialog. Unlock stores the key and the code in fields
 * and calls HandleErrorCode to show feedback. It then derives success from the code, records
 * analytics and refreshes the user profile. For connection failures, HandleErrorCode offers an
 * offline path: ActivateOffline shows the dialog held in ShowOfflineActivationDialog, sends the
 * returned certificate to the gate with the stored key, and passes the new code back through
 * HandleErrorCode. _key and _errorCode are the state these steps share, so each step reads what
 * the latest online or offline attempt wrote.
 */
using Identity.Product.UI.Interfaces;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using DynamicResources;
using IdentityIntegration.UI;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using System;
using System.Windows;

namespace IdentityIntegration
{
    public class NalpeironUnlocker : IUnlocker, IProductUnlocker
    {
        private readonly IRegistrationGate _registrationGate;
        private readonly IConversionAnalyticsEventTracker _conversionAnalyticsEventTracker;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IIdentityService _identityService;
        private readonly IUrlLauncherGate _urlLauncher;
        private readonly IDynamicResourceResolver _resources;

        public NalpeironUnlocker(
            IRegistrationGate registrationGate,
            IConversionAnalyticsEventTracker conversionAnalyticsEventTracker,
            IReusableDialogWrapper reusableDialogWrapper,
            IIdentityService identityService,
            IUrlLauncherGate urlLauncher,
            IDynamicResourceResolver resources)
        {
            _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
            _conversionAnalyticsEventTracker = conversionAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(conversionAnalyticsEventTracker));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _urlLauncher = urlLauncher ?? throw new ArgumentNullException(nameof(urlLauncher));
            _resources = resources ?? throw new ArgumentNullException(nameof(resources));
            // The default offline dialog builds a new OfflineActivationDialogContent for each
            // request and shows it modally. The property is public and settable, so callers can
            // replace it with any function that returns an OfflineActivationDialogResult.
            ShowOfflineActivationDialog = (activationCertificateRequest) =>
            {
                var content = new OfflineActivationDialogContent(activationCertificateRequest);
                return content.ShowDialog();
            };
        }

        public bool Unlock(string key)
        {
            // A plain unlock is treated as UnlockContext.Normal, which counts toward the valid-key
            // analytics event below.
            return Unlock(key, UnlockContext.Normal);
        }

        /// <summary>
        /// Holds the last code from an online or offline unlock. HandleErrorCode reads it instead
        /// of taking a parameter, and ActivateOffline overwrites it.
        /// </summary>
        private ActivationErrorCode _errorCode;

        /// <summary>
        /// Key of the current attempt. It is kept so the connection-failure branch can request an
        /// activation certificate for it and ActivateOffline can reuse it for the offline unlock.
        /// </summary>
        private string _key = string.Empty;

        public bool Unlock(string key, UnlockContext unlockContext)
        {
            _key = key;
            // A null, empty or whitespace key returns false straight away. There is no gate call,
            // no dialog and no profile refresh, and _errorCode keeps its previous value.
            if (string.IsNullOrWhiteSpace(_key)) {
                return false;
            }

            _errorCode = _registrationGate.Unlock(_key);
            // Success is read only after this call returns, so any rewrite of _errorCode by
            // ActivateOffline during it is what the next line compares.
            HandleErrorCode();
            // Success depends only on how the code compares with ERR_NONE; whether a dialog was
            // shown plays no part.
            var success = _errorCode >= ActivationErrorCode.ERR_NONE;

            // The valid-key analytics event fires only for the FirstRun and Normal contexts, and
            // only on success.
            if(unlockContext == UnlockContext.FirstRun || unlockContext == UnlockContext.Normal)
            {
                if (success)
                {
                    _conversionAnalyticsEventTracker.EnteredAValidKey();
                }
            }

            // Runs after every non-empty attempt, successful or not.
            _identityService.RefreshUserProfile();
            return success;
        }

        /// <summary>
        /// Maps _errorCode to one dialog; codes not listed below, including success, show nothing.
        /// Each string is looked up through _resources by its resource name, with the compiled
        /// Resources value passed alongside. Messages that take a placeholder get ProductBaseName.
        /// Learn-more behaviour is handed to the dialog as a callback rather than run here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Refactor later")]
        private void HandleErrorCode()
        {
            string title = string.Empty;
            string message = string.Empty;
            string learnMoreUrl = string.Empty;

            switch (_errorCode)
            {
                // The version-too-low case shows an error dialog with Learn More, bound to the
                // software-updates URL, and OK, whose action is null.
                case ActivationErrorCode.ERR_VERSION:
                    title = _resources.GetResource(nameof(Resources.IDS_Title_License_Version_Too_Low), Resources.IDS_Title_License_Version_Too_Low);
                    message = string.Format(_resources.GetResource(nameof(Resources.IDS_License_Version_Too_Low), Resources.IDS_License_Version_Too_Low), EditionConstantsCS.EditionConstants.ProductBaseName);
                    learnMoreUrl = _urlLauncher.GetRedirectUrl(UrlLauncherTarget.LearnMoreSoftwareUpdates);
                    _reusableDialogWrapper.ShowModal(
                        title,
                        message,
                        Resources.IDS_KeyInfo_LearnMore,
                        Resources.IDS_OK,
                        MessageBoxImage.Error,
                        () => _urlLauncher.LaunchUrl(learnMoreUrl),
                        null
                    );
                    break;
                case ActivationErrorCode.ERR_METADATA:
                    title = _resources.GetResource(nameof(Resources.IDS_Title_License_Metadata_Unsupported), Resources.IDS_Title_License_Metadata_Unsupported);
                    message = _resources.GetResource(nameof(Resources.IDS_License_Metadata_Unsupported), Resources.IDS_License_Metadata_Unsupported);
                    _reusableDialogWrapper.ShowModal(
                        title,
                        message,
                        MessageBoxImage.Error
                    );
                    break;
                // The soft-limit block uses a confirmation dialog owned by the main window instead
                // of ShowModal. A false result launches the soft-locking learn-more URL, while
                // true does nothing further here.
                case ActivationErrorCode.ERR_SOFT_LIMIT_BLOCK:
                    title = _resources.GetResource(nameof(Resources.IDS_Title_License_Soft_Limit_Reached), Resources.IDS_Title_License_Soft_Limit_Reached);
                    message = string.Format(_resources.GetResource(nameof(Resources.IDS_License_Soft_Limit_Reached), Resources.IDS_License_Soft_Limit_Reached), EditionConstantsCS.EditionConstants.ProductBaseName);
                    var viewModel = new ConfirmationDialogViewModel(
                        message,
                        string.Format(Resources.IDS_Open_Product, EditionConstantsCS.EditionConstants.ProductBaseName),
                        Resources.IDS_KeyInfo_LearnMore,
                        title);

                    if (!_reusableDialogWrapper.ShowModalConfirmationDialog(viewModel, Application.Current.MainWindow))
                    {
                        _urlLauncher.LaunchUrl(_urlLauncher.GetRedirectUrl(UrlLauncherTarget.SoftLockingLearnMore));
                    }
                    break;

                // The soft-limit warning resolves its learn-more URL inside the callback, at click
                // time, whereas the other cases resolve it first. Its Open Product button has no
                // action.
                case ActivationErrorCode.ERR_SOFT_LIMIT_WARN:
                    title = _resources.GetResource(nameof(Resources.IDS_Title_License_Soft_Limit_Exceeded), Resources.IDS_Title_License_Soft_Limit_Exceeded);
                    message = string.Format(_resources.GetResource(nameof(Resources.IDS_License_Soft_Limit_Exceeded), Resources.IDS_License_Soft_Limit_Exceeded), EditionConstantsCS.EditionConstants.ProductBaseName);
                    _reusableDialogWrapper.ShowModal(
                        title,
                        message,
                        Resources.IDS_KeyInfo_LearnMore,
                        string.Format(Resources.IDS_Open_Product, EditionConstantsCS.EditionConstants.ProductBaseName),
                        MessageBoxImage.Warning,
                        () => _urlLauncher.LaunchUrl(_urlLauncher.GetRedirectUrl(UrlLauncherTarget.SoftLockingLearnMore)),
                        null
                    );
                    break;

                // The hard-limit and bad-key cases use the same layout as the version case, each
                // with its own learn-more target.
                case ActivationErrorCode.ERR_HARD_LIMIT:
                    title = _resources.GetResource(nameof(Resources.IDS_Title_License_Hard_Limit_Reached), Resources.IDS_Title_License_Hard_Limit_Reached);
                    message = string.Format(_resources.GetResource(nameof(Resources.IDS_License_Hard_Limit_Reached), Resources.IDS_License_Hard_Limit_Reached), EditionConstantsCS.EditionConstants.ProductBaseName);
                    learnMoreUrl = _urlLauncher.GetRedirectUrl(UrlLauncherTarget.HardLockingLearnMore);
                    _reusableDialogWrapper.ShowModal(
                        title,
                        message,
                        Resources.IDS_KeyInfo_LearnMore,
                        Resources.IDS_OK,
                        MessageBoxImage.Error,
                        () => _urlLauncher.LaunchUrl(learnMoreUrl),
                        null
                    );
                    break;

                case ActivationErrorCode.ERR_BADKEY:
                    title = _resources.GetResource(nameof(Resources.IDS_Title_Reg_Invalid_Key), Resources.IDS_Title_Reg_Invalid_Key);
                    message = _resources.GetResource(nameof(Resources.IDS_Reg_Invalid_Key), Resources.IDS_Reg_Invalid_Key); ;
                    learnMoreUrl = _urlLauncher.GetRedirectUrl(UrlLauncherTarget.LearnMoreLicense);
                    _reusableDialogWrapper.ShowModal(
                        title,
                        message,
                        Resources.IDS_KeyInfo_LearnMore,
                        Resources.IDS_OK,
                        MessageBoxImage.Error,
                        () => _urlLauncher.LaunchUrl(learnMoreUrl),
                        null
                    );
                    break;

                // Proxy-authentication and connectivity failures share one warning dialog with
                // three buttons: OK with no action, offline activation, and learn more about
                // offline activation.
                case ActivationErrorCode.ERR_CONNECTION_PROXY_AUTH:
                case ActivationErrorCode.ERR_CONNECTION_CONNECTIVITY:
                    title = _resources.GetResource(nameof(Resources.IDS_License_Title_Host_Unreachable), Resources.IDS_License_Title_Host_Unreachable);
                    message = string.Format(_resources.GetResource(nameof(Resources.IDS_License_Host_Unreachable), Resources.IDS_License_Host_Unreachable), EditionConstantsCS.EditionConstants.ProductBaseName);
                    var primaryButtonText = Resources.IDS_OK;
                    var secondaryButtonText = Resources.IDS_License_Offline_Activation;
                    var tertiaryButtonText = Resources.IDS_KeyInfo_LearnMore;
                    learnMoreUrl = _urlLauncher.GetRedirectUrl(UrlLauncherTarget.OfflineActivation);
                    var activationCertificateRequest = string.Empty;
                    // The certificate request is produced for _key before the dialog opens and is
                    // captured by the offline action. The gate's return value is not checked, so
                    // the action receives whatever the out parameter holds.
                    _registrationGate.GetActivationCertificateRequest(_key, out activationCertificateRequest);
                    Action secondAction = () => ActivateOffline(activationCertificateRequest);
                    Action thirdAction = () => _urlLauncher.LaunchUrl(learnMoreUrl);
                    _reusableDialogWrapper.ShowModal(title, message, primaryButtonText, secondaryButtonText, tertiaryButtonText, MessageBoxImage.Warning,null, secondAction, thirdAction);

                    break;
            }
        }

        /// <summary>
        /// Hook for the offline dialog. ActivateOffline calls it without a null check, so it must
        /// hold a function whenever that path runs.
        /// </summary>
        public Func<string, OfflineActivationDialogResult> ShowOfflineActivationDialog { get; set; }

        /// <summary>
        /// Shows the offline dialog and, only when it reports a positive result, sends the user's
        /// certificate to the gate with the stored key. The returned value is cast to
        /// ActivationErrorCode and shown through HandleErrorCode, so an offline failure gets its
        /// own dialog. Another connection code would open the connection dialog again, nested
        /// inside this call. A cancelled dialog leaves _errorCode untouched.
        /// </summary>
        private void ActivateOffline(string activationCertificateRequest)
        {
            var result = ShowOfflineActivationDialog(activationCertificateRequest);

            if (result.DialogResult)
            {
                _errorCode = (ActivationErrorCode)_registrationGate.UnlockOffline(_key, result.LicenseCertificateFromWeb);
                HandleErrorCode();
            }
        }
    }
}
