/*
 * Builds version strings and display names from ProductVersion parts at compile time. Because they
 * are constants, assemblies that use them keep the old values until they are rebuilt.
 */
namespace EditionConstantsCS
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public static class VersionConstants
    {
        public const string UICurrentMajor = "2020";
        public const string CurrYear = "2021";
        public const string CurrBuildNum = "28357";

        /// <summary>
        /// With the current parts this is "20.0.13.28357".
        /// </summary>
        public const string CurrVersion = ProductVersion.CurrMajor + "." + ProductVersion.CurrMinor + "." + ProductVersion.CurrMaint + "." + CurrBuildNum;
        public const string CurrVersionNoBuild = ProductVersion.CurrMajor + "." + ProductVersion.CurrMinor + "." + ProductVersion.CurrMaint;
        public const string CurrVersionNumber = ProductVersion.CurrMajor + "." + ProductVersion.CurrMinor;
        public const string CompanyName = "ObsaDex";

        public const string FullProductName = "ObsaDex Camtasia";
        public const string FullCompanyName = "ObsaDex Corporation";
        /// <summary>
        /// UI-facing names use UICurrentMajor, not CurrMajor.
        /// </summary>
        public const string ProductNameWithUIMajorVersion = ProductVersion.ProductName + " " + UICurrentMajor;
        public const string FullProductNameWithUIMajorVersion = FullProductName + " " + UICurrentMajor;

        /// <summary>
        /// Parses CurrVersion into a new four-part Version on each access.
        /// </summary>
        public static Version CurrVersionAsVersion => new Version(CurrVersion);
    }
}
