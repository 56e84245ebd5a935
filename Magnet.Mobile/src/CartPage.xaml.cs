/*
 * Shows the shopping cart and lets the user change item quantities, remove items and go on to
 * checkout. Every load and every change goes through ShopService with a callback. Each callback
 * moves back to the main thread, hides the waiting dialog and, on success, calls LoadCart again,
 * so the list and totals are always redrawn from a fresh server response. The fetched cart is kept
 * in _cart, which UpdateViewControls reads, and its item count is shared through CartService and
 * MessagingCenter. OnAppearing starts a load only when the user service holds a cart token.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Unity.Resolution;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartPage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;

        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;

        /// <summary>
        /// Null until HandleGetCartCompleted stores a successful response; UpdateViewControls reads
        /// it, so it must only run after that.
        /// </summary>
        private CartListResponse _cart;

        public CartPage(IWaitingDialog waitingDialog,
                          IMessageDialog messageDialog,
                          ShopService shopService,
                          CompanyService companyService,
                          IUserService userService,
                          ISessionService sessionService

        ) {
            InitializeComponent();

            this._waitingDialog = waitingDialog;
            this._messageDialog = messageDialog;
            this._shopService = shopService;
            this._companyService = companyService;
            this._userService = userService;
            this._sessionService = sessionService;

            // Runs after InitializeComponent because it sets text and handlers on the controls
            // created from XAML.
            InitializeViewControls();
        }

        private void InitializeViewControls() {
            Title = Lang.Get(LangKey.MY_CART);
            CartListView.ItemSelected += CartListView_ItemSelected;
            EmptyCartLabel.Text = Lang.Get(LangKey.CART_IS_EMPTY);

            SubTotalTitleLabel.Text = Lang.Get(LangKey.SUB_TOTAL);

            DiscountTitleLabel.Text = Lang.Get(LangKey.DISCOUNT);

            TaxTitleLabel.Text = Lang.Get(LangKey.TAX);

            TotalTitleLabel.Text = Lang.Get(LangKey.TOTAL);

            ApproveOrderButton.Text = Lang.Get(LangKey.CONFIRM_CART);
            // The handler is attached once here, but the order method and session token are read
            // at click time, so later changes in the session take effect without rebuilding the
            // page.
            ApproveOrderButton.Clicked += (d, e) =>
            {
                // Without a session token the user is sent to sign in first, except for table
                // orders, which go straight to checkout.
                if (String.IsNullOrWhiteSpace(_userService.SessionToken) && _sessionService.LastOrderMethod != OrderMethod.TableOrder)
                {
                    Navigation.PushModalAsync(ScreenHelper.GetAccountLandingPage(), true);
                    return;
                }

                // Delivery needs an address first, so it opens AddressesPage in checkout-selection
                // mode. The other listed methods skip address choice and open CheckoutPage with
                // addressID 0. Any other order method matches no case and nothing happens.
                switch (_sessionService.LastOrderMethod)
                {
                    case OrderMethod.Delivery:
                        {
                            var addressesPage = Container.Resolve<AddressesPage>(new ParameterOverride("selectForCheckout", true));
                            Navigation.PushAsync(addressesPage, true);
                            
                            break;
                        }
                    case OrderMethod.Pickup:
                    case OrderMethod.EatIn:
                    case OrderMethod.TableOrder:
                        {
                            var checkoutPage = Container.Resolve<CheckoutPage>(new ParameterOverride("addressID", 0));
                            Navigation.PushAsync(checkoutPage, true);
                            break;
                        }

                }
            };
        }


        /// <summary>
        /// Fills the totals footer from _cart. When the cart has no items it only shows the
        /// empty-cart layout and hides the list and footer, leaving the old label text untouched.
        /// </summary>
        private void UpdateViewControls() {

            if (_cart.CartItems.Count > 0) {
                CartListView.ItemsSource = _cart.CartItems;

                SubTotalLabel.Text = $"{CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _cart.SubTotal)}";

                // Any nonzero discount, positive or negative, shows the discount row.
                if (_cart.Discount != 0) {
                    DiscountFlexLayout.IsVisible = true;
                    DiscountLabel.Text = $"{CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _cart.Discount)}";
                }
                else {
                    DiscountFlexLayout.IsVisible = false;
                }

                // With a positive rate, the title includes the rate through TAX_FORMAT and the
                // amount is shown, tagged as included when IsIncluded is set. Otherwise the title
                // is reset to the plain label, because an earlier load may have left the formatted
                // title in place, and only the included note is shown.
                if (_cart.Tax.Rate > 0) {
                    TaxTitleLabel.Text = String.Format(Lang.Get(LangKey.TAX_FORMAT), _cart.Tax.Rate);
                    TaxLabel.Text = $"{CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _cart.Tax.Tax)}";

                    if (_cart.Tax.IsIncluded) {
                        TaxLabel.Text += String.Format(" ({0})", Lang.Get(LangKey.TAX_INCLUDED));
                    }
                } else {
                    TaxTitleLabel.Text = Lang.Get(LangKey.TAX);
                    TaxLabel.Text = String.Format("({0})", Lang.Get(LangKey.TAX_INCLUDED));
                }

                TotalLabel.Text = $"{CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _cart.Total)}";
            }
            else {
                EmptyCartFlexLayout.IsVisible = true;
                CartListView.IsVisible = false;
                FooterStackLayout.IsVisible = false;
            }
        }

        private void CartListView_ItemSelected(object sender, SelectedItemChangedEventArgs e) {
            if (e.SelectedItem != null) {
                CartItemDTO cartItem = (CartItemDTO)e.SelectedItem;
                // Items with a ParentID get no action sheet, so only top-level lines can be
                // changed.
                if (cartItem.ParentID != null) {
                    return;
                }
                
                DisplayActionSheet(cartItem.Name, Lang.Get(LangKey.CANCEL), null,
                                   new string[] { Lang.Get(LangKey.INCREASE_QUANTITY),
                                                  Lang.Get(LangKey.DECREASE_QUANTITY),
                                                  Lang.Get(LangKey.REMOVE) }
                ).ContinueWith(action => {
                    if(action.Status == TaskStatus.RanToCompletion) {
                        Device.BeginInvokeOnMainThread(() => {
                            if (action.Result == Lang.Get(LangKey.INCREASE_QUANTITY)) {
                               HandleCartItemAction(cartItem, 0);
                            }
                            else if (action.Result == Lang.Get(LangKey.DECREASE_QUANTITY)) {
                               HandleCartItemAction(cartItem, 1);
                            }
                            else if (action.Result == Lang.Get(LangKey.REMOVE)) {
                               HandleCartItemAction(cartItem, 2);
                            }
                        });
                    }
                });
            }
        }

        /// <summary>
        /// A buttonIndex of 0 increases the quantity, 1 decreases it and 2 removes the item; any
        /// other value does nothing.
        /// </summary>
        private void HandleCartItemAction(CartItemDTO cartItem, int buttonIndex) {
            // Clearing the selection lets the same row raise ItemSelected again on the next tap.
            CartListView.SelectedItem = null;

            if (buttonIndex == 0) {
                // An increase is refused when the quantity is exactly 20, and a decrease when it
                // is exactly 1. For example, quantity 5 is sent as 6 or 4, converted to a byte.
                if (cartItem.Quantity == 20) {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.MAX_ITEM_COUNT_WARNING), Lang.Get(LangKey.OK));
                    return;
                }

                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                _shopService.UpdateCart(cartItem.ID, cartItem.ProductID, Convert.ToByte(cartItem.Quantity + 1), HandleUpdateCartCompleted);
            }
            else if (buttonIndex == 1) {
                if (cartItem.Quantity == 1) {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.MIN_ITEM_COUNT_WARNING), Lang.Get(LangKey.OK));
                    return;
                }

                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                _shopService.UpdateCart(cartItem.ID, cartItem.ProductID, Convert.ToByte(cartItem.Quantity - 1), HandleUpdateCartCompleted);
            }
            else if (buttonIndex == 2) {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                _shopService.RemoveFromCart(cartItem.ID, HandleRemoveFromCartCompleted);
            }
        }

        /// <summary>
        /// On success the whole cart is reloaded rather than patched, so totals and counts come
        /// from the server. On failure, response.Data, which may be null here, is handed to
        /// ShopService to show the error.
        /// </summary>
        private void HandleUpdateCartCompleted(RestResponse<CartResponse> response) {

            Device.BeginInvokeOnMainThread(() => {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
                    LoadCart();
                }  
                else {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        /// <summary>
        /// Handles the remove call the same way HandleUpdateCartCompleted handles an update.
        /// </summary>
        private void HandleRemoveFromCartCompleted(RestResponse<CartResponse> response) {

            Device.BeginInvokeOnMainThread(() => {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
                    LoadCart();
                }
                else {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        protected override void OnAppearing() {

            // Without a cart token no request is made, and the empty state is shown directly.
            if(!String.IsNullOrEmpty(_userService.CartToken)) {
                LoadCart();
            } else {
                EmptyCartFlexLayout.IsVisible = true;
                CartListView.IsVisible = false;
                FooterStackLayout.IsVisible = false;
            }

            base.OnAppearing();
        }

        /// <summary>
        /// The waiting dialog shown here is hidden in HandleGetCartCompleted on both success and
        /// failure.
        /// </summary>
        private void LoadCart() {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            _shopService.GetCartList(null, null, HandleGetCartCompleted);
        }

        private void HandleGetCartCompleted(RestResponse<CartListResponse> response) {
            Device.BeginInvokeOnMainThread(() => {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
                    _cart = response.Data;
                    // The count is stored in CartService.LAST_CART_ITEM_COUNT and broadcast under
                    // MESSAGE_CART_ITEM_COUNT_UPDATED, with this page as the ContentPage sender.
                    CartService.LAST_CART_ITEM_COUNT = _cart.CartItemCount;

                    MessagingCenter.Send<ContentPage, int>(this, CartService.MESSAGE_CART_ITEM_COUNT_UPDATED, _cart.CartItemCount);
                    // All layouts are made visible first; UpdateViewControls then hides the list
                    // and footer again if the cart has no items.
                    MainFlexLayout.IsVisible = true;
                    EmptyCartFlexLayout.IsVisible = false;
                    CartListView.IsVisible = true;
                    FooterStackLayout.IsVisible = true;
                    UpdateViewControls();
                }
                else {
                    // On failure the whole main layout is hidden, so no earlier cart data stays on
                    // screen.
                    MainFlexLayout.IsVisible = false;
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}
