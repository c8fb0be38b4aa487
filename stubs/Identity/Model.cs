// Stand-in for the sign-in library's model (Identity.Product.Services.Model): the product
// description, the user's profile and licence, the screen content and the token set.
namespace Identity.Product.Services.Model
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    using Identity.Product.UI.Interfaces;

    public class ProductData
    {
        public OAuth2Credentials Credentials { get; set; } = new OAuth2Credentials();

        public string LanguageCode { get; set; }

        public string Name { get; set; }

        public string ProfileCacheFolder { get; set; }

        public string Version { get; set; }

        public bool ShowUninstallInformation { get; set; }

        public bool AllowKeyPolling { get; set; }

        public bool AllowCacheMigration { get; set; }

        /// <summary>
        /// Product version to the version of the licence that it accepts.
        /// </summary>
        public Dictionary<Version, Version> ProductHistory { get; set; }

        public Colors ProductColors { get; set; } = new Colors();

        public ImageSource Icon { get; set; }

        public List<string> SurveysWanted { get; set; }

        /// <summary>
        /// The colours of the account windows.
        /// </summary>
        public class Colors
        {
            public Color PrimaryButtonColor { get; set; }

            public Color PrimaryButtonDropShadowColor { get; set; }

            public Color PrimaryButtonHoverColor { get; set; }

            public Color PrimaryButtonPressedColor { get; set; }

            public Color PrimaryButtonForegroundColor { get; set; }

            public Color TextBoxBorderColor { get; set; }

            public Color TextBoxBorderHoverColor { get; set; }

            public Color TextBoxBorderFocusColor { get; set; }

            public Color TextColor { get; set; }

            public Color DaysLeftIndicatorColor { get; set; }

            public Color LinkColorOverride { get; set; }

            public Color ContentAreaLinkColorOverride { get; set; }
        }
    }

    public class OAuth2Credentials
    {
        public List<string> Scopes { get; set; } = new List<string>();

        public string ClientIdentifier { get; set; }

        public string ClientSecretKey { get; set; }
    }

    public class UserProfile
    {
        public bool IsRegistered { get; set; }

        public bool CanFindLostKey { get; set; }

        public bool TrialIsExtended { get; set; }

        public int TrialLength { get; set; }

        public int TrialDaysLeft { get; set; }

        public int TrialExtensionDays { get; set; }

        public License License { get; set; } = new License();

        public User User { get; set; } = new User();
    }

    public class User
    {
        public string EmailAddress { get; set; }
    }

    public class License
    {
        public enum KeySourceEnum
        {
            Desktop
        }

        public enum KeyTypeEnum
        {
            Site,
            Registered,
            Academic,
            NotForResale
        }

        public string Key { get; set; }

        public KeySourceEnum KeySource { get; set; }

        public string ProductId { get; set; }

        public string ProductVersion { get; set; }

        public KeyTypeEnum KeyType { get; set; }
    }

    public class ContentData : IContent
    {
        public string Headline { get; set; }

        public string BodyText { get; set; }

        public ImageSource Image { get; set; }

        public bool ImageAboveHeadline { get; set; }
    }

    /// <summary>
    /// The tokens of one sign-in.
    /// </summary>
    public class FullAccessToken
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public DateTime ExpiresUtc { get; set; }
    }
}
