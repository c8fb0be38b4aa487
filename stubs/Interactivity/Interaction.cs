// Stand-in for the System.Windows.Interactivity library (behaviours and triggers in XAML), which is
// not served here: attached trigger and behaviour collections, EventTrigger, TriggerAction<T> and
// Behavior<T>. They are Freezables held by the element, so their bindings see its DataContext.
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "System.Windows.Interactivity")]

namespace System.Windows.Interactivity
{
    using System.Collections.Specialized;
    using System.Reflection;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;

    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }

        void Attach(DependencyObject dependencyObject);

        void Detach();
    }

    public abstract class AttachedObjectBase : Animatable, IAttachedObject
    {
        public DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// Accepts any object, even while already attached to another; the library's attach throws
        /// when the object is not of the associated type or the instance is already attached
        /// elsewhere.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public class AttachedCollection<T> : FreezableCollection<T>, IAttachedObject where T : DependencyObject, IAttachedObject
    {
        public AttachedCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            foreach (var item in this)
            {
                item.Attach(dependencyObject);
            }
        }

        public void Detach()
        {
            foreach (var item in this)
            {
                item.Detach();
            }

            AssociatedObject = null;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (T item in e.OldItems)
                {
                    item.Detach();
                }
            }

            if (e.NewItems != null && AssociatedObject != null)
            {
                foreach (T item in e.NewItems)
                {
                    item.Attach(AssociatedObject);
                }
            }
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public sealed class TriggerActionCollection : AttachedCollection<TriggerAction>
    {
    }

    public sealed class TriggerCollection : AttachedCollection<TriggerBase>
    {
    }

    public sealed class BehaviorCollection : AttachedCollection<Behavior>
    {
    }

    public abstract class TriggerAction : AttachedObjectBase
    {
        internal void CallInvoke(object parameter) => Invoke(parameter);

        protected abstract void Invoke(object parameter);
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    [ContentProperty("Actions")]
    public abstract class TriggerBase : AttachedObjectBase
    {
        private static readonly DependencyProperty ActionsProperty =
            DependencyProperty.Register("Actions", typeof(TriggerActionCollection), typeof(TriggerBase));

        protected TriggerBase()
        {
            SetValue(ActionsProperty, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsProperty);

        protected override void OnAttached() => Actions.Attach(AssociatedObject);

        protected override void OnDetaching() => Actions.Detach();

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
            {
                action.CallInvoke(parameter);
            }
        }
    }

    /// <summary>
    /// Runs its actions when the named event of the element it is attached to is raised.
    /// </summary>
    public class EventTrigger : TriggerBase
    {
        private EventInfo _event;
        private Delegate _handler;

        /// <summary>
        /// There is no default, so an unset name fails on attach, whereas the library's EventName
        /// defaults to Loaded.
        /// </summary>
        public string EventName { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Only the element's own events are looked up; the library can also watch another
            // element named by SourceName or SourceObject.
            _event = AssociatedObject.GetType().GetEvent(EventName);
            if (_event == null)
            {
                throw new ArgumentException($"{AssociatedObject.GetType().Name} has no event {EventName}.");
            }

            _handler = Delegate.CreateDelegate(_event.EventHandlerType, this, nameof(OnEvent));
            _event.AddEventHandler(AssociatedObject, _handler);
        }

        protected override void OnDetaching()
        {
            _event?.RemoveEventHandler(AssociatedObject, _handler);
            base.OnDetaching();
        }

        private void OnEvent(object sender, EventArgs e) => InvokeActions(e);
    }

    public abstract class Behavior : AttachedObjectBase
    {
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    public static class Interaction
    {
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction));

        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

        public static TriggerCollection GetTriggers(DependencyObject obj) => GetCollection<TriggerCollection>(obj, TriggersProperty);

        public static BehaviorCollection GetBehaviors(DependencyObject obj) => GetCollection<BehaviorCollection>(obj, BehaviorsProperty);

        private static T GetCollection<T>(DependencyObject obj, DependencyProperty property) where T : IAttachedObject, new()
        {
            var collection = (T)obj.GetValue(property);
            if (collection == null)
            {
                collection = new T();
                obj.SetValue(property, collection);
                collection.Attach(obj);
            }

            return collection;
        }
    }
}
