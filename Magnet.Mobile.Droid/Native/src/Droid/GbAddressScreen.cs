/*
 * Activity that lists the user's addresses and, when opened for checkout, lets the user pick one
 * for delivery. The selectForCheckOut flag sets the title, whether rows show an arrow, whether the
 * request is filtered by the last cart's restaurant, and whether a tap moves on to CheckoutScreen.
 * The list reloads on every OnResume, so returning from GbAddAddressScreen shows fresh data. After
 * a delete the screen also reloads the list. Each successful load builds a new adapter over a copy
 * of the returned addresses.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity]
	public class GbAddressScreen : BaseScreen
	{
		private IMessageDialog _messageDialog;
		private IWaitingDialog _waitingDialog;
		private ShopService _shopService;
		private IUserService _userService;

		private List<GbAddressDTO> _addressList;
		private GbAddressAdapter _addressAdapter;
		private bool _selectForCheckOut = false;

		private ListView _addressListView;
		private Button _addAddressButton;

		// constructors
		public GbAddressScreen() { }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// resolve instances
			_messageDialog = this.Container.Resolve<IMessageDialog>();
			_waitingDialog = this.Container.Resolve<IWaitingDialog>();
			_shopService = this.Container.Resolve<ShopService>();
			_userService = this.Container.Resolve<IUserService>();

			// A non-null bundle means the activity is being recreated, so the value saved by
			// OnSaveInstanceState is used. On first launch the intent extra is read instead, and
			// it defaults to false.
			if (bundle != null)
			{
				_selectForCheckOut = bundle.GetBoolean("selectForCheckOut", defaultValue: false);
			}
			else
			{
				_selectForCheckOut = Intent.GetBooleanExtra("selectForCheckOut", false);
			}

			Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
			SetContentView(Resource.Layout.gb_address_screen);
			this.ViewDidLoad();
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			outState.PutBoolean("selectForCheckOut", _selectForCheckOut);
		}

		public void ViewDidLoad()
		{
			if (_selectForCheckOut == true)
			{
				this.Title = Lang.Get(LangKey.SelectAddress);
			}
			else
			{
				this.Title = Lang.Get(LangKey.Addresses);
			}

			this.InitializeViewControls();
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Runs after OnCreate and again on each return to the screen, so every visit fetches
			// the list again.
			this.LoadList();
		}

		#region Private methods

		private void InitializeViewControls()
		{
			this._addressListView = FindViewById<ListView>(this.GetId("GbAddressScreenAddressListView"));
			this._addressListView.ItemClick += HandleItemClick;
			this._addressListView.ItemLongClick += HandleItemLongClick;

			this._addAddressButton = FindViewById<Button>(this.GetId("GbAddressScreenAddAddressButton"));
			this._addAddressButton.Text = Lang.Get(LangKey.AddAddressButton);
			this._addAddressButton.Click += delegate
			{
				Intent intent = new Intent(this, typeof(GbAddAddressScreen));
				this.StartActivity(intent);
			};
		}
		
		private void LoadList()
		{
			_waitingDialog.Show(this, Lang.Get(LangKey.LoadingList));
			// In checkout mode the ID of the last cart's restaurant is sent; otherwise null is
			// sent. The cast to int? lets the conditional choose between an int and null.
			_shopService.GetGbAddressList(_userService.SessionToken, _selectForCheckOut == true ? (System.Nullable<int>)SessionService.LastCartRestaurant.ID : null, HandleGetGbAddressListCompleted);
		}

		private void HandleItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
		{
			// A tap that comes before the first successful load finds no adapter and is ignored.
			if (_addressAdapter != null)
			{
				_addressAdapter.RowButtonClick(e.Position);
			}
		}

		private void HandleItemLongClick(object sender, Android.Widget.AdapterView.ItemLongClickEventArgs e)
		{
			var address = _addressList[e.Position];

			var popupMenu = new AlertDialog.Builder(this);
			popupMenu.SetTitle(EnumHelper.AddressTypeToString(address.AddressType));
			var options = new String[] { Lang.Get(LangKey.PopupDelete), Lang.Get(LangKey.PopupCancel) };
			popupMenu.SetItems(options, delegate(object dd, DialogClickEventArgs ee)
			{
				var dialog = dd as IDialogInterface;
				dialog.Dismiss();

				// Index 0 is the delete entry in the options array. Cancel only dismisses the
				// dialog.
				if (ee.Which == 0)
				{
					_waitingDialog.Show(this, Lang.Get(LangKey.TheactionIsInProgress));
					_shopService.DeleteGbAddress(_userService.SessionToken, address.ID, HandleDeleteGbAddressCompleted);
				}
			});
			popupMenu.Create().Show();
		}
		
		private void HandleGetGbAddressListCompleted(RestResponse<GbAddressListResponse> response)
		{
			// The service callback may arrive on another thread, so hiding the dialog and touching
			// views are posted to the UI thread.
			this.RunOnUiThread(delegate 
			{
				_waitingDialog.Hide();

				// Success needs a transport success, a non-null body and ErrorCode 0. Any other
				// result passes Data, which may be null, to ShowErrorMessage.
				if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == 0)
				{
					_addressList = new List<GbAddressDTO>(response.Data.Addresses);
					_addressAdapter = new GbAddressAdapter(this, _addressList, _selectForCheckOut);
					_addressAdapter.TableRowSelected += HandleTableRowSelected;
					_addressListView.Adapter = _addressAdapter;
				}
				else
				{
					_shopService.ShowErrorMessage(this, response.Data);
				}
			});
		}

		private void HandleDeleteGbAddressCompleted(RestResponse<BaseResponse> response)
		{
			this.RunOnUiThread(delegate 
			{
				_waitingDialog.Hide();

				if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == 0)
				{
					// A successful delete does not remove the row locally; it refetches the whole
					// list from the server.
					LoadList();
				}
				else
				{
					_shopService.ShowErrorMessage(this, response.Data);
				}
			});
		}

		private void HandleTableRowSelected(object sender, int rowIndex, object data)
		{
			if (_selectForCheckOut == true)
			{
				var address = (GbAddressDTO)data;

				// Only addresses marked IsValid move on to checkout, with the delivery type and
				// the address ID as extras. Any other address shows an error dialog.
				if (address.IsValid == true)
				{
					var intent = new Intent(this, typeof(CheckoutScreen));
					intent.PutExtra("deliveryType", (int)WebOrderDeliveryType.Delivery);
					intent.PutExtra("addressID", address.ID);
					this.StartActivity(intent);	
				}
				else
				{
					_messageDialog.Show(this, Lang.Get(LangKey.Error), Lang.Get(LangKey.GbAddressCannotBeSelectedError), Lang.Get(LangKey.Ok));
				}
			}
		}
		
		#endregion
	}
}
