// Stand-in for the sign-in library's interfaces: the account controller
// (Identity.Product.Services.Interfaces) and what the product hands to it
// (Identity.Product.UI.Interfaces).
namespace Identity.Product.Services.Interfaces
{
    using System.Threading.Tasks;
    using Identity.Product.Services.Model;

    public interface IAccountController
    {
        UserProfile ProfileData { get; }

        void SetServerEnvironment(AccountController.ServerEnum server);

        Task SignInAsync();

        bool SignInNeedsRefresh();

        Task RefreshSignInAsync();

        void SignOut();

        bool IsSignedIn();

        bool HasAccount();

        string GetToken(TokenEnum token);

        FullAccessToken GetFullAccessToken();

        void ShowWindow(WindowEnum window);

        void CacheUserProfile();

        void RestoreUserProfileFromCache();

        Task SendKeyAsync();
    }

    public enum TokenEnum
    {
        AccessToken,
        SignInToken
    }

    public enum WindowEnum
    {
        LicenseInformation,
        ProductStart,
        EnterLicenseKey,
        SignInRequired,
        Account
    }
}

namespace Identity.Product.UI.Interfaces
{
    using System;
    using System.Windows.Media;

    public interface IAccountListener
    {
        void OnScopeMismatch(bool clientMismatch, bool cachedMismatch);

        void OnSignInAuthenticated();

        void OnSignedIn();

        void OnSignedOut();

        void OnSignInCanceled();

        void OnSignInError(string message);

        void OnSignInRefused();

        void OnSurveysReceived();
    }

    public interface IUnlocker
    {
        bool Unlock(string key);

        bool Unlock(string key, UnlockContext unlockContext);
    }

    public enum UnlockContext
    {
        Normal,
        FirstRun
    }

    public interface ITrialManager
    {
        bool ExtendTrial();

        bool TrialReset();
    }

    public interface IUserAction
    {
        void Purchase();

        void ShowMyAccount();

        void Subscribe();

        void ContactUs();

        void LostKey();

        void GiveFeedback();
    }

    /// <summary>
    /// All that the product does for the account windows: web links, unlock and trial.
    /// </summary>
    public interface IProductAction : IUserAction, IUnlocker, ITrialManager
    {
    }

    public interface IContentProvider
    {
        IContent GetContent(ContentType contentType);

        Uri GetHelpLink(AssistanceType linkType);

        Uri GetSignInLink(bool isTrial);

        Uri GetUpgradeCenterLink();

        Uri GetPreviousVersionDownloadLink();
    }

    public interface IContent
    {
        string Headline { get; }

        string BodyText { get; }

        ImageSource Image { get; }

        bool ImageAboveHeadline { get; }
    }

    public enum ContentType
    {
        Welcome,
        ContinueTrial,
        EnterKey,
        ThankYou,
        SignInExpired,
        SignInNonPref
    }

    /// <summary>
    /// The kinds of help the account windows link to; the callers name none.
    /// </summary>
    public enum AssistanceType
    {
    }
}
