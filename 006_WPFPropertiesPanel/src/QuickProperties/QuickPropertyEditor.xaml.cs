using WPFSharedFiles.Dialogs;

namespace WPFPropertiesPanel.QuickProperties
{
	public partial class QuickPropertyEditorContent
	{
		/// <summary>
		/// The view model is supplied by the caller and becomes the data context.
		/// </summary>
		public QuickPropertyEditorContent(QuickPropertyEditorViewModel quickPropertyEditorViewModel)
		{
			InitializeComponent();
			DataContext = quickPropertyEditorViewModel;
		}

		/// <summary>
		/// A quick property dragged by its thumb is moved to the place of the row it is dropped on.
		/// </summary>
		private void QuickProperty_Drop(object sender, System.Windows.DragEventArgs e)
		{
			var dragData = e.Data.GetData(typeof(QuickPropertyEditorDragData)) as QuickPropertyEditorDragData;
			var target = (sender as System.Windows.FrameworkElement)?.DataContext as InteropDependencies.QuickProperties.IQuickPropertyEditorQuickProperty;
			if (dragData != null && target != null && DataContext is QuickPropertyEditorViewModel viewModel)
			{
				viewModel.MoveQuickProperty(dragData, viewModel.QuickProperties.IndexOf(target));
			}
		}
	}
}
