namespace WPFCommonFiles.Identity
{
    using System;
    using WPFCommonFiles.Interfaces;

    /// <summary>
    /// The account bridge that the editor drives: sign-in state and tokens, the account windows,
    /// the cached profile and the key unlocker.
    /// </summary>
    public interface IIdentityService
    {
        event EventHandler SignInAuthenticated;
        event EventHandler SignInRefreshed;
        event EventHandler<SignedInEventArgs> SignedIn;
        event EventHandler SignedOut;
        event EventHandler SignInCanceled;
        event EventHandler<SignInErrorEventArgs> SignInError;
        event EventHandler SignInRefused;
        event EventHandler SurveysReceived;

        void SignIn();

        void RefreshSignIn();

        void SignOut();

        bool IsSignedIn();

        bool HasAccount();

        string GetSignedInAs();

        string GetAccessToken();

        string GetSignInToken();

        string GetRefreshToken();

        IProductUnlocker GetUnlocker();

        void ShowTrialReminderDialog();

        void ShowEnterKeyDialog();

        void ShowSignInRequiredRegistrationDialog();

        void ShowAccountWindow();

        void CacheUserProfile();

        void RestoreUserProfileFromCache();

        /// <summary>
        /// Copies the registration state into the account profile.
        /// </summary>
        void RefreshUserProfile();
    }
}
