/*
 * Abstracts construction of the identity and licensing objects, so callers build every dependency
 * through one factory. The signatures fix an order of calls: the trial manager, unlocker and
 * content provider are built from the identity service and shared gates, and together with product
 * data and a user profile they must exist before CreateAccountController can be called with them.
 */
using static Identity.Product.Services.AccountController;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI.Interfaces;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using System;
using System.Windows;
using DynamicResources;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using WPFCommonFiles.Analytics;
using Identity.Product.UI.Controls;

namespace IdentityIntegration
{
	public interface IIdentityObjectFactory
	{
		/// <summary>
		/// The sign-in control and parent window arrive as functions rather than instances, so the
		/// caller passes a way to obtain them instead of the objects themselves.
		/// </summary>
		IAccountController CreateAccountController(ProductData productData, UserProfile userProfile, ITrialManager trialManager, IUserAction userAction, IUnlocker unlocker, IAccountListener accountListener, IContentProvider contentProvider, Func<SignInControl> signInControlProvider, Func<Window> parentWindowProvider, ServerEnum server);
		IProductAction CreateProductAction(IIdentityService identityService, UserProfile userProfile, IRegistrationGate registrationGate, IReusableDialogWrapper reusableDialogWrapper, IUrlLauncherGate urlLauncherGate);
		ITrialManager CreateTrialManager(IIdentityService identityService, IRegistrationGate registrationGate, IReusableDialogWrapper reusableDialogWrapper);
		IUnlocker CreateUnlocker(IRegistrationGate registrationGate, IConversionAnalyticsEventTracker conversionAnalyticsEventTracker, IReusableDialogWrapper reusableDialogWrapper, IIdentityService identityService, IUrlLauncherGate urlLauncher, IDynamicResourceResolver resources);
		/// <summary>
		/// Takes exactly the same arguments as CreateUnlocker but returns an IProductUnlocker
		/// instead.
		/// </summary>
		IProductUnlocker CreateProductUnlocker(IRegistrationGate registrationGate, IConversionAnalyticsEventTracker conversionAnalyticsEventTracker, IReusableDialogWrapper reusableDialogWrapper, IIdentityService identityService, IUrlLauncherGate urlLauncher, IDynamicResourceResolver resources);
		ProductData CreateProductData();
		UserProfile CreateUserProfile();
		IContentProvider CreateContentProvider(IUrlLauncherGate urlLauncherGate, IRegistrationGate registrationGate, IIdentityService identityService);
	}
}
