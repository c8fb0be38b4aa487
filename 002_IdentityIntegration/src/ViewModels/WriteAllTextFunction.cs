/*
 * Declares a callback that takes a file path and the text contents to write there.
 */
namespace IdentityIntegration.ViewModels
{
	public delegate void WriteAllTextFunction(string path, string contents);
}
