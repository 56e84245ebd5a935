/*
 * Shows one past order's status, order method and items with text from Lang, and lets the user
 * place the order again. The constructor stores the injected services and the order, then fills
 * the controls. A re-order click shows a waiting dialog and calls the shop service. Its callback
 * hides the dialog on the main thread and, on success, saves the returned restaurant, order method
 * and cart token before opening the cart page.
 */
using Magnet.Mobile.DTO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PastOrderDetailPage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private Services.ShopService _shopService;
        private Services.CompanyService _companyService;
        private Services.IUserService _userService;
        private Services.ISessionService _sessionService;

        /// <summary>
        /// InitializeViewControls reads this order right away, so it must not be null.
        /// </summary>
        private OrderListDTO _order;

        public PastOrderDetailPage(
            IWaitingDialog waitingDialog, 
            IMessageDialog messageDialog, 
            Services.ShopService shopService,
            Services.CompanyService companyService,
            Services.IUserService userService,
            Services.ISessionService sessionService,
            OrderListDTO order)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;
            _order = order;

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            this.Title = Lang.Get(LangKey.ORDER_DETAIL);

            ProductsLabel.Text = Lang.Get(LangKey.PRODUCTS);
            DeliveryTypeTitleLabel.Text = Lang.Get(LangKey.ORDER_METHOD);
            OrderStatusTitleLabel.Text = Lang.Get(LangKey.ORDER_STATUS);

            // Only statuses 1, 2 and 3 set text; any other value leaves OrderStatusLabel as the
            // XAML set it.
            switch (_order.Status)
            {
                case 2:
                    OrderStatusLabel.Text = Lang.Get(LangKey.ACCEPTED);
                    break;

                case 3:
                    OrderStatusLabel.Text = Lang.Get(LangKey.REJECTED);
                    break;

                case 1:
                    OrderStatusLabel.Text = Lang.Get(LangKey.PENDING);
                    break;
            }

            // An order method not listed here leaves DeliveryTypeLabel unchanged.
            switch (_order.DeliveryType)
            {
                case Mobile.DTO.OrderMethod.Delivery:
                    DeliveryTypeLabel.Text = Lang.Get(LangKey.ORDER_METHOD_DELIVERY);
                    break;
                case Mobile.DTO.OrderMethod.Pickup:
                    DeliveryTypeLabel.Text = Lang.Get(LangKey.ORDER_METHOD_PICKUP);
                    break;
                case Mobile.DTO.OrderMethod.EatIn:
                    DeliveryTypeLabel.Text = Lang.Get(LangKey.ORDER_METHOD_EATIN);
                    break;
                case Mobile.DTO.OrderMethod.TableOrder:
                    DeliveryTypeLabel.Text = Lang.Get(LangKey.ORDER_METHOD_TABLEORDER);
                    break;
            }

            ProductsListView.ItemsSource = _order.Items;
            ProductsListView.ItemSelected += ProductsListView_ItemSelected;

            ReOrderButton.Text = Lang.Get(LangKey.RE_ORDER);
            ReOrderButton.Clicked += (d, e) =>
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
                // Sends the order ID and its OrderMethod cast to int, not DeliveryType; the result
                // arrives in HandleReOrderCompleted.
                _shopService.ReOrder(_order.ID, (int)_order.OrderMethod, HandleReOrderCompleted);
            };
        }

        void ProductsListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null raises ItemSelected again with a null item, and this
            // check ignores that second call, so tapping a row never leaves it selected.
            if (e.SelectedItem != null)
            {
                ProductsListView.SelectedItem = null;
            }
        }

        private void HandleReOrderCompleted(RestResponse<ReOrderResponse> response)
        {
            // The callback may run off the UI thread, and dialog and navigation calls need the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // Success needs a completed request, a body and ErrorCode 0; otherwise
                // ShowErrorMessage receives response.Data, which may be null.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // The restaurant, order method and cart token are saved before CartPage is
                    // resolved and pushed.
                    _sessionService.LastCartRestaurant = response.Data.Restaurant;
                    _sessionService.LastOrderMethod = response.Data.OrderMethod;
                    _userService.CartToken = response.Data.CartToken;

                    Navigation.PushAsync(Container.Resolve<CartPage>());
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}
