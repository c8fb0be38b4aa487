/*
 * Declares a parameterless delegate returning a bool, so the license key allow check can be passed
 * around as a function.
 */
namespace IdentityIntegration
{
	public delegate bool AllowMyAccountLicenseKeyActionsFunction();
}
