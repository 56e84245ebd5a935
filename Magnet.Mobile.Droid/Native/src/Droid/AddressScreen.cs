/*
 * Lists the signed-in customer's saved addresses in two modes: managing them, or picking one for
 * checkout, chosen by the "selectForCheckOut" flag. OnCreate resolves the services, reads the flag
 * and inflates the layout, then ViewDidLoad sets the title and wires the list and add button.
 * Every OnResume calls LoadList, which shows the waiting dialog and asks ShopService for the list.
 * The completion callback hides the dialog on the UI thread, then binds a fresh adapter or shows
 * the service error. A long press can delete an address, which reloads the list; in checkout mode
 * a tapped valid address opens CheckoutScreen.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	[Activity]			
	public class AddressScreen : BaseScreen
	{
		IMessageDialog _messageDialog;
		IWaitingDialog _waitingDialog;
		ShopService _shopService;
		IUserService _userService;

		List<CustomerAddressDTO> _addressList;
		AddressAdapter _addressAdapter;
		/// <summary>
		/// True when opened to choose a delivery address; it drives the title, the restaurant
		/// filter passed to the service and whether row selection navigates anywhere.
		/// </summary>
		bool _selectForCheckOut;

		ListView _addressListView;
		Button _addAddressButton;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			_messageDialog = Container.Resolve<IMessageDialog>();
			_waitingDialog = Container.Resolve<IWaitingDialog>();
			_shopService = Container.Resolve<ShopService>();
			_userService = Container.Resolve<IUserService>();

			// A non-null bundle means the activity is being recreated, so the saved flag takes
			// precedence over the launch intent; a missing extra counts as false.
			if (bundle != null) {
				_selectForCheckOut = bundle.GetBoolean ("selectForCheckOut");
			} else {
				_selectForCheckOut = Intent.GetBooleanExtra ("selectForCheckOut", false);
			}

			Window.SetBackgroundDrawableResource (this.GetDrawableId ("background"));
			SetContentView (Resource.Layout.address_screen);

			ViewDidLoad ();		
		}

		protected override void OnSaveInstanceState (Bundle outState)
		{
			// Uses the same key OnCreate reads, so a recreated screen keeps its mode.
			outState.PutBoolean ("selectForCheckOut", _selectForCheckOut);
			base.OnSaveInstanceState (outState);
		}
			
		public void ViewDidLoad ()
		{
			if (_selectForCheckOut) {
				Title = Lang.Get (LangKey.SELECT_ADDRESS);
			} else {
				Title = Lang.Get (LangKey.MY_ADDRESSES);
			}

			InitializeViewControls ();		
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			// Reloading on each resume, not just in OnCreate, is what shows addresses added in
			// AddAddressScreen or removed elsewhere once the user comes back.
			LoadList();
		}

		void InitializeViewControls ()
		{
			_addressListView = FindViewById<ListView> (Resource.Id.AddressScreenAddressListView);
			_addressListView.ItemClick += HandleItemClick;
			_addressListView.ItemLongClick += HandleItemLongClick;

			_addAddressButton = FindViewById<Button> (Resource.Id.AddressScreenAddAddressButton);
			_addAddressButton.Text = Lang.Get (LangKey.ADD_NEW_ADDRESS);
			_addAddressButton.Click += (sender, e) => {
				var intent = new Intent (this, typeof(AddAddressScreen));
				StartActivity (intent);
			};
		}

		void LoadList ()
		{
			_waitingDialog.Show (this, Lang.Get (LangKey.LOADING_PROCESS));

			// Only checkout mode sends the last cart restaurant's ID; otherwise null is passed to
			// GetAddressList.
			int? restaurantID = null;
			if (_selectForCheckOut) {
				restaurantID = SessionService.LastCartRestaurant.ID;
			}

			_shopService.GetAddressList (restaurantID, HandleGetAddressListCompleted);
		}

		void HandleItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			// The adapter stays null until the first successful load, so earlier taps are ignored;
			// otherwise the adapter turns the position into a TableRowSelected event handled
			// below.
			if (_addressAdapter != null) {
				_addressAdapter.RowButtonClick (e.Position);
			}
		}

		void HandleItemLongClick (object sender, AdapterView.ItemLongClickEventArgs e)
		{
			// The adapter was built on this same list, so list positions index it directly.
			var address = _addressList [e.Position];

			var builder = new AlertDialog.Builder (this);
			builder.SetTitle (EnumHelper.AddressTypeToString (address.AddressType));
			// Item 0 is Remove and item 1 Cancel; the dialog is dismissed either way, and only 0
			// starts a deletion.
			builder.SetItems (new string[] { Lang.Get (LangKey.REMOVE), Lang.Get (LangKey.CANCEL) }, (d, innerE) => {
				((IDialogInterface)d).Dismiss ();

				if (innerE.Which == 0) {
					_waitingDialog.Show (this, Lang.Get (LangKey.PROCESSING));
					_shopService.DeleteAddress (address.ID, HandleDeleteTrAddressCompleted);
				}
			});
			builder.Create ().Show ();
		}

		void HandleGetAddressListCompleted (RestResponse<BaseResponse<List<CustomerAddressDTO>>> response)
		{
			// The service completes through a callback, so dialog and view work is marshalled onto
			// the UI thread.
			RunOnUiThread (() => {
				_waitingDialog.Hide ();

				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
					// Each successful load copies the data into a new list and replaces the
					// adapter, so stale rows are not kept.
					_addressList = new List<CustomerAddressDTO> (response.Data.Data);
					_addressAdapter = new AddressAdapter (this, _addressList, _selectForCheckOut);
					_addressAdapter.TableRowSelected += HandleTableRowSelected;
					_addressListView.Adapter = _addressAdapter;
					return;
				}

				_shopService.ShowErrorMessage (this, response.Data);
			});
		}

		void HandleDeleteTrAddressCompleted (RestResponse<BaseResponse> response)
		{
			RunOnUiThread (() => {
				_waitingDialog.Hide ();

				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
					// A successful delete refreshes by reloading the whole list, which shows its
					// own waiting dialog.
					LoadList ();
					return;
				}

				_shopService.ShowErrorMessage (this, response.Data);
			});
		}

		void HandleTableRowSelected (object sender, int rowIndex, object data)
		{
			// In manage mode a selected row has no effect here.
			if (_selectForCheckOut) {
				var address = (CustomerAddressDTO)data;

				if (address.IsValid) {
					var intent = new Intent (this, typeof(CheckoutScreen));
					// CheckoutScreen receives order method 1 together with the chosen address ID.
					intent.PutExtra ("orderMethod", 1);
					intent.PutExtra ("addressID", address.ID);
					StartActivity (intent);
					return;
				}

				// Addresses whose IsValid is false are not forwarded; the user is warned they are
				// outside the delivery area and stays on this screen.
				_messageDialog.Show (this, Lang.Get (LangKey.WARNING), Lang.Get (LangKey.OUT_OF_DELIVERY_AREA), Lang.Get (LangKey.OK));
			}
		}
	}
}
