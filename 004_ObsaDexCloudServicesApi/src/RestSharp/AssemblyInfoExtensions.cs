/*
 * Builds the title and version text that `RestClientExtensions` puts into the User-Agent header.
 */
using System.Reflection;

namespace ObsaDex.CloudServices.Api.RestSharp
{
    public static class AssemblyInfoExtensions
    {
        /// <summary>
        /// `FullName` includes the version, culture and public key token as well as the simple
        /// name.
        /// </summary>
        public static string GetTitle(this Assembly assembly)
        {
            return assembly.FullName;
        }

        /// <summary>
        /// Prefers the informational version attribute; without it, returns a prefixed form of the
        /// assembly name's version.
        /// </summary>
        public static string GetVersion(this Assembly assembly)
        {
            var informationalAttribute = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            if (informationalAttribute != null)
            {
                return informationalAttribute.InformationalVersion;
            }

            var assemblyName = assembly.GetName();

            return $"Executing Assembly version: {assemblyName.Version}";
        }
    }
}
