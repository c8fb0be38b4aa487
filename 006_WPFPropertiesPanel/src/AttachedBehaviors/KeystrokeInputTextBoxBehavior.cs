using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using WPFCommonFiles.Helpers;

namespace WPFPropertiesPanel.AttachedBehaviors
{
	/// <summary>
	/// Turns the text box into a shortcut recorder: each key press replaces the text with that
	/// keystroke.
	/// </summary>
	public class KeystrokeInputTextBoxBehavior : Behavior<TextBox>
	{
		private TextBox _attachedTextBox;

		protected override void OnAttached()
		{
			// Kept in a field so OnDetaching unhooks the handlers from the same text box they were
			// added to.
			_attachedTextBox = AssociatedObject;
			_attachedTextBox.PreviewKeyDown += OnAttachedTextBoxPreviewKeyDown;
			_attachedTextBox.PreviewKeyUp += OnAttachedTextBoxPreviewKeyUp;
			base.OnAttached();
		}

		protected override void OnDetaching()
		{
			_attachedTextBox.PreviewKeyDown -= OnAttachedTextBoxPreviewKeyDown;
			_attachedTextBox.PreviewKeyUp -= OnAttachedTextBoxPreviewKeyUp;
			base.OnDetaching();
		}

		private void OnAttachedTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Marking the preview event handled stops normal typing, so the text only ever holds
			// the formatted keystroke.
			e.Handled = true; //Since we are only using this to get the keystrokes, prevent the keyhandler from doing anything
			var key = ShortcutHelper.GetKey(e);
			var modifiers = e.KeyboardDevice.Modifiers;

			var keyStrokeString = ShortcutHelper.KeystrokeToString(key, modifiers);
			// Assigning overwrites, so a pressed modifier on its own shows up before the main key
			// replaces it.
			_attachedTextBox.Text = keyStrokeString;
		}

		private void OnAttachedTextBoxPreviewKeyUp(object sender, KeyEventArgs e)
		{
			// Key-up is swallowed too so no handler reacts to the release of a recorded key.
			e.Handled = true; //Since we are only using this to get the keystrokes, prevent the keyhandler from doing anything
		}
	}
}
