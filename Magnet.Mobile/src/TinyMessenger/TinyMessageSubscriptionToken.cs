/*
 * Ties a subscription to its hub through a weak reference only, so an outstanding token never
 * keeps the hub alive. Dispose builds the hub's generic Unsubscribe for the stored message type at
 * run time and calls it with the token itself.
 */
using System;
using System.Reflection;

namespace TinyMessenger
{
    /// <summary>Identifies one subscription; disposing it unsubscribes from the hub that made it.</summary>
    public sealed class TinyMessageSubscriptionToken : IDisposable
    {
        private readonly WeakReference _hub;
        private readonly Type _messageType;

        public TinyMessageSubscriptionToken(ITinyMessengerHub hub, Type messageType)
        {
            _hub = new WeakReference(hub ?? throw new ArgumentNullException(nameof(hub)));
            _messageType = messageType;
        }

        public void Dispose()
        {
            // Once the hub has been collected, disposing does nothing.
            if (_hub.Target is ITinyMessengerHub hub)
            {
                typeof(ITinyMessengerHub).GetMethod(nameof(ITinyMessengerHub.Unsubscribe))
                    .MakeGenericMethod(_messageType).Invoke(hub, new object[] { this });
            }
        }
    }
}
