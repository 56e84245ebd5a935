using System;
using System.Collections.Generic;
using System.Linq;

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
    /// One product, read by the "productID" extra: its image, name, description, a spinner for
    /// its size and for each option, the quantity and the total price. Add to cart sends the
    /// product with its choices to the last cart restaurant and order method and goes back.
    /// </summary>
    [Activity]
    public class OrderScreen : BaseScreen
    {
        /// <summary>
        /// The highest quantity of one line, here and on CartScreen.
        /// </summary>
        public const int MaxQuantity = 20;

        private int _productID;

        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private IUserService _userService;
        private IJsonHelper _jsonHelper;

        private ProductDetailDTO _productDetail;
        private ProductSizeDTO _selectedProductSize;
        // An option and its spinner share their index in these two lists.
        private List<ProductOptionListDTO> _productOptions = new List<ProductOptionListDTO>();
        private List<Spinner> _optionSpinners = new List<Spinner>();

        private LinearLayout _mainLinearLayout;
        private WebImageView _productWebImageView;
        private TextView _nameTextView;
        private TextView _shortDescriptionTextView;
        private Spinner _quantitySpinner;
        private TextView _totalPriceTextView;
        private Button _addToCartButton;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _messageDialog = Container.Resolve<IMessageDialog>();
            _shopService = Container.Resolve<ShopService>();
            _userService = Container.Resolve<IUserService>();
            _jsonHelper = Container.Resolve<IJsonHelper>();

            _productID = Intent.GetIntExtra("productID", 0);

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.order_screen);

            ViewDidLoad();
        }

        /// <summary>
        /// The product is loaded once here, not on resume, so coming back from the option list
        /// keeps the choices made.
        /// </summary>
        public void ViewDidLoad() {
            Title = Lang.Get(LangKey.PRODUCT_DETAIL);
            InitializeViewControls();
            LoadProductDetail();
        }

        private void InitializeViewControls() {
            _mainLinearLayout = FindViewById<LinearLayout>(Resource.Id.OrderScreenMainLinearLayout);
            _productWebImageView = FindViewById<WebImageView>(Resource.Id.OrderScreenProductWebImageView);
            _nameTextView = FindViewById<TextView>(Resource.Id.OrderScreenNameTextView);
            _shortDescriptionTextView = FindViewById<TextView>(Resource.Id.OrderScreenShortDescriptionTextView);

            // Only 1 to MaxQuantity can be chosen, so the quantity is never below one.
            _quantitySpinner = FindViewById<Spinner>(Resource.Id.OrderScreenQuantitySpinner);
            SetSpinnerItems(_quantitySpinner, Enumerable.Range(1, MaxQuantity).Select(x => x.ToString()).ToArray());

            FindViewById<TextView>(Resource.Id.OrderScreenTotalPriceTitleTextView).Text = Lang.Get(LangKey.TOTAL_PRICE);
            _totalPriceTextView = FindViewById<TextView>(Resource.Id.OrderScreenTotalPriceTextView);

            _addToCartButton = FindViewById<Button>(Resource.Id.OrderScreenAddToCartButton);
            _addToCartButton.Text = Lang.Get(LangKey.ADD_TO_CART);
            _addToCartButton.Click += (sender, e) => AddToCart();
        }

        /// <summary>
        /// Builds the size spinner (when the product has sizes) and one spinner per option: the
        /// options of every size are built up front and UpdateTotalPrice shows those of the chosen
        /// size only. A single-select spinner lists the values after the option's name, which
        /// stands for no choice; a multi-select spinner opens MultiSelectOptionScreen.
        /// </summary>
        private void UpdateViewControls() {
            _nameTextView.Text = _productDetail.Name;
            _shortDescriptionTextView.Text = _productDetail.ShortDescription;
            if (_productDetail.Images != null && _productDetail.Images.Count > 0) {
                _productWebImageView.DownloadImage(_productDetail.Images[0].Url);
            } else {
                _productWebImageView.Visibility = ViewStates.Gone;
            }

            Spinner sizeSpinner = null;
            if (_productDetail.Sizes != null && _productDetail.Sizes.Count > 0) {
                sizeSpinner = AddSpinner(new[] { Lang.Get(LangKey.PRODUCT_SIZE) }.Concat(_productDetail.Sizes.Select(x => String.Format("{0} [{1}]", x.Name, CurrencyHelper.GetFormatted(SessionService.Company.Currency, x.Price)))).ToArray());
                sizeSpinner.ItemSelected += (sender, e) => {
                    _selectedProductSize = e.Position > 0 ? _productDetail.Sizes[e.Position - 1] : null;
                    UpdateTotalPrice();
                };

                foreach (var productSize in _productDetail.Sizes) {
                    productSize.Options?.ForEach(x => _productOptions.Add(new ProductOptionListDTO { ProductSizeID = productSize.ID, ProductOption = x, SelectedOptionValues = new List<int>() }));
                }
            }
            _productDetail.Options?.ForEach(x => _productOptions.Add(new ProductOptionListDTO { ProductOption = x, SelectedOptionValues = new List<int>() }));

            for (int i = 0; i < _productOptions.Count; i++) {
                var productOption = _productOptions[i];
                // The request code tells OnActivityResult which option came back.
                int requestCode = i;
                Spinner spinner;
                if (productOption.ProductOption.IsMultiSelect) {
                    spinner = AddSpinner(productOption.ProductOption.Name);
                    spinner.Touch += delegate (object sender, View.TouchEventArgs e) {
                        if (e.Event.Action == MotionEventActions.Up) {
                            var intent = new Intent(this, typeof(MultiSelectOptionScreen));
                            intent.PutExtra(MultiSelectOptionScreen.MultiSelectOptionExtraName, _jsonHelper.SerializeObject(productOption));
                            StartActivityForResult(intent, requestCode);
                        }
                    };
                } else {
                    spinner = AddSpinner(new[] { productOption.ProductOption.Name }.Concat(productOption.ProductOption.Values.Select(GetOptionValueText)).ToArray());
                    spinner.ItemSelected += (sender, e) => {
                        productOption.SelectedOptionValues.Clear();
                        if (e.Position > 0) {
                            productOption.SelectedOptionValues.Add(productOption.ProductOption.Values[e.Position - 1].ID);
                        }
                        UpdateTotalPrice();
                    };
                }
                _optionSpinners.Add(spinner);
            }

            // The default size starts chosen.
            var defaultProductSize = _productDetail.Sizes?.FirstOrDefault(x => x.IsDefault);
            if (defaultProductSize != null) {
                _selectedProductSize = defaultProductSize;
                sizeSpinner.SetSelection(_productDetail.Sizes.IndexOf(defaultProductSize) + 1);
            }

            _quantitySpinner.ItemSelected += (sender, e) => UpdateTotalPrice();
            _addToCartButton.Visibility = SessionService.LastCartRestaurant.IsOrderingEnabled ? ViewStates.Visible : ViewStates.Gone;

            UpdateTotalPrice();
        }

        /// <summary>
        /// The size's price, or the product's without one, plus the chosen values' prices, times
        /// the quantity. Options of a size other than the chosen one are hidden and not counted.
        /// </summary>
        private void UpdateTotalPrice() {
            decimal totalPrice = _selectedProductSize != null ? _selectedProductSize.Price : _productDetail.Price;

            for (int i = 0; i < _productOptions.Count; i++) {
                var productOption = _productOptions[i];
                bool isShown = productOption.ProductSizeID == null || productOption.ProductSizeID == _selectedProductSize?.ID;
                _optionSpinners[i].Visibility = isShown ? ViewStates.Visible : ViewStates.Gone;
                if (isShown) {
                    totalPrice += productOption.ProductOption.Values.Where(x => productOption.SelectedOptionValues.Contains(x.ID)).Sum(x => x.Price);
                }
            }

            totalPrice *= _quantitySpinner.SelectedItemPosition + 1;
            _totalPriceTextView.Text = CurrencyHelper.GetFormatted(SessionService.Company.Currency, totalPrice);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == (Result)MultiSelectOptionScreen.MultiSelectOptionResultCode) {
                var productOption = _productOptions[requestCode];
                productOption.SelectedOptionValues = _jsonHelper.DeserializeObject<ProductOptionListDTO>(data.GetStringExtra(MultiSelectOptionScreen.MultiSelectOptionExtraName)).SelectedOptionValues;

                // The spinner shows the chosen values, or the option's name when there are none.
                var names = productOption.ProductOption.Values.Where(x => productOption.SelectedOptionValues.Contains(x.ID)).Select(x => x.Name).ToList();
                SetSpinnerItems(_optionSpinners[requestCode], names.Count > 0 ? String.Join(" / ", names) : productOption.ProductOption.Name);
                UpdateTotalPrice();
            }
        }

        /// <summary>
        /// A size must be chosen when the product has sizes, each single-select option of the
        /// shown ones needs a value and each multi-select option MinSelected to MaxSelected values
        /// (both 0: any number). Options of another size are neither checked nor sent.
        /// </summary>
        private void AddToCart() {
            if (_productDetail.Sizes != null && _productDetail.Sizes.Count > 0 && _selectedProductSize == null) {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.SELECT_PRODUCT_SIZE), Lang.Get(LangKey.OK));
                return;
            }

            var cartItem = new AddToCartCartItemDTO {
                ProductID = _productDetail.ID,
                ProductSizeID = _selectedProductSize?.ID,
                Quantity = _quantitySpinner.SelectedItemPosition + 1,
                Options = new List<AddToCartCartItemOptionDTO>()
            };

            foreach (var productOption in _productOptions) {
                if (productOption.ProductSizeID != null && productOption.ProductSizeID != _selectedProductSize.ID) {
                    continue;
                }

                ProductOptionDTO option = productOption.ProductOption;
                int count = productOption.SelectedOptionValues.Count;
                bool isValid = option.IsMultiSelect
                    ? (option.MinSelected == 0 && option.MaxSelected == 0) || (count >= option.MinSelected && count <= option.MaxSelected)
                    : count > 0;
                if (!isValid) {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.SELECT_PRODUCT_OPTION_FORMAT), option.Name), Lang.Get(LangKey.OK));
                    return;
                }

                cartItem.Options.AddRange(productOption.SelectedOptionValues.Select(x => new AddToCartCartItemOptionDTO { ProductOptionID = option.ID, OptionValueID = x }));
            }

            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
            _shopService.AddToCart(SessionService.LastCartRestaurant.ID, SessionService.LastOrderMethod, new List<AddToCartCartItemDTO> { cartItem }, HandleAddToCartCompleted);
        }

        private void LoadProductDetail() {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            _shopService.GetProductDetail(SessionService.LastCartRestaurant.ID, _productID, HandleGetProductDetailCompleted);
        }

        private void HandleGetProductDetailCompleted(RestResponse<ProductDetailResponse> response) {
            // The callback may arrive off the UI thread; view and dialog work is moved onto it.
            RunOnUiThread(() => {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
                    _productDetail = response.Data.ProductDetail;
                    UpdateViewControls();
                } else {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        /// <summary>
        /// The first add starts the cart, so its token is kept; the cart icons follow the new
        /// count, and the screen closes.
        /// </summary>
        private void HandleAddToCartCompleted(RestResponse<CartResponse> response) {
            RunOnUiThread(() => {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
                    _userService.CartToken = response.Data.CartToken;
                    Container.Resolve<CartService>().UpdateCartText(response.Data.CartItemCount.ToString());
                    Finish();
                } else {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        /// <summary>
        /// Adds a spinner (layout spinner_dropdown) with the given items below the product's texts.
        /// </summary>
        private Spinner AddSpinner(params string[] items) {
            var spinner = (Spinner)LayoutInflater.Inflate(Resource.Layout.spinner_dropdown, _mainLinearLayout, false);
            SetSpinnerItems(spinner, items);
            _mainLinearLayout.AddView(spinner);
            return spinner;
        }

        private void SetSpinnerItems(Spinner spinner, params string[] items) {
            var adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, items);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = adapter;
        }

        /// <summary>
        /// A value's name, with its surcharge when it has one, e.g. "Cheese [+1.50 $]".
        /// </summary>
        public static string GetOptionValueText(ProductOptionValueDTO value) {
            if (value.Price > 0) {
                return String.Format("{0} [+{1}]", value.Name, CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, value.Price));
            }
            return value.Name;
        }
    }
}
