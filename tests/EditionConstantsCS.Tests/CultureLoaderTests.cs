namespace EditionConstantsCS.Tests
{
    using System.Collections.Generic;
    using System.Security;
    using System.Threading;
    using Xunit;

    public class CultureLoaderTests
    {
        private class FakeKey : IRegistryKey
        {
            public Dictionary<string, FakeKey> SubKeys = new Dictionary<string, FakeKey>();
            public Dictionary<string, object> Values = new Dictionary<string, object>();
            public bool Deny;
            public bool Closed;
            public string OpenedPath;

            public IRegistryKey OpenSubKey(string name, bool writable)
            {
                OpenedPath = name;
                if (Deny)
                {
                    throw new SecurityException();
                }

                return SubKeys.TryGetValue(name, out var key) ? key : null;
            }

            public object GetValue(string name, object defaultValue) => Values.TryGetValue(name, out var v) ? v : defaultValue;

            public void Close() => Closed = true;
        }

        private const string InstallPath = @"SOFTWARE\ObsaDex\" + ProductVersion.LegacyProductName + @"\20.0";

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
            var install = new FakeKey();
            install.Values["InstallLang"] = "fra";
            var root = new FakeKey();
            root.SubKeys[InstallPath] = install;

            Assert.Equal("fra", CultureLoader.GetInstalledLanguage(root));
            Assert.True(install.Closed);
        }

        [Fact]
        public void GetInstalledLanguageFallsBackForMissingDeniedOrBlankValues()
        {
            var blank = new FakeKey();
            blank.Values["InstallLang"] = " ";
            var withBlank = new FakeKey();
            withBlank.SubKeys[InstallPath] = blank;

            Assert.Equal("enu", CultureLoader.GetInstalledLanguage(new FakeKey()));
            Assert.Equal("enu", CultureLoader.GetInstalledLanguage(new FakeKey { Deny = true }));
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
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }
    }
}
