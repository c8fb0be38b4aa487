/*
 * Carries the outcome of the offline activation dialog: whether it ended with a positive result,
 * and the license certificate text the user supplied. Both values are fixed at construction.
 */
using System.Diagnostics.CodeAnalysis;

namespace IdentityIntegration.UI
{
    [ExcludeFromCodeCoverage]
    public class OfflineActivationDialogResult
    {
        public OfflineActivationDialogResult(bool dialogResult, string licenseCertificateFromWeb)
        {
            DialogResult = dialogResult;
            LicenseCertificateFromWeb = licenseCertificateFromWeb;
        }

        public bool DialogResult { get; }

        public string LicenseCertificateFromWeb { get; }
    }

}
