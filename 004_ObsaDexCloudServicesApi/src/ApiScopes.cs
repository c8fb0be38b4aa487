using System.Collections.Generic;
using System.Linq;

namespace ObsaDex.CloudServices.Api
{
    /// <summary>
    /// A collection of API Scopes that Cloud services can grant access to.
    /// </summary>
    public static class ApiScopes
    {
        /// <summary>
        /// A scope fails the client check when any dot-separated part matches one of these names,
        /// ignoring case.
        /// </summary>
        private static readonly List<string> _clientUnsafeNamespaces = new List<string>
        {
            "trusted",
            "admin"
        };

        /// <summary>
        /// The default scope for the User Service Token Service (STS).
        /// </summary>
        public static readonly string StsDefaultScope = "tsc.default";

        /// <summary>
        /// Gives permissions to access trusted profile values.
        /// </summary>
        public static readonly string TscProfileTrustedScope = "tsc.profile.trusted";

        /// <summary>
        /// Gives permissions to access trusted storage values.
        /// </summary>
        public static readonly string TscStorageTrustedScope = "tsc.storage.trusted";

        /// <summary>
        /// Gives permissions to modify a ObsaDex Asset.
        /// </summary>
        public static readonly string AssetsModify = "tsc.asset.modify";

        /// <summary>
        /// Gives permissions to create and modify Collections.
        /// </summary>
        public static readonly string CollectionsModify = "tsc.asset.collection.modify";

        /// <summary>
        /// Scope used to retrieve the Storage Bucket Info for the user.
        /// </summary>
        public static readonly string GetStorageUserScope = "tsc.storage.user.get";

        /// <summary>
        /// Scope used to retrieve the shared Storage Bucket Info for the user.
        /// </summary>
        public static readonly string GetSharedStorageScope = "tsc.storage.sharedstorage.get";

        /// <summary>
        /// Gives permissions to embed screencasts.
        /// </summary>
        public static readonly string TscEmbedTrustedReadScope = "tsc.embed.trusted.read";

        /// <summary>
        /// Gives permissions to embed internal screencasts.
        /// </summary>
        public static readonly string TscEmbedTrustedWriteScope = "tsc.embed.trusted.write";

        /// <summary>
        /// Gives permissions to access trusted storage values to read.
        /// </summary>
        public static readonly string TscStorageTrustedReadScope = "tsc.storage.trusted.read";

        /// <summary>
        /// Gives permissions to access trusted storage values to write.
        /// </summary>
        public static readonly string TscStorageTrustedWriteScope = "tsc.storage.trusted.write";

        /// <summary>
        /// Read access to survey identity data.
        /// </summary>
        public static readonly string SurveyReadScope = "tsc.identity.survey.read";

        /// <summary>
        /// Checks a comma separated list of scopes to determine if a client can safely use those scopes
        /// </summary>
        /// <returns>True if there are no unsafe scopes</returns>
        public static bool IsClientSafeScope(string scopeInput)
        {
            // Each comma-separated entry is trimmed and split on dots, so "tsc.storage.trusted"
            // fails on its "trusted" part while "tsc.default" passes. Only whole parts count, so
            // "trustedx" passes. A null input throws rather than returning false.
            return !scopeInput.Split(',')
                .Select(s => s.Trim())
                .Any(s => s.Split('.')
                    .Any(ns => _clientUnsafeNamespaces
                        .Contains(ns, System.StringComparer.OrdinalIgnoreCase)));
        }
    }
}
