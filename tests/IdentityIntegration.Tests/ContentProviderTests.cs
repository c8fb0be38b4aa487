/*
 * Checks that ContentProvider builds its links from the launcher's redirect addresses and adds
 * query parameters where a link needs them. A fake launcher gives a fixed address for each target,
 * and no test here launches anything.
 */
namespace IdentityIntegration.Tests
{
    using System.Collections.Generic;
    using InteropDependencies.ExternalWebAccess;
    using InteropDependencies.Registration;
    using Xunit;

    public class ContentProviderTests
    {
        /// <summary>
        /// Redirect addresses by target, as the editor's launcher gives them; records launches.
        /// </summary>
        private class FakeUrlLauncher : IUrlLauncherGate
        {
            public readonly List<string> Launched = new List<string>();

            public string GetRedirectUrl(UrlLauncherTarget target) => "https://redirect.vendor.example/" + target + "?lang=enu";

            /// <summary>
            /// Uses &amp; when the address already has a query and ? otherwise; every redirect
            /// address here carries ?lang=enu, so appended parameters always follow an &amp;.
            /// </summary>
            public string AppendParameter(string url, string name, string value) => url + (url.Contains("?") ? "&" : "?") + name + "=" + value;

            public void LaunchUrl(string url) => Launched.Add(url);

            public void LaunchMyAccount(string signInToken) => Launched.Add("account:" + signInToken);

            public void LaunchNewsletter() => Launched.Add("newsletter");

            public void LaunchContactCustomerService() => Launched.Add("contact");

            public void LaunchKeyLookup() => Launched.Add("key lookup");

            public void LaunchFeedback() => Launched.Add("feedback");

            public void LaunchFeedback(string signInToken) => Launched.Add("feedback:" + signInToken);

            public void LaunchDownloadMoreDeviceFrames() => Launched.Add("device frames");

            public void LaunchMissingDeviceFrameLearnMore() => Launched.Add("device frame help");
        }

        private static ContentProvider NewProvider() => new ContentProvider(new FakeUrlLauncher(), () => false, () => LicenseType.Registered);

        [Fact]
        public void SignInLinkTellsWhetherTheUserIsOnTrial()
        {
            var provider = NewProvider();

            // The trial flag is appended after the redirect's own lang parameter: SignIn?lang=enu
            // becomes SignIn?lang=enu&trial=true, or &trial=false.
            Assert.Equal("https://redirect.vendor.example/SignIn?lang=enu&trial=true", provider.GetSignInLink(true).AbsoluteUri);
            Assert.Equal("https://redirect.vendor.example/SignIn?lang=enu&trial=false", provider.GetSignInLink(false).AbsoluteUri);
        }

        [Fact]
        public void UpgradeAndEarlierVersionLinksComeFromTheirRedirectTargets()
        {
            var provider = NewProvider();

            // These two links take the redirect address unchanged, with no extra parameters.
            Assert.Equal("https://redirect.vendor.example/UpgradeCenter?lang=enu", provider.GetUpgradeCenterLink().AbsoluteUri);
            Assert.Equal("https://redirect.vendor.example/PreviousVersionDownload?lang=enu", provider.GetPreviousVersionDownloadLink().AbsoluteUri);
        }
    }
}
