/*
 * Shows the customer's saved addresses in one of two modes fixed at construction: picking a
 * delivery address for checkout, or managing addresses. Each time the page appears it shows a
 * waiting dialog and asks ShopService for the list. The callback then fills the list view, or
 * hides the layout and reports the error. In checkout mode a tapped address opens the checkout
 * page or explains why it cannot be used. Otherwise a tap offers deletion, and a successful delete
 * reloads the list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddressesPage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;
        /// <summary>
        /// Set only by the constructor. It chooses the title, the request scope and what a tap
        /// does.
        /// </summary>
        private bool _selectForCheckout = false;
        /// <summary>
        /// A copy of the data from the last successful load, replaced on each reload.
        /// </summary>
        private List<CustomerAddressDTO> _addressList;
        public bool SelectForCheckout { get { return _selectForCheckout; } }

        public AddressesPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService, bool selectForCheckout)
        {
            InitializeComponent();
            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;
            _selectForCheckout = selectForCheckout;
            InitializeViewControls();
        }

        protected override void OnAppearing()
        {
            // Reloading on every appearance refreshes the list after returning from the
            // add-address or checkout page.
            LoadList();
            base.OnAppearing();
        }

        private void InitializeViewControls()
        {
            if (_selectForCheckout)
            {
                Title = Lang.Get(LangKey.SELECT_ADDRESS);
            }
            else
            {
                Title = Lang.Get(LangKey.MY_ADDRESSES);
            }

            // Kept hidden until a load succeeds, so nothing is shown while the first request is
            // pending.
            MainFlexLayout.IsVisible = false;

            AddressListView.ItemSelected += AddressListView_ItemSelected;


            AddAddressButton.Text = Lang.Get(LangKey.ADD_NEW_ADDRESS);
            AddAddressButton.Clicked += (sender, e) =>
            {
                Navigation.PushAsync(ScreenHelper.GetAddAddressPage());
            };
        }

        private void LoadList()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            // In checkout mode this reads LastCartRestaurant.ID, so a cart restaurant must already
            // be set in the session. In manage mode null is passed, so the list is not tied to a
            // restaurant.
            _shopService.GetAddressList(_selectForCheckout ? _sessionService.LastCartRestaurant.ID : (int?)null, HandleGetAddressListCompleted);
        }

        private void HandleGetAddressListCompleted(RestResponse<BaseResponse<List<CustomerAddressDTO>>> response)
        {
            // The service callback may arrive off the UI thread, so all dialog and view changes
            // are marshalled to the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // Success needs a completed transport, a body, and ErrorCode 0. Any other outcome
                // hides the list and passes response.Data, possibly null, to the error display.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _addressList = new List<CustomerAddressDTO>(response.Data.Data);
                    AddressListView.ItemsSource = _addressList;

                    MainFlexLayout.IsVisible = true;
                }
                else
                {
                    MainFlexLayout.IsVisible = false;
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        private void HandleDeleteAddressCompleted(RestResponse<BaseResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // A successful delete triggers LoadList again, which shows its own waiting
                    // dialog.
                    LoadList();
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }



        private void AddressListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (_selectForCheckout && e.SelectedItem != null)
            {
                CustomerAddressDTO address = (CustomerAddressDTO)e.SelectedItem;
                // An address is usable only when all three checks pass.
                if (address.IsValid && address.IsValidMinAmount && address.IsValidHours)
                {
                    // The container builds CheckoutPage with its addressID constructor argument
                    // set to this address.
                    Navigation.PushAsync(Container.Resolve<CheckoutPage>(new Unity.Resolution.ParameterOverride("addressID", address.ID)));
                }
                else
                {
                    // Only one warning is shown, in priority order. For example, an address
                    // failing both the hours and minimum-amount checks reports only the hours
                    // problem.
                    if (!address.IsValidHours)
                    {
                        _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.ERROR_INVALID_DELIVERY_HOURS), Lang.Get(LangKey.OK));
                    }
                    else if (!address.IsValidMinAmount)
                    {
                        _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.ERROR_INVALID_DELIVERY_MIN_AMOUNT), Lang.Get(LangKey.OK));
                    }
                    else
                    {
                        _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.OUT_OF_DELIVERY_AREA), Lang.Get(LangKey.OK));
                    }
                }
            }
            else if (!_selectForCheckout && e.SelectedItem != null)
            {
                CustomerAddressDTO address = (CustomerAddressDTO)e.SelectedItem;
                // ContinueWith runs after the sheet closes, on a thread-pool thread, hence the
                // main-thread dispatch below.
                DisplayActionSheet(EnumHelper.AddressTypeToString(address.AddressType), Lang.Get(LangKey.CANCEL), null, Lang.Get(LangKey.DELETE)).ContinueWith(action =>
                {
                    // A faulted or cancelled sheet task does nothing.
                    if (action.Status == TaskStatus.RanToCompletion)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // The chosen button is identified by comparing it with the same
                            // localized Delete text shown on the sheet.
                            if (action.Result == Lang.Get(LangKey.DELETE))
                            {
                                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                                _shopService.DeleteAddress(address.ID, HandleDeleteAddressCompleted);
                            }
                        });
                    }
                });
            }

            // Clearing the selection lets the same row be tapped again. It also raises
            // ItemSelected with a null item, which both branches above ignore.
            AddressListView.SelectedItem = null;
        }

        
    }
}
