/*
 * Payload for a drag-and-drop of a quick property; it is set once in the constructor, which
 * rejects null with ArgumentNullException.
 */
using System;
using InteropDependencies.QuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
	public class QuickPropertyEditorDragData
	{
		public QuickPropertyEditorDragData(IQuickPropertyEditorQuickProperty quickProperty)
		{
			QuickProperty = quickProperty ?? throw new ArgumentNullException(nameof(quickProperty));
		}
		public IQuickPropertyEditorQuickProperty QuickProperty { get; }
	}
}
