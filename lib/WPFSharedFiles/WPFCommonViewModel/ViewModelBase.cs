/*
 * Setters call SetProperty, which compares the old and new values with the type's default
 * equality, stores the new value and raises PropertyChanged. Its bool result lets a caller act
 * only on a real change.
 */
namespace WPFCommonViewModel.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Base of the view models: raises PropertyChanged when a property's value changes.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // An equal value returns false without raising the event, so callers that check the
            // result skip their side effects.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected bool SetProperty<T>(ref T field, T value, Expression<Func<T>> property) =>
            SetProperty(ref field, value, PropertyName(property));

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property) => OnPropertyChanged(PropertyName(property));

        /// <summary>
        /// Works only for a plain member access such as () =&gt; Name; any other lambda body makes
        /// this cast throw InvalidCastException.
        /// </summary>
        private static string PropertyName<T>(Expression<Func<T>> property) => ((MemberExpression)property.Body).Member.Name;
    }
}
