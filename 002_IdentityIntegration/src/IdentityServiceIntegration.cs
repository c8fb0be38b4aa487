/*
 * Connects the host application's registration state, cloud client identifiers, server environment
 * and colours to an account controller from the identity library, and turns that controller's
 * listener callbacks into .NET events. The controller is built lazily by CreateAccountController
 * on first use, and any access to UserProfile also forces that build. ProductData is filled once
 * in the constructor. The license and trial fields of the user profile are copied again from the
 * registration gate before sign-in, sign-out, token reads, key sending and the license window. A
 * validated key triggers key sending and the license window, both gated by the license-key-actions
 * function, and Dispose detaches both event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using WPFCommonFiles.EnvironmentTargeting;
using WPFCommonFiles.Identity;
using Identity.Product.Services;
using static Identity.Product.Services.AccountController;
using Identity.Product.Services.Interfaces;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;
using DynamicResources;
using EditionConstantsCS;
using Identity.Product.Services.Model;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Registration;
using Identity.Product.UI;
using WPFCommonFiles.Analytics;

namespace IdentityIntegration
{
    public class IdentityServiceIntegration : Identity.Product.UI.Interfaces.IAccountListener, IIdentityService, IDisposable
    {
        public event EventHandler SignInAuthenticated;
        public event EventHandler SignInRefreshed;
        public event EventHandler<SignedInEventArgs> SignedIn;
        public event EventHandler SignedOut;
        public event EventHandler SignInCanceled;
        public event EventHandler<SignInErrorEventArgs> SignInError;
        public event EventHandler SignInRefused;
        public event EventHandler SurveysReceived;

        private readonly IIdentityObjectFactory _identityObjectFactory;
        private readonly ICloudIdentifiersGate _cloudIdentifiersGate;
        private readonly IRegistrationGate _registrationGate;
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IIdentityColorProvider _colorProvider;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IServerEnvironmentManager _serverEnvironmentManager;
        private readonly IEditionConstantsWrapper _editionConstantsWrapper;
        private readonly AllowMyAccountLicenseKeyActionsFunction _allowMyAccountLicenseKeyActions;
        private readonly IConversionAnalyticsEventTracker _conversionAnalyticsEventTracker;
        private readonly IDynamicResourceResolver _resources;
        /// <summary>
        /// Holds the controller until first use; the Lazy&lt;T&gt;(Func&lt;T&gt;) constructor is
        /// thread-safe by default, so CreateAccountController runs once even under concurrent first
        /// access.
        /// </summary>
        private readonly Lazy<IAccountController> _lazyAccountController;

        public ProductData ProductData { get; private set; }

        /// <summary>
        /// Reading this property creates the account controller if it does not exist yet, so even
        /// GetSignedInAs or RefreshUserProfile pay the full construction cost on first call.
        /// </summary>
        public UserProfile UserProfile => _lazyAccountController.Value.ProfileData;

        public IdentityServiceIntegration(IIdentityObjectFactory identityObjectFactory,
            IIdentityColorProvider colorProvider,
            ICloudIdentifiersGate cloudIdentifiersGate,
            IRegistrationGate registrationGate,
            IProgramInfoGate programInfoGate,
            IReusableDialogWrapper resuableDialogWrapper,
            IUrlLauncherGate urlLauncherGate,
            IServerEnvironmentManager serverEnvironmentManager,
            IEditionConstantsWrapper editionConstantsWrapper,
            AllowMyAccountLicenseKeyActionsFunction allowMyAccountLicenseKeyActions,
            IConversionAnalyticsEventTracker conversionAnalyticsEventTracker,
            IDynamicResourceResolver resources)
        {
            _identityObjectFactory = identityObjectFactory ?? throw new ArgumentNullException(nameof(identityObjectFactory));
            _cloudIdentifiersGate = cloudIdentifiersGate ?? throw new ArgumentNullException(nameof(cloudIdentifiersGate));
            _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _colorProvider = colorProvider ?? throw new ArgumentNullException(nameof(colorProvider));
            _reusableDialogWrapper = resuableDialogWrapper ?? throw new ArgumentNullException(nameof(resuableDialogWrapper));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));
            _editionConstantsWrapper = editionConstantsWrapper ?? throw new ArgumentNullException(nameof(editionConstantsWrapper));
            _allowMyAccountLicenseKeyActions = allowMyAccountLicenseKeyActions ?? throw new ArgumentNullException(nameof(allowMyAccountLicenseKeyActions));
            _conversionAnalyticsEventTracker = conversionAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(conversionAnalyticsEventTracker));
            _resources = resources ?? throw new ArgumentNullException(nameof(resources));
            // Only the factory delegate is stored here; none of the factory calls in
            // CreateAccountController run until something first reads the controller.
            _lazyAccountController = new Lazy<IAccountController>(CreateAccountController);

            _registrationGate.KeyValidated += RegistrationGate_KeyValidated;
            ProductData = _identityObjectFactory.CreateProductData();
            // Must follow CreateProductData on the line above, because every assignment in
            // RefreshProductData dereferences ProductData or its nested Credentials and
            // ProductColors.
            RefreshProductData();
        }

        /// <summary>
        /// Runs when the registration gate reports a validated key: the key is sent first, then the
        /// license information window is shown, and each step returns early when license-key
        /// actions are disallowed.
        /// </summary>
        private void RegistrationGate_KeyValidated(object sender, EventArgs e)
        {
            SendKeyAsync();
            ShowRegistrationDialog();
        }

        private void RefreshProductData()
        {
            ProductData.Credentials.ClientIdentifier = _cloudIdentifiersGate.GetClientID();
            ProductData.Credentials.ClientSecretKey = _cloudIdentifiersGate.GetClientSecret();
            // Uses the UI culture's three-letter Windows code, for example "ENU" for en-US, taken
            // from whichever thread runs the constructor.
            ProductData.LanguageCode = System.Threading.Thread.CurrentThread.CurrentUICulture.ThreeLetterWindowsLanguageName;
            ProductData.Name = "ObsaDex Camtasia";
            ProductData.ProfileCacheFolder = _programInfoGate.GetIdentityCachePath();

            ProductData.Version = "20.0";
            ProductData.ShowUninstallInformation = false;
            // Evaluated once here, because RefreshProductData is called only from the constructor,
            // so later changes in the delegate's result do not reach AllowKeyPolling.
            ProductData.AllowKeyPolling = _allowMyAccountLicenseKeyActions();
            ProductData.AllowCacheMigration = true;

            ProductData.ProductHistory = IdentityProductHistory.ProductHistory;

            // MyAccount Window Styling
            ProductData.ProductColors.PrimaryButtonColor = _colorProvider.CamtasiaDarkColor;
            ProductData.ProductColors.PrimaryButtonDropShadowColor = _colorProvider.DropShadowColor;
            ProductData.ProductColors.PrimaryButtonHoverColor = _colorProvider.CamtasiaColor;
            ProductData.ProductColors.PrimaryButtonPressedColor = _colorProvider.CamtasiaDarkColor;
            ProductData.ProductColors.PrimaryButtonForegroundColor = _colorProvider.TextBrightColor;
            ProductData.ProductColors.TextBoxBorderColor = _colorProvider.CamtasiaDarkColor;
            ProductData.ProductColors.TextBoxBorderHoverColor = _colorProvider.CamtasiaBrightColor;
            ProductData.ProductColors.TextBoxBorderFocusColor = _colorProvider.CamtasiaDarkColor;
            ProductData.ProductColors.TextColor = _colorProvider.TextColor;
            ProductData.ProductColors.DaysLeftIndicatorColor = _colorProvider.CamtasiaDarkColor;
            ProductData.ProductColors.LinkColorOverride = _colorProvider.TextColor;
            ProductData.ProductColors.ContentAreaLinkColorOverride = _colorProvider.CamtasiaDarkColor;

            ProductData.Icon = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(NeverTranslateNS.NeverTranslateClass.NeverTranslate("pack://application:,,,/WPFElementsRes;component/Images/Product-icon.png")));

            // Each call replaces the list with a new empty one, so no survey names are requested
            // through ProductData.
            ProductData.SurveysWanted = new List<string>();
        }

        public void RefreshUserProfile()
        {
            RefreshUserProfileData(UserProfile);
        }

        /// <summary>
        /// Copies registration and trial state into the given profile; it is called with a new
        /// profile during controller creation and with the controller's profile before most
        /// outgoing calls.
        /// </summary>
        private void RefreshUserProfileData(UserProfile userProfile)
        {
            userProfile.IsRegistered = _registrationGate.IsRegistered();
            userProfile.CanFindLostKey = true;
            userProfile.TrialLength = _registrationGate.TrialLength();
            userProfile.TrialDaysLeft = _registrationGate.TrialDaysLeft();
            // Trial extension fields are fixed values, not read from the gate: always marked
            // extended, with zero extra days.
            userProfile.TrialIsExtended = true;
            userProfile.TrialExtensionDays = 0;
            userProfile.License.Key = _registrationGate.GetRegistrationKeyWithHyphens();
            userProfile.License.KeySource = License.KeySourceEnum.Desktop;
            userProfile.License.ProductId = _registrationGate.GetProductID();
            userProfile.License.ProductVersion = _registrationGate.GetKeyProductVersion();
            // License types other than these four fall through with no default, leaving KeyType at
            // whatever value the profile already held.
            switch (_registrationGate.GetLicenseType())
            {
                case LicenseType.Site:
                    userProfile.License.KeyType = License.KeyTypeEnum.Site;
                    break;
                case LicenseType.Registered:
                    userProfile.License.KeyType = License.KeyTypeEnum.Registered;
                    break;
                case LicenseType.Academic:
                    userProfile.License.KeyType = License.KeyTypeEnum.Academic;
                    break;
                case LicenseType.NotForResale:
                    userProfile.License.KeyType = License.KeyTypeEnum.NotForResale;
                    break;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unsubscribing ServerEnvironmentChanged is harmless even if the controller was never
        /// created, since removing a handler that was never added does nothing in C#.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _serverEnvironmentManager.ServerEnvironmentChanged -= ServerEnvironmentChangedHandler;
                _registrationGate.KeyValidated -= RegistrationGate_KeyValidated;
            }
        }

        private void ServerEnvironmentChangedHandler(object sender, ServerEnvironmentChangedEventArgs args)
        {
            SetServerEnvironment(ToIdentityServerEnum(args.Server));
        }

        /// <summary>
        /// Production and Staging map one-to-one, while Brother and any other value, including
        /// unnamed enum values, map to ServerEnum.Brother.
        /// </summary>
        private ServerEnum ToIdentityServerEnum(ServerEnvironment server)
        {
            switch (server)
            {
                case ServerEnvironment.Production:
                    return ServerEnum.Production;
                case ServerEnvironment.Staging:
                    return ServerEnum.Staging;
                case ServerEnvironment.Brother:
                default:
                    return ServerEnum.Brother;
            }
        }

        private void SetServerEnvironment(ServerEnum server)
        {
            // The handler is only attached inside CreateAccountController, so by the time this
            // runs the lazy controller already exists.
            _lazyAccountController.Value.SetServerEnvironment(server);
        }


        /// <summary>
        /// The profile is refreshed so the controller starts sign-in with current license data; the
        /// analytics event is recorded right after sign-in is started, without waiting for its
        /// outcome.
        /// </summary>
        public void SignIn()
        {
            RefreshUserProfileData(UserProfile);
            _lazyAccountController.Value.SignInAsync();
            _conversionAnalyticsEventTracker.UserLoginOccurred();
        }

        public void RefreshSignIn()
        {
            // Refresh is started, and SignInRefreshed raised, only when the controller says the
            // sign-in needs it; otherwise nothing happens and no event fires.
            if (_lazyAccountController.Value.SignInNeedsRefresh())
            {
                _lazyAccountController.Value.RefreshSignInAsync();
                SignInRefreshed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void SignOut()
        {
            RefreshUserProfileData(UserProfile);
            _lazyAccountController.Value.SignOut();
        }

        public bool IsSignedIn()
        {
            return _lazyAccountController.Value.IsSignedIn();
        }

        public bool HasAccount()
        {
            return _lazyAccountController.Value.HasAccount();
        }

        public string GetSignedInAs()
        {
            return UserProfile.User.EmailAddress;
        }

        public string GetAccessToken()
        {
            RefreshUserProfileData(UserProfile);
            return _lazyAccountController.Value.GetToken(TokenEnum.AccessToken);
        }

        public string GetSignInToken()
        {
            RefreshUserProfileData(UserProfile);
            return _lazyAccountController.Value.GetToken(TokenEnum.SignInToken);
        }

        public string GetRefreshToken()
        {
            RefreshUserProfileData(UserProfile);
            // Unlike the two token getters above, this reads the RefreshToken member from the full
            // access token object instead of asking for a TokenEnum value.
            return _lazyAccountController.Value.GetFullAccessToken().RefreshToken;
        }

        public IProductUnlocker GetUnlocker()
        {
            // Each call asks the factory for a new unlocker; it is built by CreateProductUnlocker,
            // not the CreateUnlocker call used when the controller is created.
            return _identityObjectFactory.CreateProductUnlocker(_registrationGate, _conversionAnalyticsEventTracker, _reusableDialogWrapper, this, _urlLauncherGate, _resources);
        }

        private void ShowRegistrationDialog()
        {
            if (!_allowMyAccountLicenseKeyActions())
            {
                return;
            }
            RefreshUserProfileData(this.UserProfile);
            _lazyAccountController.Value.ShowWindow(WindowEnum.LicenseInformation);
        }

        public void ShowTrialReminderDialog()
        {
            _lazyAccountController.Value.ShowWindow(WindowEnum.ProductStart);
        }

        public void ShowEnterKeyDialog()
        {
            _lazyAccountController.Value.ShowWindow(WindowEnum.EnterLicenseKey);
        }

        /// <summary>
        /// Example: with no account and 3 trial days left the SignInRequired window opens; with an
        /// account, or with 0 days left, ProductStart opens instead.
        /// </summary>
        public void ShowSignInRequiredRegistrationDialog()
        {
            var windowDisplayed = WindowEnum.ProductStart;
            // HasAccount is checked first and goes through the lazy controller, so this call can
            // trigger controller creation.
            if(!HasAccount() && _registrationGate.TrialDaysLeft() >= 1)
            {
                windowDisplayed = WindowEnum.SignInRequired;
            }

            _lazyAccountController.Value.ShowWindow(windowDisplayed);
        }

        public void ShowAccountWindow()
        {
            _lazyAccountController.Value.ShowWindow(WindowEnum.Account);
        }

        public void CacheUserProfile()
        {
            _lazyAccountController.Value.CacheUserProfile();
        }

        public void RestoreUserProfileFromCache()
        {
            _lazyAccountController.Value.RestoreUserProfileFromCache();
        }

        /// <summary>
        /// Despite its name this returns void and does not wait; it only starts the controller's
        /// send and is a no-op when license-key actions are disallowed.
        /// </summary>
        private void SendKeyAsync()
        {
            if (!_allowMyAccountLicenseKeyActions())
            {
                return;
            }

            RefreshUserProfileData(UserProfile);
            _lazyAccountController.Value.SendKeyAsync();
        }

        /// <summary>
        /// Builds the controller's collaborators in order: the profile is filled from the
        /// registration gate before the factory receives it, and this object is passed as identity
        /// service and account listener so controller callbacks come back here.
        /// </summary>
        private IAccountController CreateAccountController()
        {
            var userProdile = _identityObjectFactory.CreateUserProfile();
            RefreshUserProfileData(userProdile);
            var productAction = _identityObjectFactory.CreateProductAction(this, userProdile, _registrationGate, _reusableDialogWrapper, _urlLauncherGate);
            var contentProvider = _identityObjectFactory.CreateContentProvider(_urlLauncherGate, _registrationGate, this);
            var trialManager = _identityObjectFactory.CreateTrialManager(this, _registrationGate, _reusableDialogWrapper);
            var unlocker = _identityObjectFactory.CreateUnlocker(_registrationGate, _conversionAnalyticsEventTracker, _reusableDialogWrapper, this, _urlLauncherGate, _resources);
            // Subscribed only once the controller is being built; the environment current at this
            // moment is passed in below, so earlier changes need no forwarding.
            _serverEnvironmentManager.ServerEnvironmentChanged += ServerEnvironmentChangedHandler;
            return _identityObjectFactory.CreateAccountController(ProductData,
                userProdile,
                trialManager,
                productAction,
                unlocker,
                this,
                contentProvider,
                () => SignInControl.GlobalSignInControl,
                () => System.Windows.Application.Current.MainWindow,
                ToIdentityServerEnum(_serverEnvironmentManager.ServerEnvironment));
        }

        #region IAccountListener Implementation

        /// <summary>
        /// A mismatch in either the client or the cached scope signs the user out; when both flags
        /// are false nothing happens.
        /// </summary>
        public void OnScopeMismatch(bool clientMismatch, bool cachedMismatch)
        {
            if (clientMismatch || cachedMismatch)
            {
                SignOut();
            }
        }

        public void OnSignInAuthenticated()
        {
            this.SignInAuthenticated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The key is sent only for a valid registration, and even then only when license-key
        /// actions are allowed; the profile is cached before SignedIn is raised with the signed-in
        /// email address.
        /// </summary>
        public void OnSignedIn()
        {
            if (_registrationGate.IsRegistrationValid())
            {
                SendKeyAsync();
            }

            CacheUserProfile();
            SignedIn?.Invoke(this, new SignedInEventArgs(GetSignedInAs()));
        }

        public void OnSignedOut()
        {
            // The profile is cached before subscribers hear of the sign-out, so handlers of
            // SignedOut already see the cached state.
            CacheUserProfile();
            SignedOut?.Invoke(this, EventArgs.Empty);
        }

        public void OnSignInCanceled()
        {
            SignInCanceled?.Invoke(this, EventArgs.Empty);
        }

        public void OnSignInError(string message)
        {
            SignInError?.Invoke(this, new SignInErrorEventArgs(message));
        }
        public void OnSignInRefused()
        {
            SignInRefused?.Invoke(this, EventArgs.Empty);
        }
        public void OnSurveysReceived()
        {
            SurveysReceived?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
