namespace InteropDependencies.QuickProperties
{
    using System.Collections.Generic;
    using InteropDependencies;

    /// <summary>
    /// The editor's quick-property edits on the selected template media, by quick-property index.
    /// Implemented by the editor and handed in.
    /// </summary>
    public interface IQuickProperties
    {
        void ChangeQuickPropertiesShape(int index, string shapeFileName);

        void ChangeQuickPropertiesStrokeStyle(int index, string strokeStyle);

        void ChangeQuickPropertiesStrokeWidth(int index, double strokeWidth);

        void RemoveQuickPropertiesMedia(int index);

        void ReplaceQuickPropertiesMedia(int index, string filePath);

        BaseQuickProperty CreateQuickPropertyBasedOnExistingQuickProperty(IQuickPropertyEditorQuickProperty quickProperty, List<ObjectId> linkedObjectIds);

        IEnumerable<BaseQuickProperty> GetUnlinkedQuickPropertyObjects(IQuickPropertyEditorQuickProperty quickProperty);

        /// <summary>
        /// The quick properties of the selected template media, in order, for the quick property
        /// editor.
        /// </summary>
        IList<BaseQuickProperty> GetQuickProperties();

        /// <summary>
        /// Makes the template's quick properties those of the editor: their order and the objects
        /// that each one links.
        /// </summary>
        void ApplyQuickPropertyEditorChanges(IEnumerable<IQuickPropertyEditorQuickProperty> quickProperties);
    }
}
