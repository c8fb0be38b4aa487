/*
 * Declares a callback that shows a message with a WPF MessageBoxImage icon.
 */
using System.Windows;

namespace IdentityIntegration.ViewModels
{
	public delegate void ShowDialogFunction(string message, MessageBoxImage image);
}
