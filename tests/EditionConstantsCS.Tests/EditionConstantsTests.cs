/*
 * Pins this build's edition and version constants, and the behaviour of RegistryKeyWrapper and the
 * first-run launcher when they get a null key.
 */
namespace EditionConstantsCS.Tests
{
    using System;
    using Xunit;

    public class EditionConstantsTests
    {
        [Fact]
        public void EditionAndVersionConstantsComeFromTheProductVersion()
        {
            Assert.Equal((int)Editions.Retail, EditionConstants.EditionId);
            Assert.Equal(ProductVersion.ProductName, EditionConstants.ProductBaseName);
            Assert.Equal(VersionConstants.FullProductName, EditionConstants.FullProductName);
            // This compares against a literal Version, so the test must change whenever the
            // product version constants change.
            Assert.Equal(new Version(20, 0, 13, 28357), VersionConstants.CurrVersionAsVersion);
            Assert.Null(new EditionConstantsWrapper().EditionLanguage());
        }

        [Fact]
        public void RegistryKeyWrapperGivesTheDefaultForANullKey()
        {
            // A wrapper around a null key acts as an empty key: GetValue returns the given default
            // and Close does not throw.
            var wrapper = new RegistryKeyWrapper(null);

            Assert.Equal("enu", wrapper.GetValue("InstallLang", "enu"));
            wrapper.Close();
        }

        [Fact]
        public void FirstRunWebPageLauncherDoesNotLaunchInThisEdition()
        {
            var launched = false;

            // The launch callback only sets a flag, so the test sees whether the launcher chose to
            // call it.
            new FirstRunWebPageLauncher().LaunchFirstRunWebPage(() => launched = true, new RegistryKeyWrapper(null));

            Assert.False(launched);
        }
    }
}
