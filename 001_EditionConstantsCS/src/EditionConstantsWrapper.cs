/*
 * Exposes EditionConstants.EditionLanguage through IEditionConstantsWrapper so callers can
 * substitute it; it currently returns null.
 */
namespace EditionConstantsCS
{
    using System.Globalization;

    public class EditionConstantsWrapper : IEditionConstantsWrapper
    {
        public CultureInfo EditionLanguage()
        {
            return EditionConstants.EditionLanguage;
        }
    }
}
