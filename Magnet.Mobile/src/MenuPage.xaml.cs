/*
 * Shows one restaurant's menu page, with a header describing the session's current restaurant,
 * order method and today's hours, and two tabs that switch between a searchable category grid and
 * an information list. The header and event wiring are built once in the constructor from session
 * state. Categories load asynchronously on appearance until one load succeeds, and the callback
 * also refreshes the order methods stored in the session. Selecting a category, an information row
 * or a search pushes another page resolved through Unity with named parameter overrides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ZXing;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;
using Unity;
using Unity.Resolution;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        private ShopService _shopService;
        private ISessionService _sessionService;
        private IMessageDialog _messageDialog;
        /// <summary>
        /// Null until a category load succeeds; OnAppearing uses this as its flag, so a failed load
        /// is retried on the next appearance.
        /// </summary>
        private List<CategoryDTO> _categoryList;

        public MenuPage(IWaitingDialog waitingDialog, ShopService shopService, ISessionService sessionService, IMessageDialog messageDialog)
        {
            InitializeComponent();
            _waitingDialog = waitingDialog;
            _shopService = shopService;
            _sessionService = sessionService;
            _messageDialog = messageDialog;
            // InitializeComponent must run first so the named XAML controls exist before they are
            // configured here.
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.MENU);

            // The cart toolbar item is added only when the company offers at least one order
            // method.
            if(_sessionService.Company.OrderMethods.Count > 0)
            {
                ToolbarItems.Add(new ToolbarItem() { Text = CartService.DEFAULT_TOOLBAR_CART_ITEM_TEXT });
            }

            LocationNameLabel.Text = _sessionService.LastCartRestaurant.Name;
            LocationAddressLabel.Text = _sessionService.LastCartRestaurant.Address;

            // Single throws if the restaurant has no entry, or more than one, for the session's
            // last order method, so that method must appear exactly once.
            OrderMethodDTO currentOrderMethodDTO = _sessionService.LastCartRestaurant.OrderMethods.Single(x => x.OrderMethod == _sessionService.LastOrderMethod);
            switch (currentOrderMethodDTO.OrderMethod)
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

            // Green marks an open order method; any other status shows red.
            if (currentOrderMethodDTO.Status == OrderMethodStatus.Open)
            {
                OrderMethodFrame.BackgroundColor = Color.Green;
            }
            else
            {
                OrderMethodFrame.BackgroundColor = Color.Red;
            }

            // The one-argument DateTime constructor reads these values as ticks, and the list is
            // indexed by DayOfWeek with Sunday as 0, so on a Wednesday entry 3 is used and at
            // least seven entries are needed.
            var openHour = new DateTime(currentOrderMethodDTO.WorkingHours[(int)DateTime.Now.DayOfWeek].OpenHour);
            var closeHourMid = currentOrderMethodDTO.WorkingHours[(int)DateTime.Now.DayOfWeek].CloseHourMid;
            var openHourMid = currentOrderMethodDTO.WorkingHours[(int)DateTime.Now.DayOfWeek].OpenHourMid;
            var closeHour = new DateTime(currentOrderMethodDTO.WorkingHours[(int)DateTime.Now.DayOfWeek].CloseHour);

            // Equal open and close times leave the hours label empty.
            if (openHour != closeHour)
            {
                // With both midday values present, a split day is shown as "open - closeMid /
                // openMid - close", such as 09:00 - 12:00 / 14:00 - 22:00; if either is missing,
                // only "open - close" is shown.
                if (closeHourMid.HasValue && openHourMid.HasValue)
                {               
                    DateTime openHourMidDateTime = new DateTime(openHourMid.Value);
                    DateTime closeHourMidDateTime = new DateTime(closeHourMid.Value);
                    WorkingHoursLabel.Text = $"{openHour.ToString(Lang.Get(LangKey.HOUR_FORMAT))} - {closeHourMidDateTime.ToString(Lang.Get(LangKey.HOUR_FORMAT))} / {openHourMidDateTime.ToString(Lang.Get(LangKey.HOUR_FORMAT))} - {closeHour.ToString(Lang.Get(LangKey.HOUR_FORMAT))}";
                }
                else
                {
                    WorkingHoursLabel.Text = $"{openHour.ToString(Lang.Get(LangKey.HOUR_FORMAT))} - {closeHour.ToString(Lang.Get(LangKey.HOUR_FORMAT))}";
                }
            }
            else
            {
                WorkingHoursLabel.Text = string.Empty;
            }

            MenuButton.Text = Lang.Get(LangKey.MENU);
            MenuButton.Clicked += (sender, e) =>
            {
                SearchFrame.IsVisible = true;
                CategoryCollectionView.IsVisible = true;
                InformationListView.IsVisible = false;
                // The active tab's underline is black and the inactive one light grey; the
                // Information handler below mirrors this.
                MenuButtonUnderline.BackgroundColor = Color.FromHex("000");
                InformationButtonUnderline.BackgroundColor = Color.FromHex("EFEFEF");
            };

            InformationButton.Text = Lang.Get(LangKey.INFORMATION);
            InformationButton.Clicked += (sender, e) =>
            {
                SearchFrame.IsVisible = false;
                CategoryCollectionView.IsVisible = false;
                InformationListView.IsVisible = true;
                MenuButtonUnderline.BackgroundColor = Color.FromHex("EFEFEF");
                InformationButtonUnderline.BackgroundColor = Color.FromHex("000");
            };

            SearchEntry.Placeholder = Lang.Get(LangKey.SEARCH_HINT);
            SearchTextLabel.Text = Lang.Get(LangKey.SEARCH_HINT);

            ClearSearchTextImage.Source = ImageSource.FromResource("Magnet.Mobile.Images.clear.png");

            SearchEntry.TextChanged += (sender, e) =>
            {
                // The clear icon appears only when the text has non-space characters, so "   "
                // keeps it hidden.
                if(SearchEntry.Text.Trim().Length > 0)
                {
                    ClearSearchTextImage.IsVisible = true;
                }
                else
                {
                    ClearSearchTextImage.IsVisible = false;
                }
            };

            CategoryCollectionView.SelectionChanged += CategoryCollectionView_SelectionChanged;
            InformationListView.ItemSelected += InformationListView_ItemSelected;
        }

        private void CategoryCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.CurrentSelection == null)
            {
                return;
            }

            // Only a single selected category navigates; parents open a subcategory list, leaves
            // open their product list with the current search text.
            if (e.CurrentSelection.Count == 1)
            {
                CategoryDTO category = (CategoryDTO)e.CurrentSelection[0];

                if (category.HasChildren == true)
                {
                    Navigation.PushAsync(Container.Resolve<CategoryListPage>(new ParameterOverride("parentCategory", category)), true);
                }
                else
                {
                    Navigation.PushAsync(Container.Resolve<ProductListPage>(new ParameterOverride("category", category), new ParameterOverride("searchText", SearchEntry.Text)), true);
                }
            }

            ((CollectionView)sender).SelectedItem = null;
        }

        private void InformationListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Indices 0 to 2 follow the row order built in LoadList, so both must change together.
            if (e.SelectedItem != null)
            {
                switch(e.SelectedItemIndex)
                {
                    case 0:  // Payment
                        // isReadOnly is passed as true because this page only shows the
                        // restaurant's payment methods.
                        Navigation.PushAsync(Container.Resolve<PaymentMethodsPage>(new ParameterOverride("paymentMethods", _sessionService.LastCartRestaurant.PaymentMethods), new ParameterOverride("isReadOnly", true)));
                        break;
                    case 1:  // Working Hours
                        Navigation.PushAsync(Container.Resolve<WorkingHoursPage>(new ParameterOverride("orderMethods", _sessionService.LastCartRestaurant.OrderMethods)));
                        break;
                    case 2:  // Delivery Areas
                        Navigation.PushAsync(Container.Resolve<DeliveryAreasPage>());
                        break;
                }
            }
        }

        protected override void OnAppearing()
        {
            // Categories are fetched only until one load succeeds, while the information list is
            // rebuilt on every appearance.
            if (_categoryList == null)
            {
                LoadCategories();
            }

            LoadList();

            base.OnAppearing();
        }

        private void LoadCategories()
        {
            // The waiting dialog stays up until HandleGetCategoryListCompleted hides it, whether
            // the load succeeds or fails.
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            _shopService.GetCategoryList(_sessionService.LastCartRestaurant.ID, null, HandleGetCategoryListCompleted);
        }

        private void LoadList()
        {
            List<InformationListViewDTO> list = new List<InformationListViewDTO>()
                {
                    new InformationListViewDTO { Name = Lang.Get(LangKey.PAYMENT_METHOD), Icon = "\uF3D1" },
                    new InformationListViewDTO { Name = Lang.Get(LangKey.WORKING_HOURS), Icon = "\uF017" },
                    new InformationListViewDTO { Name = Lang.Get(LangKey.DELIVERY_AREAS), Icon = "\uF015" }
                };

            // Replacing ItemsSource each time rebuilds the three rows with the current Lang
            // strings.
            InformationListView.ItemsSource = list;
        }

        private void HandleGetCategoryListCompleted(RestResponse<CategoryListResponse> response)
        {
            // The callback may arrive off the UI thread, so dialog and view updates are marshalled
            // onto the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // An incomplete request, missing data or a nonzero error code shows an error and
                // leaves _categoryList null.
                if(response.ResponseStatus != RestResponseStatus.Completed || response.Data == null || response.Data.ErrorCode != 0)
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                    return;
                }

                // The fresh order methods are written to both the session restaurant and the
                // company's matching restaurant so both agree; Single throws if that ID is not
                // exactly once in the company list.
                _sessionService.LastCartRestaurant.OrderMethods = response.Data.OrderMethods;
                _sessionService.Company.Restaurants.Single(x => x.ID == _sessionService.LastCartRestaurant.ID).OrderMethods = response.Data.OrderMethods;
                _categoryList = response.Data.CategoryList;

                CategoryCollectionView.ItemsSource = _categoryList;
            });
        }

        private void SearcTextFrameTapped(object sender, EventArgs e)
        {
            // At least three non-space characters are required, so " ab " trims to "ab" (length 2)
            // and is rejected.
            if(string.IsNullOrWhiteSpace(SearchEntry.Text) || SearchEntry.Text.Trim().Length < 3)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.ERROR_MIN_LENGTH), "3"), Lang.Get(LangKey.OK));
                return;
            }

            // A null category passes only the search text to the product list.
            Navigation.PushAsync(Container.Resolve<ProductListPage>(new ParameterOverride("category", null), new ParameterOverride("searchText", SearchEntry.Text)), true);
        }

        private void ClearSearchTextImageTapped(object sender, EventArgs e)
        {
            // Setting the text raises TextChanged, which hides the clear icon again.
            SearchEntry.Text = string.Empty;
        }
    }
}
