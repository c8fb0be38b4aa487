/*
 * Version parts and product names; CultureLoader builds its registry path from these, and
 * VersionConstants concatenates them.
 */
namespace EditionConstantsCS
{
    public static class ProductVersion
    {
        public const string CurrMajor = "20";
        public const string CurrMinor = "0";
        public const string CurrMaint = "13";
        public const string ProductName = "Camtasia";
        public const string LegacyProductName = "Camtasia Studio";
    }
}
