/*
 * Shows one restaurant's menu: a header with the location, the chosen order method's open or
 * closed state and today's hours, then a grouped product list, a category bar, a search box and an
 * information list. On first appearance it creates a cart if the user has no cart token, then
 * fetches the menu; both callbacks switch to the main thread, and a successful menu result is kept
 * in _menu. UpdateSingleMenu builds the group, category and flat product lists from _menu,
 * optionally filtered by search text. These three lists must keep the same order, because category
 * highlighting and scrolling index into them. Scrolling slides the header up until only the
 * category bar is left.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Plugin.Permissions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SingleMenuPage : ContentPage
    {
        /// <summary>
        /// Services passed in through the constructor; the page keeps them for its whole life.
        /// </summary>
        IWaitingDialog _waitingDialog;
        ShopService _shopService;
        ISessionService _sessionService;
        IMessageDialog _messageDialog;
        CompanyService _companyService;
        IUserService _userService;

        /// <summary>
        /// Server menu data, kept null until a menu request succeeds; OnAppearing uses null to
        /// decide whether loading is still needed.
        /// </summary>
        List<CategoryProductListDTO> _menu;
        /// <summary>
        /// Lists rebuilt by UpdateSingleMenu on each search or clear. Entries share the same
        /// category order, and _products is a flat list of the products in group order.
        /// </summary>
        List<MenuGroupDTO> _menuGroup;
        List<CategoryDTO> _categories;
        List<ProductDTO> _products;

        /// <summary>
        /// Last clamped header offset applied, so repeated scroll events with the same value start
        /// no new animation.
        /// </summary>
        double _lastScrollY = 0;
        /// <summary>
        /// Position in _categories of the highlighted category chip; null means none is highlighted
        /// yet.
        /// </summary>
        int? _currentSelectedCategoryIndex = null;

        public SingleMenuPage(IWaitingDialog waitingDialog, ShopService shopService, ISessionService sessionService, IMessageDialog messageDialog, CompanyService companyService, IUserService userService)
        {
            // Must run first, since InitializeViewControls uses the named controls that
            // InitializeComponent creates.
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _shopService = shopService;
            _sessionService = sessionService;
            _messageDialog = messageDialog;
            _companyService = companyService;
            _userService = userService;

            InitializeViewControls();
        }

        void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.MENU);

            // Expects the session to already hold the restaurant being ordered from; the whole
            // page reads from LastCartRestaurant.
            LocationNameLabel.Text = _sessionService.LastCartRestaurant.Name;

            LocationAddressLabel.Text = _sessionService.LastCartRestaurant.Address;

            if (_sessionService.LastCartRestaurant.OrderMethods.Count > 0)
            {
                ToolbarItems.Add(new ToolbarItem { Text = CartService.DEFAULT_TOOLBAR_CART_ITEM_TEXT });

                OrderMethodFrame.IsVisible = true;

                // Single needs exactly one setting whose method equals the session's chosen order
                // method; it throws if there are none or several.
                var setting = _sessionService.LastCartRestaurant.OrderMethods.Single(x => x.OrderMethod == _sessionService.LastOrderMethod);

                switch (setting.OrderMethod)
                {
                    case OrderMethod.Delivery:
                        OrderMethodLabel.Text = Lang.Get(LangKey.ORDER_METHOD_DELIVERY);
                        break;
                    case OrderMethod.Pickup:
                        OrderMethodLabel.Text = Lang.Get(LangKey.ORDER_METHOD_PICKUP);
                        break;
                    case OrderMethod.EatIn:
                        OrderMethodLabel.Text = Lang.Get(LangKey.ORDER_METHOD_EATIN);
                        break;
                    case OrderMethod.TableOrder:
                        OrderMethodLabel.Text = Lang.Get(LangKey.ORDER_METHOD_TABLEORDER);
                        break;
                }

                if (setting.Status == OrderMethodStatus.Open)
                {
                    OrderMethodFrame.BackgroundColor = Color.Green;
                }
                else
                {
                    OrderMethodFrame.BackgroundColor = Color.Red;
                }

                // WorkingHours is indexed by DayOfWeek, Sunday being 0 through Saturday 6, so it
                // must have seven entries. Hour values are tick counts turned into DateTime only
                // to format their time of day.
                var startDate = new DateTime(setting.WorkingHours[(int)DateTime.Now.DayOfWeek].OpenHour);

                var closeHourMid = setting.WorkingHours[(int)DateTime.Now.DayOfWeek].CloseHourMid;

                var openHourMid = setting.WorkingHours[(int)DateTime.Now.DayOfWeek].OpenHourMid;

                var closeDate = new DateTime(setting.WorkingHours[(int)DateTime.Now.DayOfWeek].CloseHour);

                // Equal open and close values mean no hours are shown, and the label is cleared.
                if (startDate != closeDate)
                {
                    // When both break values exist the label reads open to break start, then break
                    // end to close. With opening at 9:00, a break from 14:00 to 15:00 and closing
                    // at 22:00, it shows four times in that order.
                    if (closeHourMid != null && openHourMid != null)
                    {
                        var middleDateStart = new DateTime((long)openHourMid);
                        var middleDateEnd = new DateTime((long)closeHourMid);
                        WorkingHoursLabel.Text = $"{startDate.ToString(Lang.Get(LangKey.HOUR_FORMAT))} - {middleDateEnd.ToString(Lang.Get(LangKey.HOUR_FORMAT))} / {middleDateStart.ToString(Lang.Get(LangKey.HOUR_FORMAT))} - {closeDate.ToString(Lang.Get(LangKey.HOUR_FORMAT))}";
                    }
                    else
                    {
                        WorkingHoursLabel.Text = $"{startDate.ToString(Lang.Get(LangKey.HOUR_FORMAT))} - {closeDate.ToString(Lang.Get(LangKey.HOUR_FORMAT))}";
                    }
                }
                else
                {
                    WorkingHoursLabel.Text = string.Empty;
                }
            }
            else
            {
                OrderMethodFrame.IsVisible = false;
            }

            SearchEntry.Placeholder = Lang.Get(LangKey.SEARCH_HINT);

            SearchTextLabel.Text = Lang.Get(LangKey.SEARCH_HINT);

            ClearSearchTextImage.Source = ImageSource.FromResource("Magnet.Mobile.Images.clear.png");

            SearchEntry.TextChanged += (sender, e) =>
            {
                // The clear icon shows only while the entry holds non-blank text.
                if (SearchEntry.Text.Trim().Length > 0)
                {
                    ClearSearchTextImage.IsVisible = true;
                }
                else
                {
                    ClearSearchTextImage.IsVisible = false;
                }
            };

            TopStackLayout.SizeChanged += (o, e) =>
            {
                // The header floats over the lists, so each list gets a spacer as tall as the
                // header, plus a small margin, to keep its first rows from being hidden. It is
                // redone whenever the header's size changes.
                MenuCollectionView.Header = new BoxView { HeightRequest = TopStackLayout.Height + 5 };
                InformationListView.Header = new BoxView { HeightRequest = TopStackLayout.Height + 10 };
            };

            MenuCollectionView.ItemTemplate = ProductListDataTemplate;

            MenuCollectionView.SelectionChanged += MenuCollectionView_SelectionChanged;

            MenuCollectionView.Scrolled += MenuCollectionView_Scrolled;

            InformationListView.ItemSelected += InformationListView_ItemSelected;
        }

        async void MenuCollectionView_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            // Clamps the offset between 0 and the part of the header above the category bar. With
            // a 200-high header and a 50-high bar, an offset of 300 becomes 150: the header moves
            // up 150 and only the bar stays visible.
            var tempVerticalOffset = e.VerticalOffset < 0 ? 0 : e.VerticalOffset;

            var stackLayoutHeight = TopStackLayout.Height - CategoryListScrollView.Height;

            tempVerticalOffset = ((tempVerticalOffset > stackLayoutHeight) ? stackLayoutHeight : tempVerticalOffset);

            if (_lastScrollY != tempVerticalOffset)
            {
                _lastScrollY = tempVerticalOffset;

                // Once fully collapsed the bar gets a half-transparent black background (alpha 128
                // of 255) so it stands out over the products.
                if (tempVerticalOffset == stackLayoutHeight)
                {
                    CategoryListScrollView.BackgroundColor = Color.FromRgba(0, 0, 0, 128);
                }
                else
                {
                    CategoryListScrollView.BackgroundColor = Color.Transparent;
                }

                // Moves the header up by the clamped offset over 50 ms.
                await Task.WhenAll(
                    TopStackLayout.TranslateTo(0, -tempVerticalOffset, 50)
                );
            }
        }

        void MenuCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var product = e.CurrentSelection.FirstOrDefault();

            if (product != null)
            {
                // Clearing the selection lets the same product be tapped again. The clear raises
                // SelectionChanged once more with an empty selection, which the null check skips.
                MenuCollectionView.SelectedItem = null;

                // Opens the product detail page, passing the chosen item in as its "product"
                // parameter.
                Navigation.PushAsync(Container.Resolve<ProductDetailPage>(new ParameterOverride("product", product)));
            }
        }

        void InformationListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                // Indexes follow the row order built in LoadList; if that order changes, these
                // cases must change with it.
                switch (e.SelectedItemIndex)
                {
                    case 0:
                        Navigation.PushAsync(Container.Resolve<PaymentMethodsPage>(new ParameterOverride("paymentMethods", _sessionService.LastCartRestaurant.PaymentMethods), new ParameterOverride("isReadOnly", true)));
                        break;
                    case 1:
                        Navigation.PushAsync(Container.Resolve<WorkingHoursPage>(new ParameterOverride("orderMethods", _sessionService.LastCartRestaurant.OrderMethods)));
                        break;
                    case 2:
                        Navigation.PushAsync(Container.Resolve<DeliveryAreasPage>());
                        break;
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            //Sayfa daha önce yüklendi ise tekrar tekrar işlem yapma
            if (_menu == null)
            {
                //Normal menü akışı
                if (string.IsNullOrEmpty(_userService.CartToken) && _sessionService.LastCartRestaurant.OrderMethods.Count > 0)
                {
                    _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                    _shopService.CreateCart(_sessionService.LastCartRestaurant.ID, _sessionService.LastOrderMethod, HandleCreateCartComplated);
                }
                else
                {
                    LoadMenu();
                }
            }

            // Runs on every appearance, replacing the information rows with freshly looked-up
            // texts.
            LoadList();
        }

        void LoadMenu()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));

            // The result comes back through HandleGetRestaurantMenuCompleted; the waiting dialog
            // stays open until then.
            _shopService.GetRestaurantMenu(_companyService.CompanyID, _sessionService.LastCartRestaurant.ID, HandleGetRestaurantMenuCompleted);
        }

        void LoadList()
        {
            // The row order here sets the indexes InformationListView_ItemSelected switches on.
            var informationListView = new List<InformationListViewDTO>
            {
                new InformationListViewDTO {Name = Lang.Get(LangKey.PAYMENT_METHOD), Icon="\uF3D1" },
                new InformationListViewDTO {Name = Lang.Get(LangKey.WORKING_HOURS), Icon="\uF017" },
                new InformationListViewDTO {Name = Lang.Get(LangKey.DELIVERY_AREAS), Icon="\uF015" }
            };

            InformationListView.ItemsSource = informationListView;
        }

        void HandleGetRestaurantMenuCompleted(RestResponse<BaseResponse<List<CategoryProductListDTO>>> response)
        {
            // The callback may arrive off the UI thread, so hiding the dialog and updating
            // controls are moved to the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // A response counts as success only when the request completed, a body exists and
                // its ErrorCode is 0. Any other case shows an error and leaves _menu null.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _menu = response.Data.Data;

                    UpdateSingleMenu(null);
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        public void UpdateSingleMenu(string searchText)
        {
            _menuGroup = new List<MenuGroupDTO>();
            _categories = new List<CategoryDTO>();
            _products = new List<ProductDTO>();
            // Resetting to null makes the UpdateSelectedCategory call below highlight the first
            // category even if its index matches the previous selection.
            _currentSelectedCategoryIndex = null;

            if (!string.IsNullOrWhiteSpace(searchText))
            {
                // Case-insensitive match. A category whose name matches keeps all its products;
                // otherwise it is kept only with the products whose names match. For example,
                // searching "piz" keeps a "Pizzas" category whole, but keeps only "Pizza Roll"
                // from a "Snacks" category.
                foreach (var categoryProductList in _menu)
                {
                    if (categoryProductList.Category.Name.ToLowerInvariant().Contains(searchText.ToLowerInvariant()))
                    {
                        _menuGroup.Add(new MenuGroupDTO(categoryProductList.Category.ID, categoryProductList.Category.Name, categoryProductList.Category.Description, categoryProductList.Category.Image?.WideImageUrl, categoryProductList.ProductList));
                        _categories.Add(categoryProductList.Category);
                        _products.AddRange(categoryProductList.ProductList);
                    }
                    else if (categoryProductList.ProductList.Any(x => x.Name.ToLowerInvariant().Contains(searchText.ToLowerInvariant())))
                    {
                        _menuGroup.Add(new MenuGroupDTO(categoryProductList.Category.ID, categoryProductList.Category.Name, categoryProductList.Category.Description, categoryProductList.Category.Image?.WideImageUrl, categoryProductList.ProductList.Where(x => x.Name.ToLowerInvariant().Contains(searchText.ToLowerInvariant())).ToList()));
                        _categories.Add(categoryProductList.Category);
                        _products.AddRange(categoryProductList.ProductList.Where(x => x.Name.ToLowerInvariant().Contains(searchText.ToLowerInvariant())));
                    }
                }

                // The category bar is hidden when the search matches nothing.
                if (_menuGroup.Count > 0)
                {
                    CategoryListStackLayout.IsVisible = true;
                }
                else
                {
                    CategoryListStackLayout.IsVisible = false;
                }
            }
            else
            {
                foreach (var categoryProductList in _menu)
                {
                    _menuGroup.Add(new MenuGroupDTO(categoryProductList.Category.ID, categoryProductList.Category.Name, categoryProductList.Category.Description, categoryProductList.Category.Image?.WideImageUrl, categoryProductList.ProductList));
                }

                CategoryListStackLayout.IsVisible = true;

                _categories = _menu.Select(x => x.Category).ToList();

                _products = _menu.SelectMany(x => x.ProductList).ToList();
            }

            // Binding the categories creates the bar's children before UpdateSelectedCategory
            // indexes into Children by category position.
            BindableLayout.SetItemsSource(CategoryListStackLayout, _categories);

            if (_categories.Count > 0)
            {
                UpdateSelectedCategory(_categories[0]);
            }

            MenuCollectionView.ItemsSource = _menuGroup;
        }

        public void ScrollToMenuCategory(CategoryDTO category)
        {
            var tempMenuGroup = _menuGroup.Where(x => x.ID == category.ID).Single();

            //Not: Collection view veya CarouselView içerisinde grouping yaparken
            //scroll işleminde sorun yaşanmaktadır.
            //Aşağıdaki tüm kodlar kategorinin seçilen ürün grubu içerisindeki
            //gerçek sırasını bulmak ve ona göre hareket etmek için yazılmıştır.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var scrollIndex = _menuGroup.IndexOf(tempMenuGroup);

                // On iOS the group index alone, with item 0, is enough to scroll to a group.
                MenuCollectionView.ScrollTo(0, scrollIndex, ScrollToPosition.Start, true);
            }
            else
            {
                // Elsewhere the list is scrolled by flat position, where each group header is one
                // row. The group's first product's index in _products plus the number of earlier
                // headers gives its header row. With group A of 3 products and then B, B's first
                // product is at 3 and B's category index is 1, so 3 + 1 = 4: rows are A header 0,
                // A products 1 to 3, B header 4. This needs the group to have at least one
                // product.
                var scrollCategoryIndex = _categories.IndexOf(category);

                var tempMenuGroupFirstProduct = _menuGroup.Where(x => x.ID == category.ID).Single()[0];

                var scrollProductIndex = _products.IndexOf(tempMenuGroupFirstProduct);

                MenuCollectionView.ScrollTo(scrollProductIndex + scrollCategoryIndex, -1, ScrollToPosition.Start, true);
            }
        }

        public void UpdateSelectedCategory(CategoryDTO category, bool scrollToMenuCategory = false)
        {
            // Tapping the already highlighted category changes nothing and does not scroll.
            int index = _categories.IndexOf(category);

            if (index == _currentSelectedCategoryIndex)
            {
                return;
            }

            if (_currentSelectedCategoryIndex != null)
            {
                // Each bar child must be a PancakeView whose Content is a Label, as set by the
                // category template; the old chip goes back to white with black text.
                var oldCategoryStackLayout = (Xamarin.Forms.PancakeView.PancakeView)CategoryListStackLayout.Children[(int)_currentSelectedCategoryIndex];

                oldCategoryStackLayout.BackgroundColor = Color.White;

                ((Label)oldCategoryStackLayout.Content).TextColor = Color.Black;
            }

            var categoryStackLayout = (Xamarin.Forms.PancakeView.PancakeView)CategoryListStackLayout.Children[index];

            categoryStackLayout.BackgroundColor = Color.Black;

            ((Label)categoryStackLayout.Content).TextColor = Color.White;

            this._currentSelectedCategoryIndex = index;

            if (scrollToMenuCategory)
            {
                ScrollToMenuCategory(category);
            }
        }

        public void CategoryTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // The tap's Parameter is cast to the CategoryDTO the chip was bound to.
            var category = (CategoryDTO)((TappedEventArgs)args).Parameter;

            UpdateSelectedCategory(category, true);
        }

        void InformationTapGestureRecognizerTapped(object sender, EventArgs e)
        {
            // Switches between the information list and the menu with its category bar, so only
            // one of the two is visible.
            if (InformationListView.IsVisible)
            {
                InformationListView.IsVisible = false;
                CategoryListScrollView.IsVisible = true;
                MenuCollectionView.IsVisible = true;
            }
            else
            {
                InformationListView.IsVisible = true;
                CategoryListScrollView.IsVisible = false;
                MenuCollectionView.IsVisible = false;
            }
        }

        void SearcTextFrameTapped(object sender, EventArgs e)
        {
            // Searching needs at least 3 non-space characters; shorter input only shows a warning.
            // Before the menu has loaded, a valid search does nothing.
            if (string.IsNullOrWhiteSpace(SearchEntry.Text) || string.IsNullOrWhiteSpace(SearchEntry.Text.Trim()) || SearchEntry.Text.Trim().Length < 3)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.ERROR_MIN_LENGTH), "3"), Lang.Get(LangKey.OK));
            }
            else if (_menu != null)
            {
                UpdateSingleMenu(SearchEntry.Text);
            }
        }

        void ClearSearchTextImageTapped(object sender, EventArgs e)
        {
            // Setting the text raises TextChanged, which hides the clear icon; the full,
            // unfiltered menu is then rebuilt.
            SearchEntry.Text = String.Empty;

            if (_menu != null)
            {
                UpdateSingleMenu(null);
            }
        }

        void HandleCreateCartComplated(RestResponse<BaseResponse<string>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // Storing the token stops later appearances from creating another cart; only
                    // then is the menu loaded.
                    _userService.CartToken = response.Data.Data;

                    LoadMenu();
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}
