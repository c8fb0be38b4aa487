/*
 * Holds compile-time version and product-name strings, building the composite version strings from
 * the major, minor, maintenance and build parts by constant concatenation so they stay in step.
 * CurrVersionAsVersion parses the four-part string into a System.Version.
 */
using System;

namespace CurrentVersion
{
    static internal class VersionConstants
    {
        public const string CurrYear = "2020";
        public const string UICurrentMajor = "2020";
        public const string CurrMajor = "100";
        public const string CurrMinor = "0";
        public const string CurrMaint = "14673";
        public const string CurrBuildNum = "28357";
        public const string PrereleaseSuffix = "";

        /// <summary>
        /// Joins four dotted parts, for example 100.0.14673.28357, a form the Version parser
        /// accepts.
        /// </summary>
        public const string CurrVersion = CurrMajor + "." + CurrMinor + "." + CurrMaint + "." + CurrBuildNum;
        public const string CurrVersionNoBuild = CurrMajor + "." + CurrMinor + "." + CurrMaint;
        public const string CurrVersionNumber = CurrMajor + "." + CurrMinor;
        public const string CurrVersionNumberPrerelease = CurrMajor + "." + CurrMinor + "." + CurrMaint + "." + CurrBuildNum + PrereleaseSuffix;
        public const string ProductName = "Camtasia";
        public const string CompanyName = "ObsaDex";
        public const string FullProductName = CompanyName + " " + ProductName;
        public const string FullCompanyName = CompanyName + " Corporation";

        public const string ProductNameWithUIMajorVersion = ProductName + " " + UICurrentMajor;
        public const string FullProductNameWithUIMajorVersion = FullProductName + " " + UICurrentMajor;
        /// <summary>
        /// Parses CurrVersion only, so PrereleaseSuffix never reaches the returned Version.
        /// </summary>
        public static Version CurrVersionAsVersion
        {
            // Builds a new Version object on each read of the property.
            get { return new Version(CurrVersion); }
        }
    }
}
