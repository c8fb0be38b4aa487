namespace InteropDependencies.ExternalWebAccess
{
    /// <summary>
    /// The editor's web pages: the redirect addresses of each target and the browser launches.
    /// Implemented by the editor and handed in.
    /// </summary>
    public interface IUrlLauncherGate
    {
        string GetRedirectUrl(UrlLauncherTarget target);

        string AppendParameter(string url, string name, string value);

        void LaunchUrl(string url);

        void LaunchMyAccount(string signInToken);

        void LaunchNewsletter();

        void LaunchContactCustomerService();

        void LaunchKeyLookup();

        void LaunchFeedback();

        void LaunchFeedback(string signInToken);

        void LaunchDownloadMoreDeviceFrames();

        void LaunchMissingDeviceFrameLearnMore();
    }

    public enum UrlLauncherTarget
    {
        Register,
        MyAccount,
        SignIn,
        UpgradeCenter,
        PreviousVersionDownload,
        LearnMoreSoftwareUpdates,
        SoftLockingLearnMore,
        HardLockingLearnMore,
        LearnMoreLicense,
        OfflineActivation,
        QuickPropertyEditorLearnMore
    }
}
