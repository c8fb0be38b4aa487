/*
 * Extends BaseSectionHeaderControl with bindable flags and commands for three optional header
 * actions: adding a preset, toggling edit-all-animations and launching the quick property editor.
 * Each action pairs one or more bool flags with an ICommand; edit-all-animations has both a
 * visibility flag and an enabled flag. Until a host sets them, every flag reads false and every
 * command is null. The CLR properties below only wrap GetValue and SetValue, so bindings bypass
 * them.
 */
using System.Windows;
using System.Windows.Input;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	/// <summary>
	/// Interaction logic for SectionHeaderControl.xaml
	/// </summary>
	public partial class SectionHeaderControl : BaseSectionHeaderControl
	{
		/// <summary>
		/// False by default.
		/// </summary>
		public static readonly DependencyProperty IsAddPresetButtonVisibleProperty =
			DependencyProperty.Register(nameof(IsAddPresetButtonVisible), typeof(bool), typeof(SectionHeaderControl),
				new PropertyMetadata(default(bool)));

		/// <summary>
		/// Null by default, like the other commands here.
		/// </summary>
		public static readonly DependencyProperty AddPresetCommandProperty =
			DependencyProperty.Register(nameof(AddPresetCommand), typeof(ICommand), typeof(BaseSectionHeaderControl),
				new PropertyMetadata(default(ICommand)));

		/// <summary>
		/// Visibility and enablement of the edit-all-animations button are separate properties, so
		/// it can be visible while disabled.
		/// </summary>
		public static readonly DependencyProperty IsEditAllAnimationsButtonVisibleProperty =
			DependencyProperty.Register(nameof(IsEditAllAnimationsButtonVisible), typeof(bool), typeof(SectionHeaderControl),
				new PropertyMetadata(default(bool)));

		/// <summary>
		/// False by default.
		/// </summary>
		public static readonly DependencyProperty IsEditAllAnimationsButtonEnabledProperty =
			DependencyProperty.Register(nameof(IsEditAllAnimationsButtonEnabled), typeof(bool), typeof(SectionHeaderControl),
				new PropertyMetadata(default(bool)));

		/// <summary>
		/// Null until supplied by the host.
		/// </summary>
		public static readonly DependencyProperty EditAllAnimationsToggledCommandProperty =
			DependencyProperty.Register(nameof(EditAllAnimationsToggledCommand), typeof(ICommand), typeof(SectionHeaderControl),
				new PropertyMetadata(default(ICommand)));

		/// <summary>
		/// False by default.
		/// </summary>
		public static readonly DependencyProperty ShouldShowQuickPropertyEditorButtonProperty =
			DependencyProperty.Register(nameof(ShouldShowQuickPropertyEditorButton), typeof(bool), typeof(SectionHeaderControl),
				new PropertyMetadata(default(bool)));

		/// <summary>
		/// Null until supplied by the host.
		/// </summary>
		public static readonly DependencyProperty LaunchQuickPropertyEditorCommandProperty =
			DependencyProperty.Register(nameof(LaunchQuickPropertyEditorCommand), typeof(ICommand), typeof(SectionHeaderControl),
				new PropertyMetadata(default(ICommand)));

		/// <summary>
		/// Like the other wrappers here, this setter is skipped when a value arrives through a WPF
		/// binding, so it must hold no extra logic.
		/// </summary>
		public bool IsAddPresetButtonVisible
		{
			get => (bool)GetValue(IsAddPresetButtonVisibleProperty);
			set => SetValue(IsAddPresetButtonVisibleProperty, value);
		}

		public ICommand AddPresetCommand
		{
			get => (ICommand)GetValue(AddPresetCommandProperty);
			set => SetValue(AddPresetCommandProperty, value);
		}

		public bool IsEditAllAnimationsButtonVisible
		{
			get => (bool)GetValue(IsEditAllAnimationsButtonVisibleProperty);
			set => SetValue(IsEditAllAnimationsButtonVisibleProperty, value);
		}

		public bool IsEditAllAnimationsButtonEnabled
		{
			get => (bool)GetValue(IsEditAllAnimationsButtonEnabledProperty);
			set => SetValue(IsEditAllAnimationsButtonEnabledProperty, value);
		}

		public ICommand EditAllAnimationsToggledCommand
		{
			get => (ICommand)GetValue(EditAllAnimationsToggledCommandProperty);
			set => SetValue(EditAllAnimationsToggledCommandProperty, value);
		}

		public bool ShouldShowQuickPropertyEditorButton
		{
			get => (bool)GetValue(ShouldShowQuickPropertyEditorButtonProperty);
			set => SetValue(ShouldShowQuickPropertyEditorButtonProperty, value);
		}

		public ICommand LaunchQuickPropertyEditorCommand
		{
			get => (ICommand)GetValue(LaunchQuickPropertyEditorCommandProperty);
			set => SetValue(LaunchQuickPropertyEditorCommandProperty, value);
		}

		public SectionHeaderControl()
		{
			InitializeComponent();
		}
	}
}
