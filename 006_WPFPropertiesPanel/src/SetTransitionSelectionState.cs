/*
 * Delegate type that takes a transition name and returns nothing.
 */
namespace WPFPropertiesPanel
{
	public delegate void SetTransitionSelectionStateFunction(string transitionName);
}
