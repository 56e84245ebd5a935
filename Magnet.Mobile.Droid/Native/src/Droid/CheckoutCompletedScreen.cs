using System;
using System.IO;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity]
	public class CheckoutCompletedScreen : BaseScreen
	{
		#region Instance members

		/// <summary>
		/// The checkout response.
		/// </summary>
		private CheckoutResponse _checkoutResponse;

		/// <summary>
		/// The order status.
		/// </summary>
		private OrderStatusDTO _orderStatus;

		/// <summary>
		/// Whether the order status is being checked.
		/// </summary>
		private bool _checkingStatus;

		/// <summary>
		/// The waiting dialog.
		/// </summary>
		private IWaitingDialog _waitingDialog;

		/// <summary>
		/// The message dialog.
		/// </summary>
		private IMessageDialog _messageDialog;

		/// <summary>
		/// The shop service.
		/// </summary>
		private ShopService _shopService;

		/// <summary>
		/// The user service.
		/// </summary>
		private IUserService _userService;

		/// <summary>
		/// The json helper.
		/// </summary>
		private IJsonHelper _jsonHelper;

		/// <summary>
		/// The order status image view.
		/// </summary>
		private ImageView _orderStatusImageView;

		/// <summary>
		/// The order status GIF image view.
		/// </summary>
		private Felipecsl.GifImageViewLibrary.GifImageView _orderStatusGifImageView;

		/// <summary>
		/// The order status text view.
		/// </summary>
		private TextView _orderStatusTextView;

		/// <summary>
		/// The order status detail text view.
		/// </summary>
		private TextView _orderStatusDetailTextView;

        /// <summary>
        /// The reward linear layout.
        /// </summary>
        private LinearLayout _rewardLinearLayout;

		/// <summary>
		/// The reward icon image view.
		/// </summary>
		private ImageView _rewardIconImageView;

		/// <summary>
		/// The reward title text view.
		/// </summary>
		private TextView _rewardTitleTextView;

		/// <summary>
		/// The reward detail text view.
		/// </summary>
		private TextView _rewardDetailTextView;

		/// <summary>
		/// The ok button.
		/// </summary>
		private Button _okButton;

		/// <summary>
		/// Whether the screen is in front.
		/// </summary>
		private bool _isInFront;

		/// <summary>
		/// The order status check timer.
		/// </summary>
		private Timer _orderStatusCheckTimer;
		#endregion

		#region Instance methods

		/// <summary>
		/// Raises the create event.
		/// </summary>
		/// <param name="bundle">Bundle.</param>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			_messageDialog = Container.Resolve<IMessageDialog>();
			_waitingDialog = Container.Resolve<IWaitingDialog>();
			_shopService = Container.Resolve<ShopService>();
			_userService = Container.Resolve<IUserService>();
			_jsonHelper = Container.Resolve<IJsonHelper>();

			// A restored instance takes the response from the saved state, and a fresh start takes
			// it from the intent extra; both hold it as JSON.
			if (bundle != null)
			{
				string checkoutResponseId = bundle.GetString("checkoutResponse");
				if (!string.IsNullOrEmpty(checkoutResponseId))
				{
					this._checkoutResponse = _jsonHelper.DeserializeObject<CheckoutResponse>(checkoutResponseId);
				}
			}
			else
			{
				string checkoutResponseId = this.Intent.GetStringExtra("checkoutResponse");
				if (!string.IsNullOrEmpty(checkoutResponseId))
				{
					this._checkoutResponse = _jsonHelper.DeserializeObject<CheckoutResponse>(checkoutResponseId);
				}
			}

			this.Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));

			this.SetContentView(Resource.Layout.checkout_completed_screen);
			this.ViewDidLoad();
		}

        /// <summary>
        /// Raises the start event.
        /// </summary>
        protected override void OnStart()
		{
			base.OnStart();
            _orderStatusGifImageView.StartAnimation();
		}

        /// <summary>
        /// Raises the stop event.
        /// </summary>
        protected override void OnStop()
		{
			base.OnStop();

			// The timer is disposed here so polling does not continue after the screen is no
			// longer visible.
			if (this._orderStatusCheckTimer != null)
			{
				this._orderStatusCheckTimer.Dispose();
				this._orderStatusCheckTimer = null;
			}
            _orderStatusGifImageView.StopAnimation();
		}

        /// <summary>
        /// Raises the resume event.
        /// </summary>
        protected override void OnResume()
		{
			this._isInFront = true;
			base.OnResume();

			if (this._orderStatusCheckTimer == null && this._checkoutResponse.OrderStatusCheck && (this._orderStatus == null || this._orderStatus.Status == OrderStatus.Pending))
			{
				this._orderStatusCheckTimer = new Timer(this.HandleTimerCallback, null, TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(10));
			}
		}

        /// <summary>
        /// Raises the pause event.
        /// </summary>
        protected override void OnPause()
		{
			this._isInFront = false;
			base.OnPause();
		}

		/// <summary>
		/// Raises the save instance state event.
		/// </summary>
		/// <param name="outState">Out state.</param>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			// Keeps the checkout response across recreation so the order ID is still known for
			// polling.
			outState.PutString("checkoutResponse", _jsonHelper.SerializeObject(this._checkoutResponse));
			base.OnSaveInstanceState(outState);
		}

		/// <summary>
		/// Views the did load.
		/// </summary>
		public void ViewDidLoad()
		{
			this.Title = Lang.Get(LangKey.ORDER_STATUS);
			this.InitializeViewControls();
		}

		/// <summary>
		/// Initializes the view controls.
		/// </summary>
		private void InitializeViewControls()
		{
			this._orderStatusImageView= this.FindViewById<ImageView>(Resource.Id.CheckoutCompletedScreenOrderStatusImageView);
			this._orderStatusGifImageView= this.FindViewById<Felipecsl.GifImageViewLibrary.GifImageView>(Resource.Id.CheckoutCompletedScreenOrderStatusGifImageView);
            // Software rendering is set before the GIF bytes are loaded into the view.
            this._orderStatusGifImageView.SetLayerType(LayerType.Software, null);
            // The raw resource is copied into memory because the GIF view takes a byte array, not
            // a stream.
            Stream imageStream = this.Resources.OpenRawResource(Resource.Raw.order_status);
			using (MemoryStream memoryStream = new MemoryStream())
			{
				imageStream.CopyTo(memoryStream);
				this._orderStatusGifImageView.SetBytes(memoryStream.ToArray());
			}

			this._orderStatusTextView = this.FindViewById<TextView>(Resource.Id.CheckoutCompletedScreenOrderStatusTextView);
			this._orderStatusDetailTextView = this.FindViewById<TextView>(Resource.Id.CheckoutCompletedScreenOrderStatusDetailTextView);

			// If neither source gave a response, this is the first place that uses it and will
			// fail.
			if (this._checkoutResponse.OrderStatusCheck)
			{
				this._orderStatusImageView.Visibility = ViewStates.Gone;
				this._orderStatusGifImageView.Visibility = ViewStates.Visible;
				this._orderStatusTextView.Text = Lang.Get(LangKey.WAITING_FOR_ORDER_STATUS);
				this._orderStatusDetailTextView.Text = string.Empty;

				// The first check runs ten seconds after the screen opens and then every ten
				// seconds; the callback runs on a thread-pool thread, not the UI thread.
				this._orderStatusCheckTimer = new Timer(this.HandleTimerCallback, null, TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(10));
			}
			else
			{
				this._orderStatusImageView.Visibility = ViewStates.Visible;
				// With no status check the order is treated as completed and no result icon is
				// shown.
				this._orderStatusImageView.SetImageDrawable(null);
				this._orderStatusGifImageView.Visibility = ViewStates.Gone;
				this._orderStatusTextView.Text = Lang.Get(LangKey.ORDER_COMPLETED);
				this._orderStatusDetailTextView.Text = string.Empty;
			}

			this._rewardLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.CheckoutCompletedScreenRewardLinearLayout);
			this._rewardIconImageView = this.FindViewById<ImageView>(Resource.Id.CheckoutCompletedScreenRewardIconImageView);
			this._rewardTitleTextView = this.FindViewById<TextView>(Resource.Id.CheckoutCompletedScreenRewardTitleTextView);
			this._rewardDetailTextView = this.FindViewById<TextView>(Resource.Id.CheckoutCompletedScreenRewardDetailTextView);

			// The reward panel is shown only for a positive point total; zero or negative hides
			// it.
			if (this._checkoutResponse.Points > 0)
			{
				this._rewardLinearLayout.Visibility = ViewStates.Visible;
				this._rewardTitleTextView.Text = Lang.Get(LangKey.CONGRATULATIONS).ToUpper();
				this._rewardDetailTextView.Text = string.Format(Lang.Get(LangKey.REWARD_POINT_FORMAT), this._checkoutResponse.Points);
			}
			else
			{
				this._rewardLinearLayout.Visibility = ViewStates.Gone;
			}

			this._okButton  = this.FindViewById<Button>(Resource.Id.CheckoutCompletedScreenOkButton);
			this._okButton.Text = Lang.Get(LangKey.OK);
			this._okButton.Click += this.HandleOkButtonClick;
		}

		/// <summary>
		/// Handles the timer callback.
		/// </summary>
		/// <param name="state">State.</param>
		private void HandleTimerCallback(Object state)
		{
			// Polling stops once the screen leaves the front; the timer is disposed here and is
			// recreated when the screen resumes.
			if (this._isInFront)
			{
				// Skips a tick while a request is still outstanding, so a reply slower than ten
				// seconds never leads to overlapping requests.
				if (this._checkingStatus == false)
				{
					this._checkingStatus = true;
					this._shopService.GetOrderStatus(Container.Resolve<CompanyService>().CompanyID, this._checkoutResponse.OrderID, this.HandleGetOrderStatus);
				}
			}
			else
			{
				if (this._orderStatusCheckTimer != null)
				{
					this._orderStatusCheckTimer.Dispose();
					this._orderStatusCheckTimer = null;
				}
			}
		}

		/// <summary>
		/// Raises the back pressed event.
		/// </summary>
		public override void OnBackPressed()
		{
			// Back goes through the OK button so leaving always uses the same confirmation and
			// home navigation.
			this._okButton.PerformClick();
		}

        /// <summary>
        /// Handles the ok button click event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void HandleOkButtonClick(object sender, EventArgs e)
		{
			if (this._checkoutResponse.OrderStatusCheck)
			{
				// With no status received yet, or the order still pending, leaving asks for
				// confirmation first.
				if (this._orderStatus == null || this._orderStatus.Status == OrderStatus.Pending)
				{
					_messageDialog.Confirm(
						this,
						Lang.Get(LangKey.WARNING),
						Lang.Get(LangKey.CONFIRM_EXIT_STATUS),
						Lang.Get(LangKey.YES),
						Lang.Get(LangKey.NO),
						()=> 
						{
							var intent = new Intent(this, Container.ResolveType<SliderHomeScreen>());
							// ClearTop brings back the existing home screen and removes the
							// screens stacked above it.
							intent.AddFlags(ActivityFlags.ClearTop);
							this.StartActivity(intent);
						},
						null);
				}
				else
				{
					var intent = new Intent(this, Container.ResolveType<SliderHomeScreen>());
					intent.AddFlags(ActivityFlags.ClearTop);
					this.StartActivity(intent);
				}
			}
			else
			{
				var intent = new Intent(this, Container.ResolveType<SliderHomeScreen>());
				intent.AddFlags(ActivityFlags.ClearTop);
				this.StartActivity(intent);
			}
		}

        /// <summary>
        /// Shows the order status.
        /// </summary>
        private void ShowOrderStatus()
		{
            if (this._orderStatus.Status == OrderStatus.Accepted)
			{
				this._orderStatusImageView.SetImageResource(Resource.Drawable.order_success);
				this._orderStatusTextView.Text = Lang.Get(LangKey.ORDER_ACCEPTED);
				// An ETA of zero or none leaves the detail text empty; an order method outside the
				// three cases leaves it unchanged.
				if (this._orderStatus.Eta.HasValue && this._orderStatus.Eta.Value != 0)
				{
					switch (this._orderStatus.OrderMethod)
					{
						case OrderMethod.Delivery:
							this._orderStatusDetailTextView.Text = string.Format(Lang.Get(LangKey.ORDER_STATUS_DELIVERY_FORMAT), this._orderStatus.Eta.Value);
							break;

						case OrderMethod.Pickup:
							this._orderStatusDetailTextView.Text = string.Format(Lang.Get(LangKey.ORDER_STATUS_PICKUP_FORMAT), this._orderStatus.Eta.Value);
							break;

						case OrderMethod.TableOrder:
							this._orderStatusDetailTextView.Text = string.Format(Lang.Get(LangKey.ORDER_STATUS_TABLEORDER_FORMAT), this._orderStatus.Eta.Value);
							break;
					}
				}
				else
				{
					this._orderStatusDetailTextView.Text = string.Empty;
				}
			}
			else if (this._orderStatus.Status == OrderStatus.Rejected)
			{
				this._orderStatusImageView.SetImageResource(Resource.Drawable.order_reject);
				this._orderStatusTextView.Text = Lang.Get(LangKey.ORDER_REJECTED);
				this._orderStatusDetailTextView.Text = this._orderStatus.RejectReason;

				// Points from a rejected order are hidden.
				this._rewardLinearLayout.Visibility = ViewStates.Gone;
			}

			// The animation is replaced by the static icon for both final outcomes.
			this._orderStatusGifImageView.Visibility = ViewStates.Gone;
			this._orderStatusImageView.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Handles the check order status.
		/// </summary>
		/// <param name="response">Response.</param>
		private void HandleGetOrderStatus(RestResponse<BaseResponse<OrderStatusDTO>> response)
		{
			this.RunOnUiThread(() =>
			{
				// The flag is cleared on every reply, including failures, so the next tick can try
				// again.
				this._checkingStatus = false;

				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
					this._orderStatus = response.Data.Data;

					// A pending status keeps the timer running; any other status stops polling and
					// shows the final result.
					if (this._orderStatus.Status != OrderStatus.Pending)
					{
						if (this._orderStatusCheckTimer != null)
						{
							this._orderStatusCheckTimer.Dispose();
							this._orderStatusCheckTimer = null;
						}

						this.ShowOrderStatus();
					}
				}
			});
		}

        #endregion
    }
}
