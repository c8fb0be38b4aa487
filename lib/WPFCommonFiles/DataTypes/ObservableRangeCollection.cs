/*
 * Replaces every item of an observable collection at once and raises a single Reset notification,
 * so bound views refresh once instead of once per added item.
 */
namespace WPFCommonFiles.DataTypes
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// An ObservableCollection whose items can all be replaced with one Reset notification.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public void ReplaceRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            // Items is the inner list, so clearing and adding here raise no per-item events.
            Items.Clear();
            foreach (var item in items)
            {
                Items.Add(item);
            }

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
