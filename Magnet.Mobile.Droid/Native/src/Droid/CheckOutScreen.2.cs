/*
 * Drives the final checkout step: it reads the delivery type, address ID and an optional JSON
 * payment method from saved state or the launching intent, loads the cart to show the total, and
 * lets the user pick the one extra option the delivery type calls for. Tapping the option spinner
 * starts a chooser screen. Its result comes back through OnActivityResult, which stores the value
 * and swaps the spinner's adapter to show it. CheckOut validates, then posts the order through
 * ShopService. The reply either hands off to PayPalScreen or ends in CheckOutCompleted, which
 * clears cart state and returns to HomeScreen.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity]
	public class CheckOutScreen : BaseScreen
	{
		private int _addressID;
		private DeliveryType _deliveryType;
		/// <summary>
		/// Null until it is passed in or returned by PaymentMethodScreen; FieldsAreValid refuses
		/// every checkout while it is null.
		/// </summary>
		private PaymentMethodDTO _paymentMethod;
		/// <summary>
		/// _tableID, _numberOfPeople and _estimatedArrivalTime keep their default 0 until a chooser
		/// screen returns a value, and FieldsAreValid treats 0 as not chosen.
		/// </summary>
		private int _tableID;
		private byte _numberOfPeople;
		private byte _estimatedArrivalTime;

		private IWaitingDialog _waitingDialog;
		private IMessageDialog _messageDialog;
		private ShopService _shopService;
		private IUserService _userService;
		private IJsonHelper _jsonHelper;

		private TextView _deliveryTypeOptionTitleTextView;
		private Spinner _deliveryTypeOptionSpinner;
		private TextView _noteTextView;
		private EditText _noteEditText;
		private TextView _totalTitleTextView;
		private TextView _totalTextView;
		private Button _checkOutButton;

		public CheckOutScreen () : base () {}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			_messageDialog = Container.Resolve<IMessageDialog> ();
			_waitingDialog = Container.Resolve<IWaitingDialog> ();
			_shopService = Container.Resolve<ShopService> ();
			_userService = Container.Resolve<IUserService> ();
			_jsonHelper = Container.Resolve<IJsonHelper> ();

			// Saved state takes precedence over the launch intent, so a recreated screen keeps a
			// payment method picked after launch; a missing or empty payment string leaves
			// _paymentMethod null.
			if (bundle != null) {
				_deliveryType = (DeliveryType)bundle.GetInt ("deliveryType", 0);
				_addressID = bundle.GetInt ("addressID", 0);
				string serializedPaymentMethod = bundle.GetString ("paymentMethod");
				if (!String.IsNullOrEmpty (serializedPaymentMethod))
					_paymentMethod = _jsonHelper.DeserializeObject<PaymentMethodDTO> (serializedPaymentMethod);
			} else {
				_deliveryType = (DeliveryType)Intent.GetIntExtra ("deliveryType", 0);
				_addressID = Intent.GetIntExtra ("addressID", 0);
				string serializedPaymentMethod = Intent.GetStringExtra ("paymentMethod");
				if (!String.IsNullOrEmpty (serializedPaymentMethod))
					_paymentMethod = _jsonHelper.DeserializeObject<PaymentMethodDTO> (serializedPaymentMethod);
			}

			// AdjustResize lets the layout shrink when the keyboard opens for the note field.
			Window.SetSoftInputMode (SoftInput.AdjustResize);
			Window.SetBackgroundDrawableResource (ViewExtension.GetDrawableId (this, "background"));
			SetContentView (Resource.Layout.checkout_screen);

			// SetContentView must run first, because ViewDidLoad looks up views in the inflated
			// layout.
			ViewDidLoad ();
		}

		protected override void OnSaveInstanceState (Bundle outState)
		{
			base.OnSaveInstanceState (outState);

			// These keys match the ones OnCreate reads from the bundle, so the restored values
			// come back the same way.
			outState.PutInt ("deliveryType", (int)_deliveryType);
			outState.PutInt ("addressID", _addressID);
			if (_paymentMethod != null)
				outState.PutString ("paymentMethod", _jsonHelper.SerializeObject (_paymentMethod));
		}

		public void ViewDidLoad ()
		{
			Title = Lang.Get (LangKey.CheckOut);

			InitializeViewControls ();
			// UpdatePaymentMethod replaces the spinner's adapter, so it must run after
			// InitializeViewControls has found the spinner; only the Delivery type uses the
			// spinner for the payment method.
			if (_deliveryType == DeliveryType.Delivery && _paymentMethod != null)
				UpdatePaymentMethod ();
			LoadCart ();
		}

		private void InitializeViewControls ()
		{			
			_deliveryTypeOptionTitleTextView = (TextView)FindViewById<TextView> (ViewExtension.GetId (this, "CheckOutScreenDeliveryTypeOptionTitleTextView"));
			// The title names the single option this delivery type needs; a delivery type not
			// listed here keeps the layout's text.
			switch (_deliveryType) {
				case DeliveryType.Delivery:
					_deliveryTypeOptionTitleTextView.Text = Lang.Get (LangKey.PaymentMethod);
					break;
				case DeliveryType.DeliveryAt:
					_deliveryTypeOptionTitleTextView.Text = Lang.Get (LangKey.EstimatedArrivalTime);
					break;
				case DeliveryType.DeliveryFor:
					_deliveryTypeOptionTitleTextView.Text = Lang.Get (LangKey.NumberOfPeople);
					break;
				case DeliveryType.DeliveryInRestaurant:
					_deliveryTypeOptionTitleTextView.Text = Lang.Get (LangKey.Table);
					break;
			}

			_deliveryTypeOptionSpinner = (Spinner)FindViewById<Spinner> (ViewExtension.GetId (this, "CheckOutScreenDeliveryTypeOptionSpinner"));
			// Each finger lift on the spinner opens the chooser for the current delivery type,
			// using that screen's result code as the request code; the chosen value returns
			// through OnActivityResult.
			_deliveryTypeOptionSpinner.Touch += (sender, e) => {
				if(e.Event.Action == MotionEventActions.Up) {
					switch (_deliveryType) {
						case DeliveryType.Delivery:			
							var intentPaymentMethod = new Intent (this, typeof(PaymentMethodScreen));
							intentPaymentMethod.PutExtra ("isReadOnly", false);
							StartActivityForResult (intentPaymentMethod, PaymentMethodScreen.PaymentMethodResultCode);
							break;
						case DeliveryType.DeliveryAt:
							var intentEstimatedArrivalTime = new Intent (this, typeof(EstimatedArrivalTimeScreen));
							StartActivityForResult (intentEstimatedArrivalTime, EstimatedArrivalTimeScreen.EstimatedArrivalTimeResultCode);
							break;
						case DeliveryType.DeliveryFor:
							var intentNumberOfPeople = new Intent (this, typeof(NumberOfPeopleScreen));
							StartActivityForResult (intentNumberOfPeople, NumberOfPeopleScreen.NumberOfPeopleResultCode);
							break;
						case DeliveryType.DeliveryInRestaurant:
							var intentTable = new Intent (this, typeof(TableScreen));
							StartActivityForResult (intentTable, TableScreen.TableResultCode);
							break;
					}
				}
			};

			// Until a chooser returns, the spinner holds one placeholder entry.
			var deliveryTypeOptionSpinnerAdapter = new ArrayAdapter<string> (this, Android.Resource.Layout.SimpleSpinnerItem, new List<string> () { Lang.Get (LangKey.SelectAnOption) });
			deliveryTypeOptionSpinnerAdapter.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);
			_deliveryTypeOptionSpinner.Adapter = deliveryTypeOptionSpinnerAdapter;

			_noteTextView = (TextView)FindViewById<TextView> (ViewExtension.GetId (this, "CheckOutScreenNoteTextView"));
			_noteTextView.Text = Lang.Get (LangKey.Note);

			_noteEditText = (EditText)FindViewById<EditText> (ViewExtension.GetId (this, "CheckOutScreenNoteEditText"));

			_totalTitleTextView = (TextView)FindViewById<TextView> (ViewExtension.GetId (this, "CheckOutScreenTotalTitleTextView"));
			_totalTitleTextView.Text = Lang.Get (LangKey.Total);

			_totalTextView = (TextView)FindViewById<TextView> (ViewExtension.GetId (this, "CheckOutScreenTotalTextView"));

			_checkOutButton = (Button)FindViewById<Button> (ViewExtension.GetId (this, "CheckOutScreenCheckOutButton"));
			_checkOutButton.Text = Lang.Get (LangKey.CheckOutNow);
			_checkOutButton.Click += (sender, e) =>	CheckOut ();
		}

		/// <summary>
		/// Checks the payment method, which every order needs, and the field that the current
		/// delivery type requires, showing a message for the first missing one.
		/// </summary>
		protected bool FieldsAreValid ()
		{
			if (_paymentMethod == null) {
				_messageDialog.Show (this, Lang.Get (LangKey.Validation), String.Format (Lang.Get (LangKey.FieldRequired), Lang.Get (LangKey.PaymentMethod)), Lang.Get (LangKey.OK));
				return false;
			}

			// The arrival time choices run from 15 to 60 minutes, so 0 can only mean none was
			// picked.
			if (_deliveryType == DeliveryType.DeliveryAt && _estimatedArrivalTime == 0) {
				_messageDialog.Show (this, Lang.Get (LangKey.Validation), String.Format (Lang.Get (LangKey.FieldRequired), Lang.Get (LangKey.EstimatedArrivalTime)), Lang.Get (LangKey.OK));
				return false;
			}

			if (_deliveryType == DeliveryType.DeliveryFor && _numberOfPeople == 0) {
				_messageDialog.Show (this, Lang.Get (LangKey.Validation), String.Format (Lang.Get (LangKey.FieldRequired), Lang.Get (LangKey.NumberOfPeople)), Lang.Get (LangKey.OK));
				return false;
			}

			if (_deliveryType == DeliveryType.DeliveryInRestaurant && _tableID == 0) {
				_messageDialog.Show (this, Lang.Get (LangKey.Validation), String.Format (Lang.Get (LangKey.FieldRequired), Lang.Get (LangKey.Table)), Lang.Get (LangKey.OK));
				return false;
			}

			return true;
		}

		private void HandleGetCartListCompleted (RestResponse<CartListResponse> response)
		{
			// The service reply may arrive off the UI thread, so the dialog and view updates are
			// posted to it; the waiting dialog is hidden on both branches.
			RunOnUiThread (() => {
				_waitingDialog.Hide ();
	
				// Success needs a successful transport, a body and ErrorCode 0; otherwise the cart
				// is rechecked and the error is shown with response.Data, which may be null on
				// this branch.
				if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == 0) {
					Container.Resolve<CartService> ().UpdateCartText (response.Data.CartItemCount.ToString ());
					_totalTextView.Text = String.Format (Lang.Get (LangKey.TotalCurrency), response.Data.Total);
				} else {
					Container.Resolve<CartService> ().CheckCart ();
					_shopService.ShowErrorMessage (this, response.Data);
				}
			});
		}

		private void HandleCheckOutCompleted (RestResponse<CheckOutResponse> response)
		{
			RunOnUiThread (() => {
				_waitingDialog.Hide ();	

				if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == 0) {
					// A payment type of 3 sends the serialized response to PayPalScreen, and
					// checkout then finishes only when that screen reports success in
					// OnActivityResult; any other type finishes at once.
					if (_paymentMethod.PaymentType == 3) {
						var intentPayPal = new Intent (this, typeof(PayPalScreen));
						intentPayPal.PutExtra ("checkOutResponse", _jsonHelper.SerializeObject(response.Data));
						StartActivityForResult (intentPayPal, PayPalScreen.PayPalResultCode);
					} else {
						CheckOutCompleted (response.Data);
					}
				} else {
					Container.Resolve<CartService> ().CheckCart ();
					_shopService.ShowErrorMessage (this, response.Data);
				}
			});
		}

		private void CheckOutCompleted (CheckOutResponse checkOutResponse)
		{			
			// Clears the cart badge text and the cart token held by the user service once the
			// order is placed.
			Container.Resolve<CartService> ().UpdateCartText (null);
			_userService.CartToken = null;

			string message = Lang.Get (LangKey.CheckOutCompleted);
			// Points are appended only when positive, e.g. 20 points adds a blank line and the
			// PointsCheckOut text filled with 20.
			if (checkOutResponse.Points > 0)
				message += "\r\n\r\n " + String.Format (Lang.Get(LangKey.PointsCheckOut), checkOutResponse.Points);

			// Navigation waits for the OK button; if HomeScreen is already in the task, ClearTop
			// closes the screens above it, this one included.
			_messageDialog.Show (this, Lang.Get (LangKey.AppName), message, Lang.Get (LangKey.OK), () => {
				var intent = new Intent (this, typeof(HomeScreen));
				intent.AddFlags (ActivityFlags.ClearTop);
				StartActivity (intent);
			});	
		}

		private void LoadCart ()
		{
			// The waiting dialog opened here is closed in HandleGetCartListCompleted.
			_waitingDialog.Show (this, Lang.Get (LangKey.Loading));
			_shopService.GetCartList (_userService.SessionToken, _userService.CartToken, HandleGetCartListCompleted);
		}

		private void CheckOut ()
		{
			// FieldsAreValid shows its own message on failure; without a session token the user is
			// sent to AccountLandingScreen instead of placing the order.
			if (FieldsAreValid ()) {
				if (!String.IsNullOrWhiteSpace (_userService.SessionToken)) {
					_waitingDialog.Show (this, Lang.Get (LangKey.Loading));
					// All three option values are sent for every delivery type; the ones for other
					// types stay 0, since only the current type's chooser is ever launched.
					_shopService.CheckOut (_userService.SessionToken, _userService.CartToken, _deliveryType, _addressID, _paymentMethod.ID, _estimatedArrivalTime, _numberOfPeople, _tableID, _noteEditText.Text, HandleCheckOutCompleted);
				} else {
					var intent = new Intent (this, typeof(AccountLandingScreen));
					StartActivity (intent);
				}
			}
		}

		private void UpdatePaymentMethod ()
		{
			// Needs a non-null _paymentMethod; afterwards the spinner holds just its name.
			var listAddress = new List<string> ();
			listAddress.Add (_paymentMethod.Name);

			var adapter = new ArrayAdapter<string> (this, Android.Resource.Layout.SimpleSpinnerItem, listAddress);
			_deliveryTypeOptionSpinner.Adapter = adapter;
			adapter.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);
			adapter.NotifyDataSetChanged ();
		}

		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);

			// Results are told apart by result code. TableScreen and EstimatedArrivalTimeScreen
			// set the same code they were launched with, and a cancelled chooser returns
			// Result.Canceled (0), which matches neither 1001 nor 1003.
			if (resultCode == (Result)PaymentMethodScreen.PaymentMethodResultCode) {
				_paymentMethod = _jsonHelper.DeserializeObject<PaymentMethodDTO> (data.GetStringExtra (PaymentMethodScreen.PaymentMethodExtraName));
				UpdatePaymentMethod ();
			}

			if (resultCode == (Result)TableScreen.TableResultCode) {
				// Table
				_tableID = data.GetIntExtra (TableScreen.TableExtraName, 0);
				// Single needs exactly one table with the returned ID in
				// LastCartRestaurant.Tables, the list TableScreen showed; zero or several matches
				// throw.
				var table = SessionService.LastCartRestaurant.Tables.Single (x => x.ID == _tableID);
				var listTable = new List<string> ();
				listTable.Add (table.Name);

				var adapter = new ArrayAdapter<string> (this, Android.Resource.Layout.SimpleSpinnerItem, listTable);
				_deliveryTypeOptionSpinner.Adapter = adapter;
				adapter.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);
				adapter.NotifyDataSetChanged ();
			}

			if (resultCode == (Result)NumberOfPeopleScreen.NumberOfPeopleResultCode) {
				// The int extra is narrowed to byte, so only 0 to 255 pass unchanged; the display
				// string is shown as returned.
				_numberOfPeople = (byte)data.GetIntExtra (NumberOfPeopleScreen.NumberOfPeopleExtraKeyName, 0);
				string numberOfPeopleDisplayValue = data.GetStringExtra (NumberOfPeopleScreen.NumberOfPeopleExtraValueName);

				var listNumberOfPeople = new List<string> ();
				listNumberOfPeople.Add (numberOfPeopleDisplayValue);

				var adapter = new ArrayAdapter<string> (this, Android.Resource.Layout.SimpleSpinnerItem, listNumberOfPeople);
				_deliveryTypeOptionSpinner.Adapter = adapter;
				adapter.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);
				adapter.NotifyDataSetChanged ();
			}

			if (resultCode == (Result)EstimatedArrivalTimeScreen.EstimatedArrivalTimeResultCode) {
				// Minutes arrive as int and fit in a byte, e.g. 45 stays 45; the label is the
				// localized string EstimatedArrivalTimeScreen built.
				_estimatedArrivalTime = (byte)data.GetIntExtra (EstimatedArrivalTimeScreen.EstimatedArrivalTimeExtraKeyName, 0);
				string estimatedArrivalTimeDisplayValue = data.GetStringExtra (EstimatedArrivalTimeScreen.EstimatedArrivalTimeExtraValueName);

				var listEstimatedArrivalTime = new List<string> ();
				listEstimatedArrivalTime.Add (estimatedArrivalTimeDisplayValue);
				
				var adapter = new ArrayAdapter<string> (this, Android.Resource.Layout.SimpleSpinnerItem, listEstimatedArrivalTime);
				_deliveryTypeOptionSpinner.Adapter = adapter;
				adapter.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);
				adapter.NotifyDataSetChanged ();
			}

			if (resultCode == (Result)PayPalScreen.PayPalResultCode) {
				// A missing flag reads as false and shows the PayPal error; on success the
				// response PayPalScreen returns completes checkout the same way a non-PayPal order
				// does.
				bool isSuccess = data.GetBooleanExtra (PayPalScreen.PayPalExtraIsSuccessName, false);
				if (isSuccess) {
					var checkOutResponse = _jsonHelper.DeserializeObject<CheckOutResponse> (data.GetStringExtra (PayPalScreen.PayPalExtraResponseName));
					CheckOutCompleted (checkOutResponse);
				} else {
					_messageDialog.Show (this, Lang.Get (LangKey.Validation), Lang.Get (LangKey.PayPalErrorMessage), Lang.Get (LangKey.OK));
				}
			}
		}
	}
}
