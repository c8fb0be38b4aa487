/*
 * Supplies WPF Color values for the brand palette, plain and bright text, and drop shadows through
 * read-only properties.
 */
using System.Windows.Media;

namespace IdentityIntegration
{
	public interface IIdentityColorProvider
	{
		Color CamtasiaColor { get; }
		Color CamtasiaDarkColor { get; }
		Color CamtasiaBrightColor { get; }
		Color TextColor { get; }
		Color TextBrightColor { get; }
		Color DropShadowColor { get; }
	}
}
