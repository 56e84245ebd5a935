/*
 * Tracks the cart item count text and broadcasts it on the TinyMessenger hub as a
 * CartItemCountMessage. CheckCart publishes "0" at once when the user has no cart token; otherwise
 * it asks ShopService for the count and lets the callback publish either the returned count or
 * "0".
 */
using System;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Shared;
using TinyMessenger;

namespace Magnet.Mobile.Services
{
	public partial class CartService
	{
		/// <summary>
		/// Static, so the last published text is shared by every CartService instance and stays
		/// readable after the message has gone out.
		/// </summary>
		public static string LAST_CART_TEXT = "0";

		private ITinyMessengerHub _hub;
		private ShopService _shopService;
		private IUserService _userService;

		public CartService (ITinyMessengerHub hub, ShopService shopService, IUserService userService)
		{
			_hub = hub;
			_shopService = shopService;
			_userService = userService;
		}

		public void UpdateCartText(string str) {
			// Null becomes "0", so subscribers never receive null text.
			if (str == null) {
				str = "0";
			}
			LAST_CART_TEXT = str;
			var message = new CartItemCountMessage { ItemCountText = str };
			_hub.Publish(message);
		}

		public void CheckCart()
		{
			if (String.IsNullOrEmpty(_userService.CartToken)) {
				UpdateCartText(null);
				return;
			}
				
			_shopService.GetCartItemCount (HandleGetCartItemCountCompleted);
		}

		void HandleGetCartItemCountCompleted (RestResponse<CartResponse> response)
		{
			// A request that did not complete, returned no data or reported a nonzero error code
			// resets the count to "0".
			if (response.ResponseStatus == RestResponseStatus.Completed 
				&& response.Data != null && response.Data.ErrorCode == 0) {
				UpdateCartText (response.Data.CartItemCount.ToString ());
			}
			else {
				UpdateCartText (null);
			}
		}
	}
}
