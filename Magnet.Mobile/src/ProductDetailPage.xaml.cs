/*
 * Shows one product and lets the user add it to the cart. The page starts from the summary
 * ProductDTO it is given, and fetches the full detail the first time it appears. From that detail
 * it builds a size picker and one option button per option. A single-select value that points to
 * another product fetches that product and inserts its options as child options right after the
 * parent. Every quantity, size or option change reprices the item through UpdateTotalPrice.
 * AddToCart validates the choices, then sends one main cart item plus one child item per chosen
 * sub-product. _productOptions mirrors the order of the option buttons in
 * ProductDetailStackLayout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductDetailPage : ContentPage
    {
        /// <summary>
        /// Service references are only stored here and used by the handlers below; none are created
        /// or disposed by the page.
        /// </summary>
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private IUserService _userService;
        private ISessionService _sessionService;
        private CompanyService _companyService;
        /// <summary>
        /// Summary passed in by the caller; only its ID, name, description, ingredients, price and
        /// image are used before the detail arrives.
        /// </summary>
        private ProductDTO _product;
        /// <summary>
        /// Stays null until the first successful detail response, so OnAppearing uses it to decide
        /// whether loading is still needed.
        /// </summary>
        private ProductDetailDTO _productDetail;
        /// <summary>
        /// Kept between 1 and 20 by the plus and minus handlers, and multiplied into the price and
        /// sent as the quantity of every cart item.
        /// </summary>
        private int _quantity = 1;
        private ProductSizeDTO _selectedProductSize;
        /// <summary>
        /// Every option button on the page, in display order: options of every size first, then
        /// options shared by all sizes, with child options inserted after their parent.
        /// </summary>
        private List<ProductOptionItemDTO> _productOptions;
        private ProductSizeButton _productSizeButton;
        /// <summary>
        /// Parent option and chosen value whose sub-product detail is being fetched;
        /// UpdateOptionValueProduct reads it when the response arrives.
        /// </summary>
        private Tuple<ProductOptionItemDTO, ProductOptionValueDTO> _optionValueProduct;

        /// <summary>
        /// Only fills the static parts of the page; sizes, options and the add-to-cart footer wait
        /// for the detail request started in OnAppearing.
        /// </summary>
        public ProductDetailPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, IUserService userService, ISessionService sessionService, CompanyService companyService, ProductDTO product)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _userService = userService;
            _sessionService = sessionService;
            _companyService = companyService;
            _product = product;

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.PRODUCT_DETAIL);

            // The cart toolbar item is added only when the current restaurant offers at least one
            // order method; the same check later decides whether the add-to-cart footer is shown.
            if (_sessionService.LastCartRestaurant.OrderMethods.Count > 0)
            {
                ToolbarItems.Add(new ToolbarItem { Text = CartService.DEFAULT_TOOLBAR_CART_ITEM_TEXT });
            }

            NameLabel.Text = _product.Name;
            if (!String.IsNullOrEmpty(_product.ShortDescription))
            {
                DescriptionLabel.Text = _product.ShortDescription;
            }
            else
            {
                DescriptionLabel.IsVisible = false;
            }

            NoteLabel.Text = Lang.Get(LangKey.YOUR_NOTE);

            if (_product.IngredientInfo?.Count > 0)
            {
                IngredientInfoFlexLayout.IsVisible = true;
                BindableLayout.SetItemsSource(IngredientInfoFlexLayout, _product.IngredientInfo);
            }
            else
            {
                IngredientInfoFlexLayout.IsVisible = false;
            }

            // A zero price shows an empty label instead of a formatted zero; UpdateTotalPrice
            // follows the same rule.
            if (_product.Price != 0)
            {
                PriceLabel.Text = Magnet.Mobile.Helpers.CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _product.Price);
            }
            else
            {
                PriceLabel.Text = string.Empty;
            }

            if (_product.Image != null)
            {
                ProductImage.Source = ImageSource.FromUri(new Uri(_product.Image.Url));
            }
            else
            {
                ProductImageFlexLayout.IsVisible = false;
            }

            // Raising from 20 does nothing, so the quantity tops out at 20; each accepted step
            // also reprices.
            PlusImageButton.Clicked += (sender, e) =>
            {
                if (_quantity == 20)
                    return;

                _quantity += 1;

                QuantityLabel.Text = _quantity.ToString();
                UpdateTotalPrice();
            };

            // Lowering from 1 does nothing, so the quantity never goes below 1.
            MinusImageButton.Clicked += (sender, e) =>
            {
                if (_quantity == 1)
                    return;

                _quantity -= 1;
                QuantityLabel.Text = _quantity.ToString();
                UpdateTotalPrice();
            };

            AddToCartButton.Text = Lang.Get(LangKey.ADD_TO_CART);
            AddToCartButton.Clicked += (sender, e) =>
            {
                AddToCart();
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Once the detail has loaded, returning to this page (for example back from the cart)
            // skips the request, so sizes and option buttons are not added to the layout a second
            // time.
            if (_productDetail == null)
            {
                LoadProductDetail(_product.ID);
            }
        }

        private void LoadProductDetail(int productID)
        {
            // The detail is requested for the restaurant of the last cart, and the response goes
            // to HandleGetProductDetailCompleted.
            _shopService.GetProductDetail(_sessionService.LastCartRestaurant.ID, productID, HandleGetProductDetailCompleted);
        }

        private void HandleGetProductDetailCompleted(RestResponse<ProductDetailResponse> response)
        {
            // The response callback is marshalled to the UI thread before any view is touched.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Success needs a completed transport, a body and error code 0; anything else
                // falls to the error branch.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    LoadingFlexLayout.IsVisible = false;
                    if (_sessionService.LastCartRestaurant.OrderMethods.Count > 0)
                    {
                        AddToCartFlexLayout.IsVisible = true;
                    }
                    else
                    {
                        AddToCartFlexLayout.IsVisible = false;
                    }

                    NoteLayout.IsVisible = _sessionService.Company.AllowOrderItemNote;

                    _productDetail = response.Data.ProductDetail;
                    UpdateViewControls();
                }
                else
                {
                    // On failure the footer is hidden so nothing can be added, and the service
                    // shows the error.
                    FooterStackLayout.IsVisible = false;
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        private void UpdateViewControls()
        {
            // The list is rebuilt from scratch. Options of each size are tagged with that size's
            // ID so UpdateTotalPrice can hide them unless that size is chosen.
            _productOptions = new List<ProductOptionItemDTO>();

            if (_productDetail.Sizes != null && _productDetail.Sizes.Count > 0)
            {
                foreach (var productSize in _productDetail.Sizes)
                {
                    productSize.Options.ForEach(x =>
                    {
                        _productOptions.Add(new ProductOptionItemDTO
                        {
                            Type = ProductOptionItemType.ProductSizeOption,
                            ProductSizeID = productSize.ID,
                            ProductOption = x,
                            SelectedOptionValues = new List<int>()
                        });
                    });
                }

                // The size button exists only when the product has sizes; the default-size step
                // below relies on this, because a default is only found in a non-empty size list.
                _productSizeButton = new ProductSizeButton(_productDetail);
                _productSizeButton.SizeSelected += (s, selectedProductSize) =>
                {
                    _selectedProductSize = selectedProductSize;

                    UpdateTotalPrice();
                };
                ProductDetailStackLayout.Children.Add(_productSizeButton);
            }

            if (_productDetail.Options != null)
            {
                foreach (var option in _productDetail.Options)
                {
                    _productOptions.Add(new ProductOptionItemDTO
                    {
                        Type = ProductOptionItemType.ProductOption,
                        ProductSizeID = null,
                        ProductOption = option,
                        SelectedOptionValues = new List<int>()
                    });
                }
            }

            // Each option gets its own button. Linking the item to its button lets later steps
            // hide, remove or locate the button from the list entry.
            foreach (var productOption in _productOptions)
            {
                var productOptionButton = new ProductOptionButton(productOption);
                productOptionButton.SingleOptionSelected += ProductOptionButton_SingleOptionSelected;
                productOptionButton.MultiOptionSelected += ProductOptionButton_MultiOptionSelected;

                productOption.Button = productOptionButton;

                ProductDetailStackLayout.Children.Add(productOptionButton);
            }

            // SingleOrDefault throws if more than one size is flagged as default.
            // _selectedProductSize is only set by the SizeSelected handler above, so the default
            // is passed through the size button rather than assigned here.
            var defaultProductSize = _productDetail.Sizes?.SingleOrDefault(x => x.IsDefault == true);
            if (defaultProductSize != null)
            {
                _productSizeButton.OnSizeSelected(defaultProductSize);
            }

            // Besides setting the price, this pass hides every size-specific option button while
            // no size is selected.
            UpdateTotalPrice();
        }

        private void ProductOptionButton_SingleOptionSelected(object sender, Tuple<ProductOptionItemDTO, ProductOptionValueDTO> e)
        {
            // Any child options added for an earlier pick of this option are removed first. The
            // loop runs backwards so that RemoveAt does not shift entries that are still to be
            // checked. Only direct children (ParentProductOptionID equal to this option's ID) are
            // matched.
            for (int i = _productOptions.Count - 1; i >= 0; i--)
            {
                var productOption = _productOptions[i];
                if (productOption.ParentProductOptionID != null && productOption.ParentProductOptionID == e.Item1.ProductOption.ID)
                {
                    ProductDetailStackLayout.Children.Remove(productOption.Button);
                    _productOptions.RemoveAt(i);
                }
            }

            // Only a value that refers to another product triggers a fetch; its options arrive
            // later in UpdateOptionValueProduct. The price is updated at once from the value's own
            // price.
            if (e.Item2.ProductID != null)
            {
                _optionValueProduct = e;
                _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
                _shopService.GetProductDetail(_sessionService.LastCartRestaurant.ID, e.Item2.ProductID.Value, HandleGetOptionValueProductDetailCompleted);
            }

            UpdateTotalPrice();
        }

        /// <summary>
        /// Multi-select changes need no layout change, only a reprice.
        /// </summary>
        private void ProductOptionButton_MultiOptionSelected(object sender, ProductOptionItemDTO e)
        {
            UpdateTotalPrice();
        }

        private void HandleGetOptionValueProductDetailCompleted(RestResponse<ProductDetailResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The waiting dialog opened by the single-select handler is closed before either
                // outcome is handled.
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    UpdateOptionValueProduct(response.Data.ProductDetail);
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        private void UpdateOptionValueProduct(ProductDetailDTO productDetail)
        {
            // Finds the parent's position so the children can be inserted directly after it.
            var index = _productOptions.FindIndex(x => x.ProductOption.ID == _optionValueProduct.Item1.ProductOption.ID);
            var optionValueProductOptions = new List<ProductOptionItemDTO>();
            // When the chosen value names a size, the sub-product must contain exactly one size
            // with that ID, because Single throws otherwise; that size's options become children.
            // Every child takes the parent's ProductSizeID, so it is shown and priced only with
            // the parent's size.
            if (_optionValueProduct.Item2.ProductSizeID != null)
            {
                var productSize = productDetail.Sizes.Single(x => x.ID == _optionValueProduct.Item2.ProductSizeID.Value);

                productSize.Options.ForEach(x =>
                {
                    optionValueProductOptions.Add(new ProductOptionItemDTO
                    {
                        Type = ProductOptionItemType.ChildProductOption,
                        ParentProductOptionID = _optionValueProduct.Item1.ProductOption.ID,
                        ProductSizeID = _optionValueProduct.Item1.ProductSizeID,
                        ProductOption = x,
                        SelectedOptionValues = new List<int>()
                    });
                });
            }

            // A null option list in the sub-product is treated as empty.
            foreach (var option in productDetail.Options ?? new List<ProductOptionDTO>())
            {
                optionValueProductOptions.Add(new ProductOptionItemDTO
                {
                    Type = ProductOptionItemType.ChildProductOption,
                    ParentProductOptionID = _optionValueProduct.Item1.ProductOption.ID,
                    ProductSizeID = _optionValueProduct.Item1.ProductSizeID,
                    ProductOption = option,
                    SelectedOptionValues = new List<int>()
                });
            }

            // Example: parent at list index 3 with two children puts them at 4 and 5, and the
            // entries that followed move down by two.
            _productOptions.InsertRange(index + 1, optionValueProductOptions);

            // The layout also holds non-option views such as the size button, so the parent's
            // position is found separately there. If the parent button sits at layout index 5, the
            // children go to 6 and 7.
            var startIndex = ProductDetailStackLayout.Children.ToList().FindIndex(x => x.Id == _optionValueProduct.Item1.Button.Id);
            for (int i = 0; i < optionValueProductOptions.Count; i++)
            {
                var item = optionValueProductOptions[i];

                var productOptionButton = new ProductOptionButton(item);
                productOptionButton.SingleOptionSelected += ProductOptionButton_SingleOptionSelected;
                productOptionButton.MultiOptionSelected += ProductOptionButton_MultiOptionSelected;

                item.Button = productOptionButton;

                ProductDetailStackLayout.Children.Insert(startIndex + i + 1, productOptionButton);
            }
        }

        private void AddToCart()
        {
            int? productSizeID = null;
            // A product with sizes cannot be added until a size is chosen.
            if (_productDetail.Sizes != null && _productDetail.Sizes.Count > 0)
            {
                if (_selectedProductSize == null)
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.SELECT_PRODUCT_SIZE), Lang.Get(LangKey.OK));
                    return;
                }
                
                productSizeID = _selectedProductSize.ID;
            }

            var options = new List<AddToCartCartItemOptionDTO>();
            // This pass only validates, and returns on the first option that fails. Options tied
            // to a size other than the chosen one are skipped.
            foreach (var productOption in _productOptions)
            {
                if (productOption.ProductSizeID != null)
                {
                    if (_selectedProductSize.ID != productOption.ProductSizeID)
                    {
                        continue;
                    }
                }

                // A single-select option must have a value picked.
                if (!productOption.ProductOption.IsMultiSelect)
                {
                    if (productOption.SelectedOptionValues.Count == 0)
                    {
                        _messageDialog.Show(Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.SELECT_PRODUCT_OPTION_FORMAT), productOption.ProductOption.Name), Lang.Get(LangKey.OK));
                        return;
                    }
                }
                else
                {
                    // Min and max both zero means there is no limit. Otherwise, with min 1 and max
                    // 3, zero or four picks trigger the warning while one to three pass.
                    if (!(productOption.ProductOption.MinSelected == 0 && productOption.ProductOption.MaxSelected == 0))
                    {
                        if (productOption.ProductOption.MinSelected > productOption.SelectedOptionValues.Count ||
                            productOption.ProductOption.MaxSelected < productOption.SelectedOptionValues.Count)
                        {
                            _messageDialog.Show(Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.SELECT_PRODUCT_OPTION_FORMAT), productOption.ProductOption.Name), Lang.Get(LangKey.OK));
                            return;
                        }
                    }
                }

                if (productOption.ProductSizeID != null && productOption.ProductSizeID != productSizeID)
                {
                    continue;
                }

                options.AddRange(productOption.SelectedOptionValues.Select(x => new AddToCartCartItemOptionDTO
                {
                    ProductOptionID = productOption.ProductOption.ID,
                    OptionValueID = x
                }).ToList());
            }

            var cartItems = new List<AddToCartCartItemDTO>();
            // A blank or whitespace-only note is sent as null.
            var cartItem = new AddToCartCartItemDTO
            {
                ProductID = _productDetail.ID,
                ProductSizeID = _selectedProductSize?.ID,
                Quantity = _quantity,
                Note = String.IsNullOrWhiteSpace(NoteEntry.Text) ? null : NoteEntry.Text,
                Options = new List<AddToCartCartItemOptionDTO>()
            };

            // The main item carries only top-level options, because child options go to their own
            // items below. Size-specific options count only for the chosen size.
            foreach (var productOption in _productOptions)
            {
                if (productOption.ParentProductOptionID != null)
                    continue;

                if (productOption.ProductSizeID != null)
                {
                    if (productOption.ProductSizeID != productSizeID)
                    {
                        continue;
                    }
                }

                cartItem.Options.AddRange(productOption.SelectedOptionValues.Select(x => new AddToCartCartItemOptionDTO
                {
                    ProductOptionID = productOption.ProductOption.ID,
                    OptionValueID = x
                }).ToList());
            }

            // The main item is at index 0; every child item refers back to it with ParentIndex 0.
            cartItems.Add(cartItem);

            var parentProductOptionIDs = _productOptions.Where(x => x.ParentProductOptionID != null).Select(x => x.ParentProductOptionID.Value).Distinct();
            // Each distinct parent option shown for the selected size becomes one extra cart item,
            // one per sub-product chosen through a single-select value. Single assumes option IDs are
            // unique in the list, and SelectedOptionValues[0] assumes the parent has exactly one value picked.
            foreach (var parentProductOptionID in parentProductOptionIDs)
            {
                var parentProductOption = _productOptions.Single(x => x.ProductOption.ID == parentProductOptionID);
                if (parentProductOption.ProductSizeID != null && parentProductOption.ProductSizeID != productSizeID)
                    continue;
                var parentProductValue = parentProductOption.ProductOption.Values.Single(x => x.ID == parentProductOption.SelectedOptionValues[0]);
                var childCartItem = new AddToCartCartItemDTO
                {
                    ParentIndex = 0,
                    ProductID = parentProductValue.ProductID.Value,
                    ProductSizeID = parentProductValue.ProductSizeID,
                    Quantity = _quantity,
                    Options = new List<AddToCartCartItemOptionDTO>()
                };

                // A child item collects the selections of every child option of its parent.
                foreach (var productOption in _productOptions)
                {
                    if (productOption.ParentProductOptionID == parentProductOptionID)
                    {
                        childCartItem.Options.AddRange(productOption.SelectedOptionValues.Select(x => new AddToCartCartItemOptionDTO
                        {
                            ProductOptionID = productOption.ProductOption.ID,
                            OptionValueID = x
                        }).ToList());
                    }
                }

                cartItems.Add(childCartItem);
            }

            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

            // The request uses the last cart restaurant and its last order method; the waiting
            // dialog stays up until HandleAddToCartCompleted runs.
            _shopService.AddToCart(_sessionService.LastCartRestaurant.ID, _sessionService.LastOrderMethod, cartItems, HandleAddToCartCompleted);
        }

        /// <summary>
        /// On success it stores the new item count, broadcasts it so other pages can refresh their
        /// cart badge, keeps the returned cart token on the user service and closes this page; on
        /// failure the page stays open with the error shown.
        /// </summary>
        private void HandleAddToCartCompleted(RestResponse<CartResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    CartService.LAST_CART_ITEM_COUNT = response.Data.CartItemCount;
                    MessagingCenter.Send<ContentPage, int>(this, CartService.MESSAGE_CART_ITEM_COUNT_UPDATED, response.Data.CartItemCount);

                    _userService.CartToken = response.Data.CartToken;

                    Navigation.PopAsync();
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        /// <summary>
        /// The base price is the product's price, replaced (not added to) by the size price once a
        /// size is chosen. Selected values add their prices, and the sum is multiplied by the
        /// quantity. Example: size 8.00 plus a shared option value of 1.50 at quantity 2 gives
        /// (8.00 + 1.50) × 2 = 19.00. Options of another size add nothing.
        /// </summary>
        public void UpdateTotalPrice()
        {
            decimal totalPrice = _productDetail.Price;
            if (_selectedProductSize != null)
            {
                totalPrice = _selectedProductSize.Price;
            }

            foreach (var productOption in _productOptions)
            {
                if (productOption.ProductSizeID != null)
                {
                    // Size-specific buttons are shown only for the selected size and hidden while
                    // no size is chosen; hidden options add nothing to the price.
                    if (_selectedProductSize != null)
                    {
                        if (_selectedProductSize.ID != productOption.ProductSizeID.Value)
                        {
                            productOption.Button.IsVisible = false;
                            continue;
                        }
                        else
                        {
                            productOption.Button.IsVisible = true;
                            totalPrice += productOption.ProductOption.Values.Where(x => productOption.SelectedOptionValues.Contains(x.ID)).Sum(x => x.Price);
                        }
                    }
                    else
                    {
                        productOption.Button.IsVisible = false;
                        continue;
                    }
                }
                else
                {
                    totalPrice += productOption.ProductOption.Values.Where(x => productOption.SelectedOptionValues.Contains(x.ID)).Sum(x => x.Price);
                }
            }

            totalPrice *= _quantity;

            // A total of zero shows an empty label, matching the initial price display.
            if (totalPrice != 0)
            {
                PriceLabel.Text = Magnet.Mobile.Helpers.CurrencyHelper.GetFormatted(_sessionService.Company.Currency, totalPrice);
            }
            else
            {
                PriceLabel.Text = string.Empty;
            }
        }
    }
}
