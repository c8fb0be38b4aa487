// Stand-in for the Prism library's event aggregator (Prism.Events), which is not served here:
// only the members that the parts call, with real publish and subscribe.
namespace Prism.Events
{
    using System;
    using System.Collections.Generic;

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType();
                    _events[typeof(TEventType)] = existing;
                }

                return (TEventType)existing;
            }
        }
    }

    public class SubscriptionToken
    {
        internal SubscriptionToken(Delegate action)
        {
            Action = action;
        }

        internal Delegate Action { get; }
    }

    public abstract class EventBase
    {
        /// <summary>
        /// Subscribers are held by strong reference until unsubscribed, unlike Prism, whose plain
        /// Subscribe keeps only a weak one.
        /// </summary>
        private readonly List<SubscriptionToken> _subscriptions = new List<SubscriptionToken>();

        protected SubscriptionToken InternalSubscribe(Delegate action)
        {
            var token = new SubscriptionToken(action);
            lock (_subscriptions)
            {
                _subscriptions.Add(token);
            }

            return token;
        }

        protected void InternalPublish(params object[] arguments)
        {
            List<SubscriptionToken> current;
            lock (_subscriptions)
            {
                current = new List<SubscriptionToken>(_subscriptions);
            }

            foreach (var subscription in current)
            {
                // DynamicInvoke wraps a subscriber's exception in TargetInvocationException,
                // unlike Prism, which lets it through unwrapped.
                subscription.Action.DynamicInvoke(arguments);
            }
        }

        protected void InternalUnsubscribe(Delegate action)
        {
            lock (_subscriptions)
            {
                // Removes every matching subscription, where Prism removes only the first.
                _subscriptions.RemoveAll(s => Equals(s.Action, action));
            }
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                _subscriptions.Remove(token);
            }
        }
    }

    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action) => InternalSubscribe(action);

        public void Unsubscribe(Action action) => InternalUnsubscribe(action);

        public void Publish() => InternalPublish();
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => InternalSubscribe(action);

        public void Unsubscribe(Action<TPayload> action) => InternalUnsubscribe(action);

        public void Publish(TPayload payload) => InternalPublish(payload);
    }
}
