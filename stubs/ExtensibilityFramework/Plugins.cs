// Stand-in for the editor's plug-in framework: plug-in metadata, the plug-in base class with the
// host's entry that creates its modules, and the contexts a host hands to plug-ins.
namespace ObsaDex.ExtensibilityFramework
{
    using System;

    /// <summary>
    /// Identifies a plug-in class to the host: its id and the framework version it was built for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class PluginMetadataAttribute : Attribute
    {
        public PluginMetadataAttribute(string id, string version)
        {
            Id = id;
            Version = version;
        }

        public string Id { get; }

        public string Version { get; }
    }

    /// <summary>
    /// A unit of a plug-in's work that the host drives, such as an output module.
    /// </summary>
    public interface IFeatureModule
    {
    }

    /// <summary>
    /// What the host offers to plug-ins; GetContext gives null for a context the host does not
    /// have.
    /// </summary>
    public interface IAppContextProvider
    {
        T GetContext<T>() where T : class;
    }

    /// <summary>
    /// The signed-in user's authentication, as the host's sign-in holds it.
    /// </summary>
    public interface ISignInContext<T>
    {
        T GetAuthenticationInfo();
    }
}

namespace ObsaDex.ExtensibilityFramework.Plugins
{
    using System.Collections.Generic;
    using System.Linq;

    public abstract class ObsaDexPlugin
    {
        public abstract string Name { get; }

        public abstract string Description { get; }

        public IAppContextProvider ContextProvider { get; private set; }

        /// <summary>
        /// The host's entry: hands the plug-in its context provider and creates its modules.
        /// </summary>
        public IList<IFeatureModule> CreateFeatureModules(IAppContextProvider contextProvider, string moduleId)
        {
            ContextProvider = contextProvider;
            return CreateModules(moduleId).ToList();
        }

        protected abstract IEnumerable<IFeatureModule> CreateModules(string moduleId);
    }

    /// <summary>
    /// The host's facts for a plug-in, such as which server environment it works against
    /// ("Development", "Stage" or "Live").
    /// </summary>
    public interface IPluginContext
    {
        string GetServerEnvironment();
    }

    /// <summary>
    /// The OAuth client and the signed-in user's token pair, with the token server's address.
    /// </summary>
    public class OAuthAuthenticationInfo
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public string ClientID { get; set; }

        public string ClientSecret { get; set; }

        public string StsUrl { get; set; }
    }
}
