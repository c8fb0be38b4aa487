/*
 * Supplies the headline, body text and image for each screen of the sign-in, trial and
 * registration flow, and builds the web links those screens use. GetContent dispatches on the
 * content type to one private builder per screen, and each builder returns a new ContentData
 * filled from localized resource strings. Some of those strings are formatted with the product
 * name or a redirect URL from the URL launcher gate. The two delegates given to the constructor
 * run each time content is built, so sign-in state and license type are read when a screen is
 * requested, not when the provider is created.
 */
using Identity.Product.Services.Model;
using Identity.Product.UI.Interfaces;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using System;
using System.Windows.Media.Imaging;
using WPFElementsRes.Properties;
using NeverTranslateNS;

namespace IdentityIntegration
{
    public class ContentProvider : IContentProvider
    {
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly Func<bool> _isSignedIn;
        private readonly Func<LicenseType> _getLicenseType;

        /// <summary>
        /// All three arguments are required and a null throws ArgumentNullException here, so the
        /// builders can call the gate and both delegates without checks.
        /// </summary>
        public ContentProvider(IUrlLauncherGate urlLauncherGate, Func<bool> isSignedIn, Func<LicenseType> getLicenseType)
        {
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _isSignedIn = isSignedIn ?? throw new ArgumentNullException(nameof(isSignedIn));
            _getLicenseType = getLicenseType ?? throw new ArgumentNullException(nameof(getLicenseType));
        }

        /// <summary>
        /// SignInExpired and SignInNonPref get the same content, and ThankYou maps to the
        /// registration builder; any other value falls through to the null below, which callers
        /// must handle.
        /// </summary>
        public IContent GetContent(ContentType contentType)
        {
            switch (contentType)
            {
                case ContentType.Welcome:
                    return GetWelcomeContent();

                case ContentType.ContinueTrial:
                    return GetContinueTrialContent();

                case ContentType.EnterKey:
                    return GetEnterKeyContent();

                case ContentType.ThankYou:
                    return GetRegistrationContent();

                case ContentType.SignInExpired:
                case ContentType.SignInNonPref:
                    return GetExpiredContent();
            }

            return null;
        }

        private IContent GetExpiredContent()
        {
            // This is the only screen built without an image, yet ImageAboveHeadline is still set
            // to true.
            return new ContentData
            {
                BodyText = string.Format(Resources.IDS_Trial_Expired_BodyText, "Camtasia"),
                Headline = string.Format(Resources.IDS_Trial_Expired_Headline, "Camtasia"),
                Image = null,
                ImageAboveHeadline = true
            };
        }

        private IContent GetEnterKeyContent()
        {
            // The redirect is fetched on every call and passed as the second format argument after
            // the product name, so the body resource is formatted with the name first and the URL
            // second.
            var registerURL = _urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.Register);
            return new ContentData
            {
                BodyText = string.Format(Resources.IDS_Trial_EnterKey_BodyText, "Camtasia", registerURL),
                Headline = Resources.IDS_Trial_EnterKey_Headline,
                Image = new BitmapImage(new Uri(NeverTranslateClass.NeverTranslate("pack://application:,,,/WPFElementsRes;component/Images/Product-unlock.png"))),
                ImageAboveHeadline = true
            };
        }

        private IContent GetRegistrationContent()
        {
            var content = new ContentData
            {
                ImageAboveHeadline = true,
                Image = new BitmapImage(new Uri(NeverTranslateClass.NeverTranslate("pack://application:,,,/WPFElementsRes;component/Images/Product-thankyou.png")))
            };

            // License type is checked before sign-in state, so a CommercialMulti license always
            // gets the multi-user text with the Register URL, whether or not the user is signed
            // in; for example, CommercialMulti and signed out still yields the multi-user
            // headline.
            if (_getLicenseType() == LicenseType.CommercialMulti)
            {
                content.Headline = Resources.IDS_ThankYou_MultiUser_Headline;
                var unlockUrl = _urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.Register);
                content.BodyText = string.Format(Resources.IDS_ThankYou_MultiUser_BodyText, unlockUrl);
            }
            else
            {
                // This URL is fetched before the sign-in branch because both the signed-in and the
                // signed-out body text are formatted with it.
                var myAccountUrl = _urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.MyAccount);
                if (_isSignedIn())
                {
                    content.Headline = Resources.IDS_ThankYou_SignedIn_Headline;
                    content.BodyText = string.Format(Resources.IDS_ThankYou_SignedIn_BodyText, myAccountUrl);
                }
                else
                {
                    content.Headline = Resources.IDS_ThankYou_SignedOut_Headline;
                    content.BodyText = string.Format(Resources.IDS_ThankYou_SignedOut_BodyText, myAccountUrl);
                }
            }

            return content;
        }

        private IContent GetContinueTrialContent()
        {
            // Continue-trial and welcome screens share the same body text resource and differ only
            // in headline and image.
            return new ContentData
            {
                BodyText = Resources.IDS_Trial_Continue_BodyText,
                Headline = Resources.IDS_Trial_Continue_Headline,
                Image = new BitmapImage(new Uri(NeverTranslateClass.NeverTranslate("pack://application:,,,/WPFElementsRes;component/Images/Product-welcome.png"))),
                ImageAboveHeadline = true
            };
        }

        private IContent GetWelcomeContent()
        {
            return new ContentData
            {
                BodyText = Resources.IDS_Trial_Continue_BodyText,
                Headline = string.Format(Resources.IDS_Trial_Sign_In_Welcome_Headline, "Camtasia"),
                Image = new BitmapImage(new Uri(NeverTranslateClass.NeverTranslate("pack://application:,,,/WPFElementsRes;component/Images/Product-icon.png"))),
                ImageAboveHeadline = true
            };
        }

        public Uri GetHelpLink(AssistanceType linkType)
        {
            // The linkType argument is ignored, so every assistance type gets the same fixed
            // address.
            return new Uri(NeverTranslateClass.NeverTranslate("https://www.vendor.example"));
        }

        public Uri GetSignInLink(bool isTrial)
        {
            // The sign-in redirect gets a trial parameter of true or false from isTrial before it
            // is turned into a Uri.
            var registerUrl = _urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.SignIn);
            return new Uri(_urlLauncherGate.AppendParameter(registerUrl, NeverTranslateClass.NeverTranslate("trial"), isTrial ? NeverTranslateClass.NeverTranslate("true") : NeverTranslateClass.NeverTranslate("false")));
        }

        public Uri GetUpgradeCenterLink()
        {
            // The Uri constructor throws if the gate returns null or a string that is not an
            // absolute URI.
            return new Uri(_urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.UpgradeCenter));
        }

        public Uri GetPreviousVersionDownloadLink()
        {
            return new Uri(_urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.PreviousVersionDownload));
        }
    }
}
