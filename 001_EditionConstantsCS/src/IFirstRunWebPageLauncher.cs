/*
 * Contract for launching a first-run page, given a parameterless callback and a registry key.
 */
namespace EditionConstantsCS
{
    public delegate void FirstRunLauncherDelegate();

    public interface IFirstRunWebPageLauncher
    {
        void LaunchFirstRunWebPage(FirstRunLauncherDelegate launcherDelegate, IRegistryKey registryKeyWrapper);
    }
}
