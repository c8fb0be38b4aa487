namespace WPFCommonControls.ExtensionMethods
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public static class EnumerableExtensions
    {
        /// <summary>
        /// Copies the items, in order, into a new ObservableCollection.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items) => new ObservableCollection<T>(items);
    }
}
