/*
 * Abstracts the edition language lookup; the shown implementation returns null.
 */
namespace EditionConstantsCS
{
    using System.Globalization;

    public interface IEditionConstantsWrapper
    {
        CultureInfo EditionLanguage();
    }
}
