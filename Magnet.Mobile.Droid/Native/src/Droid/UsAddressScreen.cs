/*
 * Lists the user's US addresses and lets them add or delete one. When started with the
 * "selectForCheckOut" flag, it also lets them pick a valid address to continue to checkout. The
 * list is requested again on every OnResume, so it refreshes after returning from the add screen.
 * Each load replaces both the list and the adapter. A long press opens a menu whose delete entry
 * calls the service, and a successful delete triggers another load. Row selection reaches
 * HandleTableRowSelected through the adapter's TableRowSelected event.
 */
namespace Magnet.Mobile.Droid
{
    using System;
    using System.Collections.Generic;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Widget;
    using Magnet.Mobile.DTO;
    using Magnet.Mobile.Services;

    [Activity]
    public class UsAddressScreen : BaseScreen
    {
        private IMessageDialog _messageDialog;
        private IWaitingDialog _waitingDialog;
        private ShopService _shopService;
        private IUserService _userService;

        private List<UsAddressDTO> _addressList;
        private UsAddressAdapter _addressAdapter;
        /// <summary>
        /// Checkout-selection mode. It decides the title, whether a restaurant ID is sent with the
        /// list request, and whether selecting a row opens checkout.
        /// </summary>
        private bool _selectForCheckOut;

        private ListView _addressListView;
        private Button _addAddressButton;

        public UsAddressScreen()
        {

        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _messageDialog = Container.Resolve<IMessageDialog>();
            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _shopService = Container.Resolve<ShopService>();
            _userService = Container.Resolve<IUserService>();
            // On recreation the saved flag is used; otherwise the intent extra is used. A missing
            // value means false.
            if (bundle != null)
                _selectForCheckOut = bundle.GetBoolean("selectForCheckOut", false);
            else
                _selectForCheckOut = Intent.GetBooleanExtra("selectForCheckOut", false);

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.us_address_screen);
            ViewDidLoad();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutBoolean("selectForCheckOut", _selectForCheckOut);
        }

        public void ViewDidLoad()
        {
            if (_selectForCheckOut)
                Title = Lang.Get(LangKey.SelectUsAddress);
            else
                Title = Lang.Get(LangKey.UsAddress);

            InitializeViewControls();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Loading on every resume covers both the first display and the return from
            // UsAddAddressScreen.
            LoadList();
        }

        private void InitializeViewControls()
        {
            _addressListView = FindViewById<ListView>(this.GetId("UsAddressScreenAddressListView"));
            _addressListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(HandleItemClick);
            _addressListView.ItemLongClick += new EventHandler<AdapterView.ItemLongClickEventArgs>(HandleItemLongClick);

            _addAddressButton = FindViewById<Button>(this.GetId("UsAddressScreenAddAddressButton"));
            _addAddressButton.Text = Lang.Get(LangKey.AddUsAddress);
            _addAddressButton.Click += delegate
            {
                var intent = new Intent(this, typeof(UsAddAddressScreen));
                StartActivity(intent);
            };
        }

        private void LoadList()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PleaseWait));
            // In checkout mode this sends the last cart restaurant's ID, so
            // SessionService.LastCartRestaurant must be set; otherwise it sends null.
            _shopService.GetUsAddressList(_userService.SessionToken, _selectForCheckOut ? SessionService.LastCartRestaurant.ID : (int?)null, HandleGetUsAddressListCompleted);
        }

        private void HandleItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // A tap before the first load finishes is ignored, because no adapter exists yet.
            // After that, the adapter handles the row and may raise TableRowSelected.
            if (_addressAdapter != null)
                _addressAdapter.RowButtonClick(e.Position);
        }

        private void HandleItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            // Reads from _addressList, which is the list the current adapter was built from, so
            // positions match the rows shown.
            var address = _addressList[e.Position];

            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle(EnumHelper.AddressTypeToString(address.AddressType));
            builder.SetItems(new[] { Lang.Get(LangKey.ChangeAddress), Lang.Get(LangKey.DeleteUsAddress) }, delegate(object d, DialogClickEventArgs innerE)
            {
                var dialogInterface = (IDialogInterface)d;
                dialogInterface.Dismiss();

                // Only the delete entry acts, and it deletes the address captured when the
                // menu was opened.
                if (innerE.Which == 1)
                {
                    _waitingDialog.Show(this, Lang.Get(LangKey.DeleteUsAddressProcessingMessage));
                    _shopService.DeleteUsAddress(_userService.SessionToken, address.ID, HandleDeleteUsAddressCompleted);
                }
            });

            var dialog = builder.Create();
            dialog.Show();
        }

        private void HandleGetUsAddressListCompleted(RestResponse<UsAddressListResponse> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();
                if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // A new adapter is built on each load, and the row handler is attached to that
                    // new adapter.
                    _addressList = new List<UsAddressDTO>(response.Data.Addresses);
                    _addressAdapter = new UsAddressAdapter(this, _addressList, _selectForCheckOut);
                    _addressAdapter.TableRowSelected += HandleTableRowSelected;
                    _addressListView.Adapter = _addressAdapter;
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        private void HandleDeleteUsAddressCompleted(RestResponse<BaseResponse> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();
                if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // After a successful delete, the list is fetched again rather than having the
                    // row removed locally.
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
            if (_selectForCheckOut)
            {
                var address = (UsAddressDTO)data;
                // Only an address marked IsValid opens checkout, with the delivery type and the
                // address ID as extras. Otherwise a warning is shown and the screen stays open.
                if (address.IsValid)
                {
                    Intent i = new Intent(this, typeof(CheckoutScreen));
                    i.PutExtra("deliveryType", (int)DeliveryType.UsDelivery);
                    i.PutExtra("addressID", address.ID);
                    StartActivity(i);
                }
                else
                    _messageDialog.Show(this, Lang.Get(LangKey.Warning), Lang.Get(LangKey.CantSelectUsAddressMessage), Lang.Get(LangKey.Ok));
            }
        }
    }
}
