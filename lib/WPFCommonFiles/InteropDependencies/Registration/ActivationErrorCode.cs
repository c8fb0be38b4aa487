namespace InteropDependencies.Registration
{
    /// <summary>
    /// The result of an activation. Failures sort below ERR_NONE and warnings above it, so a code
    /// at or above ERR_NONE means the key is activated.
    /// </summary>
    public enum ActivationErrorCode
    {
        ERR_CONNECTION_PROXY_AUTH = -8,
        ERR_CONNECTION_CONNECTIVITY = -7,
        ERR_BADKEY = -6,
        ERR_HARD_LIMIT = -5,
        ERR_SOFT_LIMIT_BLOCK = -4,
        ERR_METADATA = -3,
        ERR_VERSION = -2,
        ERR_NONE = 0,
        ERR_SOFT_LIMIT_WARN = 1
    }
}
