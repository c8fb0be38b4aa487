/*
 * Implements the first-run launcher as a no-op: the delegate is never invoked.
 */
namespace EditionConstantsCS
{
    public class FirstRunWebPageLauncher : IFirstRunWebPageLauncher
    {
        public void LaunchFirstRunWebPage(FirstRunLauncherDelegate launcherDelegate, IRegistryKey registryKeyWrapper)
        {
        }
    }
}
