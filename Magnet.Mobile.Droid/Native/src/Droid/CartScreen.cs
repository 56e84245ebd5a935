using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// The cart: its lines with their quantities, the totals the server gives, emptying it, and on
    /// to checkout. A tapped line offers to raise or lower its quantity or to remove it.
    /// </summary>
    [Activity]
    public class CartScreen : BaseScreen
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private IUserService _userService;

        private CartListResponse _cart;
        private CartAdapter _cartAdapter;

        private TextView _emptyTextView;
        private LinearLayout _mainLinearLayout;
        private ListView _cartListView;
        private TextView _subTotalTextView;
        private TextView _discountTitleTextView;
        private TextView _discountTextView;
        private TextView _taxTitleTextView;
        private TextView _taxTextView;
        private TextView _totalTextView;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _messageDialog = Container.Resolve<IMessageDialog>();
            _shopService = Container.Resolve<ShopService>();
            _userService = Container.Resolve<IUserService>();

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.cart_screen);

            ViewDidLoad();
        }

        public void ViewDidLoad() {
            Title = Lang.Get(LangKey.MY_CART);
            InitializeViewControls();
        }

        /// <summary>
        /// Reloads on every resume, so a cart changed or ordered on a later screen shows as it is
        /// now.
        /// </summary>
        protected override void OnResume() {
            base.OnResume();

            // Without a cart token there is no cart to ask for, so the empty view shows at once.
            if (String.IsNullOrEmpty(_userService.CartToken)) {
                _cart = null;
                UpdateViewControls();
            } else {
                LoadCart();
            }
        }

        private void InitializeViewControls() {
            _emptyTextView = FindViewById<TextView>(Resource.Id.CartScreenEmptyTextView);
            _emptyTextView.Text = Lang.Get(LangKey.CART_IS_EMPTY);
            _mainLinearLayout = FindViewById<LinearLayout>(Resource.Id.CartScreenMainLinearLayout);

            _cartListView = FindViewById<ListView>(Resource.Id.CartScreenCartListView);
            _cartListView.ItemClick += (sender, e) => _cartAdapter.RowButtonClick(e.Position);

            FindViewById<TextView>(Resource.Id.CartScreenSubTotalTitleTextView).Text = Lang.Get(LangKey.SUB_TOTAL);
            _subTotalTextView = FindViewById<TextView>(Resource.Id.CartScreenSubTotalTextView);
            _discountTitleTextView = FindViewById<TextView>(Resource.Id.CartScreenDiscountTitleTextView);
            _discountTitleTextView.Text = Lang.Get(LangKey.DISCOUNT);
            _discountTextView = FindViewById<TextView>(Resource.Id.CartScreenDiscountTextView);
            _taxTitleTextView = FindViewById<TextView>(Resource.Id.CartScreenTaxTitleTextView);
            _taxTextView = FindViewById<TextView>(Resource.Id.CartScreenTaxTextView);
            FindViewById<TextView>(Resource.Id.CartScreenTotalTitleTextView).Text = Lang.Get(LangKey.TOTAL);
            _totalTextView = FindViewById<TextView>(Resource.Id.CartScreenTotalTextView);

            var clearButton = FindViewById<Button>(Resource.Id.CartScreenClearButton);
            clearButton.Text = Lang.Get(LangKey.DELETE);
            clearButton.Click += (sender, e) => {
                _messageDialog.Confirm(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.EMPTY_CART_CONFIRMATION), Lang.Get(LangKey.YES), Lang.Get(LangKey.NO), () => {
                    // The app empties a cart as it does on a change of branch: the cart token is
                    // dropped, and the next add to cart starts a new cart.
                    _userService.CartToken = null;
                    Container.Resolve<CartService>().UpdateCartText(null);
                    _cart = null;
                    UpdateViewControls();
                }, null);
            };

            var checkOutButton = FindViewById<Button>(Resource.Id.CartScreenCheckOutButton);
            checkOutButton.Text = Lang.Get(LangKey.CONFIRM_CART);
            checkOutButton.Click += (sender, e) => CheckOut();
        }

        /// <summary>
        /// With no cart or no lines only the empty text shows; otherwise the lines and the totals
        /// as the server computed them.
        /// </summary>
        private void UpdateViewControls() {
            bool isEmpty = _cart == null || _cart.CartItems.Count == 0;
            _emptyTextView.Visibility = isEmpty ? ViewStates.Visible : ViewStates.Gone;
            _mainLinearLayout.Visibility = isEmpty ? ViewStates.Gone : ViewStates.Visible;
            if (isEmpty) {
                return;
            }

            _cartAdapter = new CartAdapter(this, _cart.CartItems);
            _cartAdapter.TableRowSelected += HandleTableRowSelected;
            _cartListView.Adapter = _cartAdapter;

            CurrencyDTO currency = SessionService.Company.Currency;
            _subTotalTextView.Text = CurrencyHelper.GetFormatted(currency, _cart.SubTotal);

            // The discount shows only when there is one.
            ViewStates discountVisibility = _cart.Discount != 0 ? ViewStates.Visible : ViewStates.Gone;
            _discountTitleTextView.Visibility = discountVisibility;
            _discountTextView.Visibility = discountVisibility;
            _discountTextView.Text = CurrencyHelper.GetFormatted(currency, _cart.Discount);

            // A tax rate puts the rate in the title and shows the amount, marked when it is
            // included in the prices; with no rate only the included note shows.
            if (_cart.Tax.Rate > 0) {
                _taxTitleTextView.Text = String.Format(Lang.Get(LangKey.TAX_FORMAT), _cart.Tax.Rate);
                _taxTextView.Text = CurrencyHelper.GetFormatted(currency, _cart.Tax.Tax);
                if (_cart.Tax.IsIncluded) {
                    _taxTextView.Text += String.Format(" ({0})", Lang.Get(LangKey.TAX_INCLUDED));
                }
            } else {
                _taxTitleTextView.Text = Lang.Get(LangKey.TAX);
                _taxTextView.Text = String.Format("({0})", Lang.Get(LangKey.TAX_INCLUDED));
            }

            _totalTextView.Text = CurrencyHelper.GetFormatted(currency, _cart.Total);
        }

        private void CheckOut() {
            // Without a session the user signs in first: CheckoutScreen reads the profile and orders
            // only with a session.
            if (String.IsNullOrWhiteSpace(_userService.SessionToken)) {
                StartActivity(new Intent(this, typeof(AccountLandingScreen)));
                return;
            }

            Intent intent;
            if (SessionService.LastOrderMethod == OrderMethod.Delivery) {
                // A delivery picks its address first; AddressScreen then goes on to checkout.
                intent = new Intent(this, typeof(AddressScreen));
                intent.PutExtra("selectForCheckOut", true);
            } else {
                // The other methods need no address, so checkout gets none (addressID 0).
                intent = new Intent(this, typeof(CheckoutScreen));
            }
            StartActivity(intent);
        }

        private void HandleTableRowSelected(object sender, int rowIndex, object data) {
            var cartItem = (CartItemDTO)data;
            // A combo's child line changes only with its main line.
            if (cartItem.ParentID != null) {
                return;
            }

            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(cartItem.Name);
            builder.SetItems(new string[] { Lang.Get(LangKey.INCREASE_QUANTITY), Lang.Get(LangKey.DECREASE_QUANTITY), Lang.Get(LangKey.REMOVE), Lang.Get(LangKey.CANCEL) }, (d, e) => {
                ((IDialogInterface)d).Dismiss();
                HandleCartItemAction(cartItem, e.Which);
            });
            builder.Create().Show();
        }

        /// <summary>
        /// 0 raises the quantity, 1 lowers it, 2 removes the line; 3 (cancel) does nothing. The
        /// quantity stays between 1 and OrderScreen.MaxQuantity; removing is its own action.
        /// </summary>
        private void HandleCartItemAction(CartItemDTO cartItem, int which) {
            if (which == 0) {
                if (cartItem.Quantity >= OrderScreen.MaxQuantity) {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.MAX_ITEM_COUNT_WARNING), Lang.Get(LangKey.OK));
                    return;
                }
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                _shopService.UpdateCart(cartItem.ID, cartItem.ProductID, Convert.ToByte(cartItem.Quantity + 1), HandleCartChangeCompleted);
            } else if (which == 1) {
                if (cartItem.Quantity <= 1) {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.MIN_ITEM_COUNT_WARNING), Lang.Get(LangKey.OK));
                    return;
                }
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                _shopService.UpdateCart(cartItem.ID, cartItem.ProductID, Convert.ToByte(cartItem.Quantity - 1), HandleCartChangeCompleted);
            } else if (which == 2) {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                _shopService.RemoveFromCart(cartItem.ID, HandleCartChangeCompleted);
            }
        }

        private void LoadCart() {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            _shopService.GetCartList(null, null, HandleGetCartListCompleted);
        }

        private void HandleGetCartListCompleted(RestResponse<CartListResponse> response) {
            // The callback may arrive off the UI thread; view and dialog work is moved onto it.
            RunOnUiThread(() => {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
                    _cart = response.Data;
                    // The cart icons of the other screens follow the count of this load.
                    Container.Resolve<CartService>().UpdateCartText(_cart.CartItemCount.ToString());
                    UpdateViewControls();
                } else {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        /// <summary>
        /// After a change the whole cart is loaded again, so the lines and totals are the server's.
        /// </summary>
        private void HandleCartChangeCompleted(RestResponse<CartResponse> response) {
            RunOnUiThread(() => {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
                    LoadCart();
                } else {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}
