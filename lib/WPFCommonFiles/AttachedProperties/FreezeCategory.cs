namespace WPFCommonFiles.AttachedProperties
{
    using System.Windows;

    /// <summary>
    /// The kind of edit (FreezeType) that a control's changes are grouped as in the undo history.
    /// </summary>
    public static class FreezeCategory
    {
        public static readonly DependencyProperty CategoryProperty = DependencyProperty.RegisterAttached(
            "Category", typeof(FreezeType), typeof(FreezeCategory), new PropertyMetadata(FreezeType.Control));

        public static FreezeType GetCategory(DependencyObject element) => (FreezeType)element.GetValue(CategoryProperty);

        public static void SetCategory(DependencyObject element, FreezeType value) => element.SetValue(CategoryProperty, value);
    }
}
