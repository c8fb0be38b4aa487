// Stand-in for the editor plug-in framework's feature switches: the switch names that the
// properties panel reads, and a provider holding the switches that the host turns on.
namespace ObsaDex.ExtensibilityFramework.Product
{
    /// <summary>
    /// Tells whether a named feature is switched on.
    /// </summary>
    public interface IFeatureSwitchAppContext
    {
        bool IsFeatureEnabled(string featureName);
    }

    /// <summary>
    /// The names of the switched features.
    /// </summary>
    public static class FeatureSwitchNames
    {
        public const string QuickPropertyEditor = "QuickPropertyEditor";

        public const string ArrowQuickProperties = "ArrowQuickProperties";

        public const string AutoQuickProperties = "AutoQuickProperties";
    }
}

namespace ObsaDex.ExtensibilityFramework.Composition
{
    using System;
    using System.Collections.Generic;
    using ObsaDex.ExtensibilityFramework.Product;

    /// <summary>
    /// The host's feature switches: a feature is on when the host has added its name.
    /// </summary>
    public class FeatureProvider : IFeatureSwitchAppContext
    {
        public static FeatureProvider Instance { get; } = new FeatureProvider();

        public ISet<string> EnabledFeatures { get; } = new HashSet<string>(StringComparer.Ordinal);

        public bool IsFeatureEnabled(string featureName) => EnabledFeatures.Contains(featureName);
    }
}
