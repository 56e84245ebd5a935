/*
 * Wraps Xamarin.Forms MessagingCenter so cart events are sent and received through MessageService,
 * each matched by string key and payload type.
 */
using System;
using Xamarin.Forms;

namespace Magnet.Mobile.Services
{
    public class MessageService
    {
        public static string MESSAGE_CART_BUTTON_CLICKED = "CART_BUTTON_CLICKED";
        public static string MESSAGE_CART_ITEM_COUNT_UPDATED = "CART_ITEM_COUNT_UPDATED";

        public void Subscribe<T>(string messageType, Action<T> action)
        {
            // The service instance is the registered subscriber, so Unsubscribe must run on that
            // same instance with the same T.
            MessagingCenter.Subscribe<MessageService, T>(this, messageType, (sender, message) => {
                action(message);
            });
        }

        public void Unsubscribe<T>(string messageType)
        {
            MessagingCenter.Unsubscribe<MessageService, T>(this, messageType);
        }

        /// <summary>
        /// Subscribers receive the click only when subscribed with T as object; the payload is null.
        /// </summary>
        public void CartButtonClicked()
        {
            MessagingCenter.Send<MessageService, object>(this, MESSAGE_CART_BUTTON_CLICKED, null);
        }

        public void CartItemUpdated(int count)
        {
            // T is inferred as int, so count listeners must call Subscribe<int>.
            MessagingCenter.Send(this, MESSAGE_CART_ITEM_COUNT_UPDATED, count);
        }
    }
}
