namespace WPFPropertiesPanel.PropertiesPanelUI
{
	/// <summary>
	/// Interaction logic for TextSectionHeaderControl.xaml
	/// </summary>
	public partial class TextSectionHeaderControl : BaseSectionHeaderControl
	{
		/// <summary>
		/// Everything beyond the layout comes from BaseSectionHeaderControl.
		/// </summary>
		public TextSectionHeaderControl()
		{
			InitializeComponent();
		}
	}
}
