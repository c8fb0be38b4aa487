/*
 * Holds the per-edition settings the rest of the code reads, fixed here to the Retail edition with
 * all features off, crash reporting on, active licensing and the PPT add-in available.
 */
namespace EditionConstantsCS
{
    using System.Globalization;

    public static class EditionConstants
    {
        // PM-9467: Build any edition from shared source by swapping the variables/constants chosen in the build script
        public static CultureInfo EditionLanguage => null;

        /// <summary>
        /// EditionConstantsTemplateSelector compares this value, so Retail here makes it return
        /// RetailTemplate.
        /// </summary>
        public static readonly int EditionId = (int)Editions.Retail;
        public static readonly int EditionKeySource = (int)Editions.Retail;
        public static readonly string ActivationUrlResourceKey = "IDS_Licensing_OfflineActivation_Url";
        public static readonly string DeactivationUrlResourceKey = "IDS_Licensing_OfflineDeactivation_Url";
        public static readonly bool EnableAllFeatures = false;
        public static readonly bool EnableCrashReporting = true;
        public static readonly bool UsePassiveLicensing = false;
        public static readonly bool IsPPTAddinAvailable = true;
        public static readonly string ProductBaseName = ProductVersion.ProductName;
        public static readonly string CompanyAndProductBaseName = VersionConstants.FullProductName;
        public static readonly string FullProductName = VersionConstants.FullProductName;
    }
}
