/*
 * Extends BaseSectionHeaderControl with one bindable command for a preview button.
 */
using System.Windows;
using System.Windows.Input;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	/// <summary>
	/// Interaction logic for QuizSectionHeaderControl.xaml
	/// </summary>
	public partial class QuizSectionHeaderControl : BaseSectionHeaderControl
	{
		/// <summary>
		/// Defaults to null until a host binds or sets a command.
		/// </summary>
		public static readonly DependencyProperty PreviewButtonCommandProperty =
			DependencyProperty.Register(nameof(PreviewButtonCommand), typeof(ICommand), typeof(QuizSectionHeaderControl),
				new PropertyMetadata(default(ICommand)));

		public ICommand PreviewButtonCommand
		{
			get => (ICommand)GetValue(PreviewButtonCommandProperty);
			set => SetValue(PreviewButtonCommandProperty, value);
		}

		public QuizSectionHeaderControl()
		{
			InitializeComponent();
		}
	}
}
