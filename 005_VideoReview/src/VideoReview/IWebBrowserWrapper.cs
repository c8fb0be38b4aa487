/*
 * Wraps a browser to check whether it has loaded and to invoke named page scripts.
 */
namespace VideoReview
{
	public interface IWebBrowserWrapper
	{
		bool IsLoaded();
		object InvokeScript(string scriptName, params object[] args);
	}
}
