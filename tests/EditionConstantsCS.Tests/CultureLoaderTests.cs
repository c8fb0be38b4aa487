/*
 * Checks how CultureLoader turns three-letter language codes into cultures and reads the installed
 * language from a registry key, with FakeRegistryKey objects standing in for the registry.
 */
namespace EditionConstantsCS.Tests
{
    using System.Threading;
    using TestShared;
    using Xunit;

    public class CultureLoaderTests
    {
        /// <summary>
        /// The subkey path that GetInstalledLanguage is expected to open under the given root; each
        /// test puts its fake install key at exactly this path, so a key placed anywhere else
        /// counts as missing.
        /// </summary>
        private const string InstallPath = @"SOFTWARE\ObsaDex\" + ProductVersion.LegacyProductName + @"\20.0";

        /// <summary>
        /// Lookup ignores case, so "JPN" maps like "jpn". Codes outside the supported set give
        /// en-US, and that includes a real language such as "ita".
        /// </summary>
        [Theory]
        [InlineData("deu", "de-DE")]
        [InlineData("JPN", "ja-JP")]
        [InlineData("ita", "en-US")]
        [InlineData("xyz", "en-US")]
        public void GetCultureMapsSupportedLanguagesAndFallsBackToEnglish(string language, string expected)
        {
            Assert.Equal(expected, CultureLoader.GetCulture(language).Name);
        }

        [Fact]
        public void GetInstalledLanguageReadsInstallLangAndClosesTheKey()
        {
            var install = new FakeRegistryKey();
            install.Values["InstallLang"] = "fra";
            var root = new FakeRegistryKey();
            root.SubKeys[InstallPath] = install;

            Assert.Equal("fra", CultureLoader.GetInstalledLanguage(root));
            // The opened subkey must be closed after it is read, so a handle left open fails this
            // test.
            Assert.True(install.Closed);
        }

        [Fact]
        public void GetInstalledLanguageFallsBackForMissingDeniedOrBlankValues()
        {
            var blank = new FakeRegistryKey();
            blank.Values["InstallLang"] = " ";
            var withBlank = new FakeRegistryKey();
            withBlank.SubKeys[InstallPath] = blank;

            // These are three fallbacks to "enu": no install subkey, a root that denies access,
            // and a value that is only whitespace.
            Assert.Equal("enu", CultureLoader.GetInstalledLanguage(new FakeRegistryKey()));
            Assert.Equal("enu", CultureLoader.GetInstalledLanguage(new FakeRegistryKey { Deny = true }));
            Assert.Equal("enu", CultureLoader.GetInstalledLanguage(withBlank));
        }

        [Fact]
        public void SetUICultureSetsTheThreadUICulture()
        {
            var before = Thread.CurrentThread.CurrentUICulture;
            try
            {
                CultureLoader.SetUICulture("esn");
                Assert.Equal("es-ES", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                // The UI culture belongs to the test thread, so it is put back even when the
                // assertion fails, and later tests on that thread are unaffected.
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }
    }
}
