using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using InteropDependencies.QuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
	/// <summary>
	/// Starts a drag of the quick property bound to the thumb.
	/// </summary>
	public class DragQuickPropertyInItemsControlBehavior : Behavior<Thumb>
	{
		protected override void OnAttached()
		{
			AssociatedObject.DragStarted += AssociatedObject_DragStarted;
		}

		void AssociatedObject_DragStarted(object sender, DragStartedEventArgs e)
		{
			// The drag data constructor throws when the DataContext is not an editor quick
			// property.
			var dragData = new QuickPropertyEditorDragData(AssociatedObject.DataContext as IQuickPropertyEditorQuickProperty);
			//by handling this drag here instead of the for each editor control we can have a control that is part of our element returned on results but still does not have all the markup for a quickproperty 
			DragDrop.DoDragDrop(AssociatedObject,dragData,DragDropEffects.Copy);
		}
	}
}
