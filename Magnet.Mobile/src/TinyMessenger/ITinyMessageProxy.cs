namespace TinyMessenger
{
    /// <summary>Proxy that delivers a message to a subscription.</summary>
    public interface ITinyMessageProxy
    {
        /// <summary>
        /// Lets a proxy control how delivery happens, for example by moving it to the UI thread
        /// before handing it to the subscription.
        /// </summary>
        void Deliver(ITinyMessage message, ITinyMessageSubscription subscription);
    }
}
