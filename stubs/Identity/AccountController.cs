// Stand-in for the sign-in library's account controller (Identity.Product.Services). There is no
// sign-in server: it keeps the profile, signs in with the e-mail address that the sign-in control
// asks for, makes up new tokens for each sign-in, keeps the account in the profile cache folder
// and shows plain account windows that call back into the product.
namespace Identity.Product.Services
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using Identity.Product.Services.Interfaces;
    using Identity.Product.Services.Model;
    using Identity.Product.UI;
    using Identity.Product.UI.Controls;
    using Identity.Product.UI.Interfaces;

    public class AccountController : IAccountController
    {
        public enum ServerEnum
        {
            Production,
            Staging,
            Brother
        }

        private static readonly TimeSpan AccessTokenLifetime = TimeSpan.FromHours(1);
        private readonly ProductData _productData;
        private readonly ITrialManager _trialManager;
        private readonly IUserAction _userAction;
        private readonly IUnlocker _unlocker;
        private readonly IAccountListener _listener;
        private readonly IContentProvider _contentProvider;
        private readonly SignInControl _signInControl;
        private readonly IntPtr _parentWindowHandle;
        private FullAccessToken _token;
        private string _signInToken;
        private string _accountEmail;
        private string _accountKey;

        /// <summary>
        /// The objects in the extension parameters are the library's optional services; the
        /// stand-in uses none of them.
        /// </summary>
        public AccountController(ProductData productData, UserProfile userProfile, ITrialManager trialManager, IUserAction userAction,
            IUnlocker unlocker, IAccountListener accountListener, IContentProvider contentProvider, SignInControl signInControl,
            object extension1, IntPtr parentWindowHandle, object extension2, ServerEnum server,
            object extension3, object extension4, object extension5, object extension6)
        {
            _productData = productData ?? throw new ArgumentNullException(nameof(productData));
            ProfileData = userProfile ?? throw new ArgumentNullException(nameof(userProfile));
            _trialManager = trialManager ?? throw new ArgumentNullException(nameof(trialManager));
            _userAction = userAction ?? throw new ArgumentNullException(nameof(userAction));
            _unlocker = unlocker ?? throw new ArgumentNullException(nameof(unlocker));
            _listener = accountListener ?? throw new ArgumentNullException(nameof(accountListener));
            _contentProvider = contentProvider ?? throw new ArgumentNullException(nameof(contentProvider));
            _signInControl = signInControl ?? throw new ArgumentNullException(nameof(signInControl));
            _parentWindowHandle = parentWindowHandle;
            Server = server;
        }

        public UserProfile ProfileData { get; }

        public ServerEnum Server { get; private set; }

        private string CacheFile => string.IsNullOrEmpty(_productData.ProfileCacheFolder) ? null : Path.Combine(_productData.ProfileCacheFolder, "account.txt");

        public void SetServerEnvironment(ServerEnum server) => Server = server;

        /// <summary>
        /// Asks for the e-mail address; signing in makes up the tokens of this sign-in.
        /// </summary>
        public Task SignInAsync()
        {
            var window = NewWindow("Sign in");
            window.Add(_signInControl);
            var signedIn = false;
            window.AddButton("Sign in", () => signedIn = _signInControl.EmailAddress.Contains("@"));
            window.AddButton("Cancel", () => true);
            window.ShowModal();
            if (!signedIn)
            {
                _listener.OnSignInCanceled();
                return Task.CompletedTask;
            }

            _accountEmail = _signInControl.EmailAddress;
            StartSession(NewToken());
            _listener.OnSignInAuthenticated();
            _listener.OnSignedIn();
            return Task.CompletedTask;
        }

        public bool SignInNeedsRefresh() => _token != null && DateTime.UtcNow >= _token.ExpiresUtc;

        public Task RefreshSignInAsync()
        {
            if (_token != null)
            {
                _token.AccessToken = NewToken();
                _token.ExpiresUtc = DateTime.UtcNow + AccessTokenLifetime;
            }

            return Task.CompletedTask;
        }

        public void SignOut()
        {
            _token = null;
            _signInToken = null;
            ProfileData.User.EmailAddress = null;
            _listener.OnSignedOut();
        }

        public bool IsSignedIn() => _token != null;

        public bool HasAccount() => !string.IsNullOrEmpty(_accountEmail);

        public string GetToken(TokenEnum token) => token == TokenEnum.AccessToken ? _token?.AccessToken : _signInToken;

        public FullAccessToken GetFullAccessToken() => _token ?? new FullAccessToken();

        /// <summary>
        /// Keeps the account, the refresh token of a sign-in, the key sent and the scopes.
        /// </summary>
        public void CacheUserProfile()
        {
            if (CacheFile == null)
            {
                return;
            }

            Directory.CreateDirectory(_productData.ProfileCacheFolder);
            File.WriteAllLines(CacheFile, new[] { _accountEmail, _token?.RefreshToken, _accountKey, string.Join(" ", _productData.Credentials.Scopes) }
                .Select(line => line ?? string.Empty));
        }

        /// <summary>
        /// A cached sign-in is resumed with new tokens; cached scopes other than the product's are
        /// reported as a mismatch.
        /// </summary>
        public void RestoreUserProfileFromCache()
        {
            if (CacheFile == null || !File.Exists(CacheFile))
            {
                return;
            }

            var lines = File.ReadAllLines(CacheFile).Concat(Enumerable.Repeat(string.Empty, 4)).ToArray();
            _accountEmail = lines[0];
            _accountKey = lines[2];
            if (HasAccount() && lines[1].Length > 0)
            {
                StartSession(lines[1]);
            }

            if (lines[3] != string.Join(" ", _productData.Credentials.Scopes))
            {
                _listener.OnScopeMismatch(false, true);
            }
        }

        /// <summary>
        /// The account takes the profile's key while someone is signed in.
        /// </summary>
        public Task SendKeyAsync()
        {
            if (IsSignedIn())
            {
                _accountKey = ProfileData.License.Key;
                CacheUserProfile();
            }

            return Task.CompletedTask;
        }

        public void ShowWindow(WindowEnum window)
        {
            AccountWindow shown;
            switch (window)
            {
                case WindowEnum.LicenseInformation:
                    shown = NewWindow("License information");
                    shown.AddContent(_contentProvider.GetContent(ContentType.ThankYou));
                    shown.AddText("Key: " + ProfileData.License.Key, FontWeights.Normal);
                    shown.AddButton("OK", () => true);
                    break;
                case WindowEnum.ProductStart:
                    var expired = !ProfileData.IsRegistered && ProfileData.TrialDaysLeft <= 0;
                    shown = NewWindow("Trial");
                    shown.AddContent(_contentProvider.GetContent(expired ? ContentType.SignInExpired : ContentType.ContinueTrial));
                    shown.AddText($"{Math.Max(ProfileData.TrialDaysLeft, 0)} of {ProfileData.TrialLength} trial days left", FontWeights.Bold);
                    if (!expired)
                    {
                        shown.AddButton("Continue trial", () => true);
                    }

                    shown.AddButton("Buy", () => Run(_userAction.Purchase));
                    shown.AddButton("Enter key", () => { ShowWindow(WindowEnum.EnterLicenseKey); return ProfileData.IsRegistered; });
                    if (expired)
                    {
                        shown.AddButton("Reset trial", _trialManager.TrialReset);
                        if (!ProfileData.TrialIsExtended)
                        {
                            shown.AddButton("Extend trial", _trialManager.ExtendTrial);
                        }
                    }

                    break;
                case WindowEnum.EnterLicenseKey:
                    shown = NewWindow("Enter key");
                    shown.AddContent(_contentProvider.GetContent(ContentType.EnterKey));
                    var keyBox = new TextBox { Margin = new Thickness(0, 0, 0, 8) };
                    shown.Add(keyBox);
                    shown.AddButton("Unlock", () => _unlocker.Unlock(keyBox.Text.Trim(), UnlockContext.Normal));
                    if (ProfileData.CanFindLostKey)
                    {
                        shown.AddButton("Find my key", () => Run(_userAction.LostKey));
                    }

                    shown.AddButton("Cancel", () => true);
                    break;
                case WindowEnum.SignInRequired:
                    shown = NewWindow("Sign in");
                    shown.AddContent(_contentProvider.GetContent(ContentType.Welcome));
                    shown.AddButton("Sign in", () => { SignInAsync(); return IsSignedIn(); });
                    shown.AddButton("Create account", () => Run(() => OpenLink(_contentProvider.GetSignInLink(!ProfileData.IsRegistered))));
                    shown.AddButton("Not now", () => true);
                    break;
                default:
                    shown = NewWindow("Account");
                    shown.AddText(IsSignedIn() ? "Signed in as " + ProfileData.User.EmailAddress : "Not signed in", FontWeights.Bold);
                    shown.AddText("Server: " + Server, FontWeights.Normal);
                    if (IsSignedIn())
                    {
                        shown.AddButton("My account", () => Run(_userAction.ShowMyAccount));
                        shown.AddButton("Sign out", () => { SignOut(); return true; });
                    }
                    else
                    {
                        shown.AddButton("Sign in", () => { SignInAsync(); return IsSignedIn(); });
                    }

                    shown.AddButton("Feedback", () => Run(_userAction.GiveFeedback));
                    shown.AddButton("Newsletter", () => Run(_userAction.Subscribe));
                    shown.AddButton("Contact us", () => Run(_userAction.ContactUs));
                    shown.AddButton("Upgrades", () => Run(() => OpenLink(_contentProvider.GetUpgradeCenterLink())));
                    shown.AddButton("Earlier versions", () => Run(() => OpenLink(_contentProvider.GetPreviousVersionDownloadLink())));
                    shown.AddButton("Help", () => Run(() => OpenLink(_contentProvider.GetHelpLink(default(AssistanceType)))));
                    break;
            }

            shown.ShowModal();
        }

        private static string NewToken() => Guid.NewGuid().ToString("N");

        /// <summary>
        /// Runs a button's action and keeps the window open.
        /// </summary>
        private static bool Run(Action action)
        {
            action();
            return false;
        }

        private static void OpenLink(Uri link) => Process.Start(link.AbsoluteUri);

        private void StartSession(string refreshToken)
        {
            ProfileData.User.EmailAddress = _accountEmail;
            _signInToken = NewToken();
            _token = new FullAccessToken { AccessToken = NewToken(), RefreshToken = refreshToken, ExpiresUtc = DateTime.UtcNow + AccessTokenLifetime };
        }

        private AccountWindow NewWindow(string title) => new AccountWindow(title, _productData, _parentWindowHandle);
    }
}
