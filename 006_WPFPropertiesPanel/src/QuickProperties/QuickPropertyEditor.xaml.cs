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
	}
}
