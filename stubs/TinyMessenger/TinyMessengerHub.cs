// Stand-in for TinyMessenger's hub (TinyIoC's messenger, not served by NuGet here): the project's ITinyMessengerHub
// with subscriptions kept per message type and delivered in the publisher's thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TinyMessenger
{
    public sealed class TinyMessengerHub : ITinyMessengerHub
    {
        readonly List<(TinyMessageSubscriptionToken Token, Type Type, Action<object> Deliver, Func<object, bool> Filter)> _subscriptions =
            new List<(TinyMessageSubscriptionToken, Type, Action<object>, Func<object, bool>)>();

        /// <summary>
        /// The useStrongReferences and proxy arguments are ignored: every action is held strongly
        /// and called directly, whereas TinyMessenger keeps a weak reference when
        /// useStrongReferences is false and delivers through the proxy.
        /// </summary>
        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage
        {
            var token = new TinyMessageSubscriptionToken(this, typeof(TMessage));
            lock (_subscriptions)
                _subscriptions.Add((token, typeof(TMessage), m => deliveryAction((TMessage)m), m => messageFilter((TMessage)m)));
            return token;
        }

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage =>
            Subscribe(deliveryAction, m => true, true, null);

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage =>
            Subscribe(deliveryAction, m => true, true, proxy);

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences) where TMessage : class, ITinyMessage =>
            Subscribe(deliveryAction, m => true, useStrongReferences, null);

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage =>
            Subscribe(deliveryAction, m => true, useStrongReferences, proxy);

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter) where TMessage : class, ITinyMessage =>
            Subscribe(deliveryAction, messageFilter, true, null);

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage =>
            Subscribe(deliveryAction, messageFilter, true, proxy);

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences) where TMessage : class, ITinyMessage =>
            Subscribe(deliveryAction, messageFilter, useStrongReferences, null);

        public void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => s.Token == subscriptionToken);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage
        {
            List<(TinyMessageSubscriptionToken Token, Type Type, Action<object> Deliver, Func<object, bool> Filter)> targets;
            lock (_subscriptions)
                targets = _subscriptions.Where(s => s.Type.IsInstanceOfType(message)).ToList();
            // An exception thrown by a filter or an action stops delivery to the rest and reaches
            // the publisher, unlike TinyMessenger, which catches it and goes on with the next
            // subscription.
            foreach (var subscription in targets)
                if (subscription.Filter(message))
                    subscription.Deliver(message);
        }

        public void PublishAsync<TMessage>(TMessage message) where TMessage : class, ITinyMessage => PublishAsync(message, null);

        public void PublishAsync<TMessage>(TMessage message, AsyncCallback callback) where TMessage : class, ITinyMessage =>
            Task.Run(() => Publish(message)).ContinueWith(t => callback?.Invoke(t));
    }
}
