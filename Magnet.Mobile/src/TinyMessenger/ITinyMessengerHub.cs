/*
 * Each Subscribe overload adds up to three settings to the delivery action: a filter, a
 * strong-reference flag and a proxy. Each overload returns a token. Unsubscribe takes that token
 * together with the message type, and the Publish and PublishAsync methods send a message to the
 * matching subscriptions. Every method restricts TMessage to a class implementing ITinyMessage.
 */
using System;

namespace TinyMessenger
{
    /// <summary>Messenger hub responsible for taking subscriptions/publications and delivering of messages.</summary>
    public interface ITinyMessengerHub
    {
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// The proxy receives the message and the subscription and performs the delivery, so it
        /// can, for example, move delivery onto another thread.
        /// </summary>
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// useStrongReferences chooses whether the hub holds the delivery action by strong or by
        /// weak reference.
        /// </summary>
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences)
            where TMessage : class, ITinyMessage;

        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, bool useStrongReferences, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// messageFilter is asked for each message; only messages for which it returns true reach
        /// deliveryAction.
        /// </summary>
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter)
            where TMessage : class, ITinyMessage;

        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage;

        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences)
            where TMessage : class, ITinyMessage;

        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, Func<TMessage, bool> messageFilter, bool useStrongReferences, ITinyMessageProxy proxy)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// Takes the token returned by Subscribe together with the same message type argument.
        /// </summary>
        void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken)
            where TMessage : class, ITinyMessage;

        void Publish<TMessage>(TMessage message)
            where TMessage : class, ITinyMessage;

        void PublishAsync<TMessage>(TMessage message)
            where TMessage : class, ITinyMessage;

        /// <summary>
        /// AsyncCallback is the standard .NET completion delegate, called with an IAsyncResult when
        /// the asynchronous publish finishes.
        /// </summary>
        void PublishAsync<TMessage>(TMessage message, AsyncCallback callback)
            where TMessage : class, ITinyMessage;
    }
}
