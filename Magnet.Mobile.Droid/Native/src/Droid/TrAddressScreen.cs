/*
 * Lists the signed-in user's saved addresses and, in checkout mode, lets the user pick one and
 * continue to CheckoutScreen. OnCreate sets the checkout flag, then ViewDidLoad sets the title and
 * wires the list and add button, and OnResume calls LoadList, whose callback replaces _addressList
 * and the adapter together. Row taps are forwarded to the adapter's RowButtonClick, and its
 * TableRowSelected event is handled here. A long press offers delete, and a successful delete runs
 * LoadList again.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    [Activity (LaunchMode = global::Android.Content.PM.LaunchMode.SingleTask)]			
    public class TrAddressScreen : BaseScreen
    {
        IMessageDialog _messageDialog;
        IWaitingDialog _waitingDialog;
        ShopService _shopService;
        IUserService _userService;
        /// <summary>
        /// Null until the first successful load. HandleItemLongClick indexes it by row position, so
        /// it must hold the same items, in the same order, as the adapter currently on the list.
        /// </summary>
        List<TrAddressDTO> _addressList;
        TrAddressAdapter _addressAdapter;
        /// <summary>
        /// True when the screen was opened to choose a delivery address. It selects the title, the
        /// restaurant filter in LoadList, and whether a row selection continues to checkout.
        /// </summary>
        bool _selectForCheckOut;

        #region UI Elements

        ListView _addressListView;
        Button _addAddressButton;
        #endregion

        public TrAddressScreen() : base()
        {
        }

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

            this._messageDialog = this.Container.Resolve<IMessageDialog>();
            this._waitingDialog = this.Container.Resolve<IWaitingDialog>();
            this._shopService = this.Container.Resolve<ShopService>();
            this._userService = this.Container.Resolve<IUserService>();

            // The checkout flag is taken from saved state when present, otherwise from the
            // launching intent.
            if (bundle != null) {
                _selectForCheckOut = bundle.GetBoolean("selectForCheckOut", false);
            } else {
                this._selectForCheckOut = this.Intent.GetBooleanExtra("selectForCheckOut", false);
            }
            
            this.Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            this.SetContentView (Resource.Layout.tr_address_screen);

            // Runs after SetContentView because InitializeViewControls looks up views in that
            // layout, and after the flag is set because the title depends on it.
            this.ViewDidLoad();
        }

        protected override void OnSaveInstanceState (Bundle outState)
        {
            base.OnSaveInstanceState (outState);
            // Uses the same key that OnCreate reads, so a recreated screen keeps its mode.
            outState.PutBoolean("selectForCheckOut", this._selectForCheckOut);
        }

        public void ViewDidLoad()
        {
            if (this._selectForCheckOut) {
                this.Title = Lang.Get (LangKey.DELIVERY_ADDRESS);
            } else {
                this.Title = Lang.Get (LangKey.ADDRESSES);
            }

            this.InitializeViewControls();
        } 

        /// <summary>
        /// The list reloads on every resume so an address added in TrAddAddressScreen appears on
        /// return.
        /// </summary>
        protected override void OnResume ()
        {
            base.OnResume();

            this.LoadList();
        }

        private void InitializeViewControls()
        {
            this._addressListView = this.FindViewById<ListView> (this.GetId("TrAddressScreenAddressListView"));
            this._addressListView.ItemClick += this.HandleItemClick;
            this._addressListView.ItemLongClick += this.HandleItemLongClick;

            this._addAddressButton = this.FindViewById<Button> (this.GetId("TrAddressScreenAddAddressButton"));
            this._addAddressButton.Text = Lang.Get (LangKey.ADD_ADDRESS);
            // No result is requested from TrAddAddressScreen. The new address shows up through the
            // reload in OnResume.
            this._addAddressButton.Click += (object sender, EventArgs e) =>
            {
                Intent scheduledOrdersIntent = new Intent (this, typeof(TrAddAddressScreen));
                this.StartActivity (scheduledOrdersIntent);
            };
        }

        private void LoadList()
        {
            this._waitingDialog.Show(this, Lang.Get(LangKey.LOADING));
            // In checkout mode the list is requested for the last cart's restaurant. Otherwise
            // null is passed, with no restaurant filter.
            this._shopService.GetTrAddressList(this._userService.SessionToken, 
                                               this._selectForCheckOut ? SessionService.LastCartRestaurant.ID : (Int32?)null, 
                                               this.HandleGetTrAddressListCompleted);
        }

        private void HandleItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The adapter is null until a load succeeds, so taps before then are ignored.
            if (this._addressAdapter != null) {
                this._addressAdapter.RowButtonClick(e.Position);
            }
        }

        /// <summary>
        /// Long press offers delete. Which == 0 is the DELETE entry because of the item order given
        /// in SetItems.
        /// </summary>
        private void HandleItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            // No null check here: rows can only exist after a load has set both the list and the
            // adapter.
            TrAddressDTO address = this._addressList[e.Position];

            Android.App.AlertDialog.Builder _builder = new Android.App.AlertDialog.Builder(this);
            _builder.SetTitle(EnumHelper.AddressTypeToString(address.AddressType));
            _builder.SetItems(new []{ Lang.Get(LangKey.DELETE), Lang.Get(LangKey.CANCEL) }, (d, innerE) => {	
                var dialog = (IDialogInterface) d;
                // The dialog is dismissed for either choice. CANCEL, at Which 1, does nothing
                // more.
                dialog.Dismiss();
                if (innerE.Which == 0)
                {
                    this._waitingDialog.Show(this, Lang.Get(LangKey.PLEASE_WAIT));
                    // The address comes from the enclosing scope, so the ID sent is the pressed
                    // row's, even if the list reloads meanwhile.
                    this._shopService.DeleteTrAddress(this._userService.SessionToken, 
                                                      address.ID,
                                                      this.HandleDeleteTrAddressCompleted);
                }
            });
            _builder.Create().Show();
        }
        
        private void HandleGetTrAddressListCompleted(RestResponse<TrAddressListResponse> response)
        {
            this.RunOnUiThread(() =>
            {
                // Hidden before the outcome is checked, so the dialog closes on success and on
                // failure alike.
                this._waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == ErrorCode.Success)
                {
                    // Each load builds a fresh list copy and adapter, and the delete flow relies
                    // on this.
                    this._addressList = new List<TrAddressDTO>(response.Data.Addresses);
                    this._addressAdapter = new TrAddressAdapter(this, _addressList, this._selectForCheckOut);
                    // The handler is attached to each new adapter. The old adapter is dropped
                    // along with its subscription.
                    this._addressAdapter.TableRowSelected += HandleTableRowSelected;
                    this._addressListView.Adapter = this._addressAdapter;
                }
                else
                {
                    // On failure the previous list and adapter stay in place.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
			});		
        }
        
        private void HandleDeleteTrAddressCompleted(RestResponse<BaseResponse> response)
        {
            this.RunOnUiThread(() =>
            {
                this._waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == ErrorCode.Success)
                {
					// After a delete the list is refetched rather than the row removed locally.
					this.LoadList();
                }
                else
                {
                    this._shopService.ShowErrorMessage(this, response.Data);
                }
			});		
        }

        private void HandleTableRowSelected(object sender, int rowIndex, object data)
        {
            // Outside checkout mode a selection does nothing in this screen.
            if (this._selectForCheckOut) {
                TrAddressDTO address = (TrAddressDTO)data;

                // The address's IsValid flag decides the outcome. An invalid address shows an
                // error and the user stays on this screen.
                if (address.IsValid) {
                    Intent intent = new Intent(this, typeof(CheckoutScreen));
                    // deliveryType 1 is passed along with the address ID to CheckoutScreen.
                    intent.PutExtra("deliveryType", 1);
                    intent.PutExtra("addressID", address.ID);
                    this.StartActivity(intent);
                } else {
                    this._messageDialog.Show(this, Lang.Get(LangKey.ERROR), Lang.Get(LangKey.TR_INVALID_ADDRESS_ERROR), Lang.Get(LangKey.OK));
                }
            }
        }
    }
}
