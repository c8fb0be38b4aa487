/*
 * Builds and wires the identity objects: account controller, trial manager, unlocker, product
 * action, product data, user profile and content provider. The trial manager, unlocker and product
 * action are cached in fields, so the first call builds each one and later calls return that same
 * instance and ignore their new arguments. CreateUnlocker and CreateProductUnlocker share one
 * field, so whichever is called first fixes the arguments and both return the same object. The
 * account controller, product data, user profile and content provider are created anew on every
 * call.
 */
using DynamicResources;
using Identity.Product.Services;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using NeverTranslateNS;

namespace IdentityIntegration
{
    public class IdentityObjectFactory : IIdentityObjectFactory
    {
        /// <summary>
        /// Shared by CreateUnlocker and CreateProductUnlocker; once set, both return it.
        /// </summary>
        private NalpeironUnlocker _unlocker;
        private NalpeironTrialManager _trialManager;
        private ProductAction _productAction;

        /// <summary>
        /// The parent window is resolved at call time; WindowInteropHelper throws on a null window
        /// and yields IntPtr.Zero if the window's native handle has not been created yet. The
        /// sign-in control provider is invoked once per call, so each controller gets the control
        /// current at that moment.
        /// </summary>
        public IAccountController CreateAccountController(ProductData productData, UserProfile userProfile, ITrialManager trialManager, IUserAction userAction, IUnlocker unlocker, IAccountListener accountListener, IContentProvider contentProvider, Func<SignInControl> signInControlProvider, Func<Window> parentWindowProvider, AccountController.ServerEnum server)
        {
            var parentWindow = parentWindowProvider();
            var parentWindowHandle = new WindowInteropHelper(parentWindow).Handle;
            return new AccountController(productData, userProfile, trialManager, userAction, unlocker, accountListener,
                contentProvider, signInControlProvider.Invoke(), null, parentWindowHandle, null, server, null, null, null, null);
        }

        /// <summary>
        /// Only the arguments of the first call are used; later calls return the cached instance
        /// unchanged.
        /// </summary>
        public IProductAction CreateProductAction(IIdentityService identityService, UserProfile userProfile, IRegistrationGate registrationGate, IReusableDialogWrapper reusableDialogWrapper, IUrlLauncherGate urlLauncherGate)
        {
            if(_productAction == null)
            {
                _productAction = new ProductAction(identityService, registrationGate, reusableDialogWrapper, urlLauncherGate);
            }
            return _productAction;
        }

        /// <summary>
        /// As with the product action, a second call with different services still returns the
        /// manager built from the first call's arguments.
        /// </summary>
        public ITrialManager CreateTrialManager(IIdentityService identityService, IRegistrationGate registrationGate, IReusableDialogWrapper reusableDialogWrapper)
        {
            if (_trialManager == null)
            {
                _trialManager = new NalpeironTrialManager(identityService, registrationGate, reusableDialogWrapper);
            }

            return _trialManager;       
        }

        public IUnlocker CreateUnlocker(IRegistrationGate registrationGate, IConversionAnalyticsEventTracker conversionAnalyticsEventTracker, IReusableDialogWrapper reusableDialogWrapper, IIdentityService identityService, IUrlLauncherGate urlLauncher, IDynamicResourceResolver resources)
        {
            if(_unlocker == null)
            {
                _unlocker = new NalpeironUnlocker(registrationGate, conversionAnalyticsEventTracker, reusableDialogWrapper, identityService, urlLauncher, resources);
            }

            return _unlocker;
        }

        /// <summary>
        /// Builds the same unlocker as CreateUnlocker into the same field, so the returned object
        /// is shared with that method and constructed from whichever call came first.
        /// </summary>
        public global::WPFCommonFiles.Interfaces.IProductUnlocker CreateProductUnlocker(IRegistrationGate registrationGate, IConversionAnalyticsEventTracker conversionAnalyticsEventTracker,
            IReusableDialogWrapper reusableDialogWrapper, IIdentityService identityService, IUrlLauncherGate urlLauncher, IDynamicResourceResolver resources)
        {
            if (_unlocker == null)
            {
                _unlocker = new NalpeironUnlocker(registrationGate, conversionAnalyticsEventTracker, reusableDialogWrapper, identityService, urlLauncher, resources);
            }

            return _unlocker;
        }

        /// <summary>
        /// Each call returns a new ProductData whose credentials request the fourteen fixed OAuth2
        /// scopes below, with default-constructed product colors.
        /// </summary>
        public ProductData CreateProductData()
        {
            return new ProductData
            {
                Credentials = new OAuth2Credentials
                {
                    Scopes = new List<string>
                    {
                        NeverTranslateClass.NeverTranslate("tsc.default"),
                        NeverTranslateClass.NeverTranslate("tsc.feedback"),
                        NeverTranslateClass.NeverTranslate("tsc.screencast.folder.read"),
                        NeverTranslateClass.NeverTranslate("tsc.screencast.folder.write"),
                        NeverTranslateClass.NeverTranslate("tsc.screencast.media.read"),
                        NeverTranslateClass.NeverTranslate("tsc.screencast.media.write"),
                        NeverTranslateClass.NeverTranslate("tsc.screencast.media.delete"),
                        NeverTranslateClass.NeverTranslate("tsc.screencast.mediaset.read"),
                        NeverTranslateClass.NeverTranslate("tsc.screencast.mediaset.write"),
                        NeverTranslateClass.NeverTranslate("tsc.screencast.mediaset.delete"),
                        NeverTranslateClass.NeverTranslate("tsc.screencast.upload.write"),
                        NeverTranslateClass.NeverTranslate("tsc.screencast.upload.read"),
                        NeverTranslateClass.NeverTranslate("tsc.screencast.user.read"),
                        NeverTranslateClass.NeverTranslate("tsc.entitlements.read")
                    }
                },
                ProductColors = new ProductData.Colors()
            };
        }

        public UserProfile CreateUserProfile()
        {
            return new UserProfile();
        }

        /// <summary>
        /// The lambdas capture both services without checking them, so a null service passes the
        /// constructor's null checks and only throws when a screen first needs sign-in state or
        /// license type.
        /// </summary>
        public IContentProvider CreateContentProvider(IUrlLauncherGate urlLauncherGate, IRegistrationGate registrationGate, IIdentityService identityService)
        {
            return new ContentProvider(urlLauncherGate, () => identityService.IsSignedIn(), () => registrationGate.GetLicenseType());
        }
    }
}
