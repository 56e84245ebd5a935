namespace TinyMessenger
{
    /// <summary>Subscription to a message type.</summary>
    public interface ITinyMessageSubscription
    {
        /// <summary>Token used for unsubscribing.</summary>
        TinyMessageSubscriptionToken SubscriptionToken { get; }

        /// <summary>Whether or not the message should be delivered to this subscription.</summary>
        bool ShouldAttemptDelivery(ITinyMessage message);

        /// <summary>Delivers the message.</summary>
        void Deliver(ITinyMessage message);
    }
}
