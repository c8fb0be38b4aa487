/*
 * Code-behind for a quiz question header that exposes its title, whether it has a delete button,
 * and the delete and collapse commands as dependency properties, so a parent view can bind them.
 * The CLR properties only wrap GetValue and SetValue. The class also implements
 * INotifyPropertyChanged through its own event and a protected OnPropertyChanged helper. Until a
 * host sets them, Title is an empty string, HasDeleteButton is false and both commands are null.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	public partial class PropertiesPanelQuizQuestionHeader : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// Defaults to an empty string rather than null.
		/// </summary>
		public static readonly DependencyProperty TitleProperty =
			DependencyProperty.Register(nameof(Title), typeof(string), typeof(PropertiesPanelQuizQuestionHeader), new PropertyMetadata(string.Empty));

		/// <summary>
		/// Defaults to false.
		/// </summary>
		public static readonly DependencyProperty HasDeleteButtonProperty =
			DependencyProperty.Register(nameof(HasDeleteButton), typeof(bool), typeof(PropertiesPanelQuizQuestionHeader), new PropertyMetadata(false));

		/// <summary>
		/// Defaults to null until the host supplies a command.
		/// </summary>
		public static readonly DependencyProperty DeleteCommandProperty =
			DependencyProperty.Register(nameof(DeleteCommand), typeof(ICommand), typeof(PropertiesPanelQuizQuestionHeader), new PropertyMetadata(default(ICommand)));

		/// <summary>
		/// Defaults to null until the host supplies a command.
		/// </summary>
		public static readonly DependencyProperty CollapseCommandProperty =
			DependencyProperty.Register(nameof(CollapseCommand), typeof(ICommand), typeof(PropertiesPanelQuizQuestionHeader), new PropertyMetadata(default(ICommand)));

		/// <summary>
		/// Raised only through OnPropertyChanged below.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string name)
		{
			// The null-conditional call makes raising with no subscribers a no-op.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		/// <summary>
		/// WPF bindings set the dependency property directly and bypass this setter, so logic added
		/// here would not run for bound values.
		/// </summary>
		public string Title
		{
			get => (string)GetValue(TitleProperty);
			set => SetValue(TitleProperty, value);
		}

		public bool HasDeleteButton
		{
			get => (bool)GetValue(HasDeleteButtonProperty);
			set => SetValue(HasDeleteButtonProperty, value);
		}

		public ICommand DeleteCommand
		{
			get => (ICommand)GetValue(DeleteCommandProperty);
			set => SetValue(DeleteCommandProperty, value);
		}

		public ICommand CollapseCommand
		{
			get => (ICommand)GetValue(CollapseCommandProperty);
			set => SetValue(CollapseCommandProperty, value);
		}

		public PropertiesPanelQuizQuestionHeader()
		{
			InitializeComponent();
		}
	}
}
