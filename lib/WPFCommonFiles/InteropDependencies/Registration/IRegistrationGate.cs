namespace InteropDependencies.Registration
{
    using System;

    /// <summary>
    /// The editor's licensing engine: registration and trial state, online and offline key
    /// activation. Implemented by the editor and handed in.
    /// </summary>
    public interface IRegistrationGate
    {
        /// <summary>
        /// Raised when a key has been validated.
        /// </summary>
        event EventHandler KeyValidated;

        bool IsRegistered();

        bool IsRegistrationValid();

        bool IsExpired();

        bool ResetTrial();

        int TrialLength();

        int TrialDaysLeft();

        string GetRegistrationKeyWithHyphens();

        string GetProductID();

        string GetKeyProductVersion();

        LicenseType GetLicenseType();

        ActivationErrorCode Unlock(string key);

        /// <summary>
        /// Builds the request that the offline activation page turns into a licence certificate.
        /// </summary>
        ActivationErrorCode GetActivationCertificateRequest(string key, out string activationCertificateRequest);

        /// <summary>
        /// Activates the key with the certificate from the offline activation page; the result is
        /// an ActivationErrorCode value.
        /// </summary>
        int UnlockOffline(string key, string licenseCertificate);

        void Purchase();
    }
}
