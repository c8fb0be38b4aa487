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

        void RemoveQuickPropertiesMedia(int index);

        void ReplaceQuickPropertiesMedia(int index, string filePath);

        BaseQuickProperty CreateQuickPropertyBasedOnExistingQuickProperty(IQuickPropertyEditorQuickProperty quickProperty, List<ObjectId> linkedObjectIds);

        IEnumerable<BaseQuickProperty> GetUnlinkedQuickPropertyObjects(IQuickPropertyEditorQuickProperty quickProperty);
    }
}
