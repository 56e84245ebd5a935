/*
 * Shows one restaurant's menu page: a header with the restaurant from the session's last cart, the
 * chosen order method, its open or closed colour and today's hours, plus two lists switched by
 * tabs. The constructor fills the header and wires events, and every appearance rebuilds the
 * information list. The categories are fetched only until one fetch succeeds. Their callback runs
 * on the UI thread, writes the returned order methods back into the session and binds the
 * categories. Picking a row pushes a page resolved from the container, with the row's data passed
 * as constructor parameter overrides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FFImageLoading.Forms;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using Magnet.Mobile.UI;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategoryPage : ContentPage
    {
        IWaitingDialog _waitingDialog;
        ShopService _shopService;
        ISessionService _sessionService;
        /// <summary>
        /// Stays null until a category request succeeds, and OnAppearing uses that null to decide
        /// whether to fetch again.
        /// </summary>
        List<CategoryDTO> _categoryList;

        /// <summary>
        /// The session must already hold LastCartRestaurant and LastOrderMethod, because
        /// InitializeViewControls reads them right away.
        /// </summary>
        public CategoryPage(IWaitingDialog waitingDialog, ShopService shopService, ISessionService sessionService)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _shopService = shopService;
            _sessionService = sessionService;

            InitializeViewControls();
        }

        void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.MENU);
            ToolbarItems.Add(new ToolbarItem() { Text = CartService.DEFAULT_TOOLBAR_CART_ITEM_TEXT });
            LocationNameLabel.Text = _sessionService.LastCartRestaurant.Name;
            LocationAddressLabel.Text = _sessionService.LastCartRestaurant.Address;

            // Single throws unless exactly one of the restaurant's order methods matches the
            // session's last method.
            var currentOrderMethod = _sessionService.LastCartRestaurant.OrderMethods.Single(x => x.OrderMethod == _sessionService.LastOrderMethod);
            // An order method outside these four cases leaves the label text unchanged.
            switch (currentOrderMethod.OrderMethod)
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

            if (currentOrderMethod.Status == OrderMethodStatus.Open)
            {
                OrderMethodFrame.BackgroundColor = Color.Green;
            }
            else
            {
                OrderMethodFrame.BackgroundColor = Color.Red;
            }

            // The WorkingHours list is indexed by DayOfWeek, which counts from Sunday as 0, so on
            // a Wednesday entry 3 is read. Each hour is a tick count turned into a DateTime so
            // that only its time part is formatted.
            var openHour = new DateTime(currentOrderMethod.WorkingHours[(int)DateTime.Now.DayOfWeek].OpenHour);
            var closeHourMid = currentOrderMethod.WorkingHours[(int)DateTime.Now.DayOfWeek].CloseHourMid;
            var openHourMid = currentOrderMethod.WorkingHours[(int)DateTime.Now.DayOfWeek].OpenHourMid;
            var closeHour = new DateTime(currentOrderMethod.WorkingHours[(int)DateTime.Now.DayOfWeek].CloseHour);

            // Equal open and close times are taken as having no hours to show, so the label is
            // cleared.
            if (openHour != closeHour)
            {
                // A split day needs both mid values. For example, a day that opens at 09:00,
                // closes midday at 12:00, reopens at 13:00 and closes at 22:00 prints as "09:00 -
                // 12:00 / 13:00 - 22:00", given a matching hour format.
                if (closeHourMid.HasValue && openHourMid.HasValue)
                {
                    var openMid = new DateTime(openHourMid.Value);
                    var closeMid = new DateTime(closeHourMid.Value);
                    WorkingHoursLabel.Text = string.Format("{0} - {1} / {2} - {3}",
                        openHour.ToString(Lang.Get(LangKey.HOUR_FORMAT)),
                        closeMid.ToString(Lang.Get(LangKey.HOUR_FORMAT)),
                        openMid.ToString(Lang.Get(LangKey.HOUR_FORMAT)),
                        closeHour.ToString(Lang.Get(LangKey.HOUR_FORMAT)));
                }
                else
                {
                    WorkingHoursLabel.Text = string.Format("{0} - {1}", openHour.ToString(Lang.Get(LangKey.HOUR_FORMAT)), closeHour.ToString(Lang.Get(LangKey.HOUR_FORMAT)));
                }
            }
            else
            {
                WorkingHoursLabel.Text = string.Empty;
            }

            MenuButton.Text = Lang.Get(LangKey.MENU);
            // The two tab buttons are mirror images: each shows its own list, hides the other and
            // swaps the two underline colours.
            MenuButton.Clicked += (sender, e) =>
            {
                CategoryListView.IsVisible = true;
                InformationListView.IsVisible = false;
                MenuButtonUnderline.BackgroundColor = Color.FromHex("000");
                InformationButtonUnderline.BackgroundColor = Color.FromHex("EFEFEF");
            };

            InformationButton.Text = Lang.Get(LangKey.INFORMATION);
            InformationButton.Clicked += (sender, e) =>
            {
                CategoryListView.IsVisible = false;
                InformationListView.IsVisible = true;
                MenuButtonUnderline.BackgroundColor = Color.FromHex("EFEFEF");
                InformationButtonUnderline.BackgroundColor = Color.FromHex("000");
            };

            CategoryListView.ItemSelected += CategoryListView_ItemSelected;
            InformationListView.ItemSelected += InformationListView_ItemSelected;
        }

        /// <summary>
        /// Fires again with a null item when the selection is cleared below, which the null check
        /// ignores. Clearing it lets the same category be tapped again after returning.
        /// </summary>
        void CategoryListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                var detailPage = (CategoryDTO)e.SelectedItem;
                CategoryListView.SelectedItem = null;

                // The parameter name "category" must match the ProductListPage constructor
                // parameter for Unity to apply the override.
                Navigation.PushAsync(Container.Resolve<ProductListPage>(new Unity.Resolution.ParameterOverride("category", detailPage)), true);
            }
        }

        void InformationListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                // The indexes follow the order of the rows built in LoadList, so reordering those
                // rows means changing these cases too.
                switch (e.SelectedItemIndex)
                {
                    case 0:
                        // The payment methods page gets the restaurant's payment methods and is
                        // opened read-only.
                        Navigation.PushAsync(Container.Resolve<PaymentMethodsPage>(
                            new Unity.Resolution.ParameterOverride("paymentMethods", _sessionService.LastCartRestaurant.PaymentMethods),
                            new Unity.Resolution.ParameterOverride("isReadOnly", true)));
                        break;
                    case 1:
                        Navigation.PushAsync(Container.Resolve<WorkingHoursPage>(
                            new Unity.Resolution.ParameterOverride("orderMethods", _sessionService.LastCartRestaurant.OrderMethods)));
                        break;
                    case 2:
                        Navigation.PushAsync(Container.Resolve<DeliveryAreasPage>());
                        break;
                    default:
                        break;
                }
            }
        }

        protected override void OnAppearing()
        {
            // Clears any row left selected when coming back from a product list.
            CategoryListView.SelectedItem = null;
            if (_categoryList == null)
            {
                // After a failed request _categoryList stays null, so the next appearance asks
                // again.
                LoadCategories();
            }
            LoadList();
            base.OnAppearing();
        }

        void LoadCategories()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            // The request returns at once. The waiting dialog stays up until
            // HandleGetCategoryListCompleted hides it.
            _shopService.GetCategoryList(_sessionService.LastCartRestaurant.ID, null, HandleGetCategoryListCompleted);
        }

        void LoadList()
        {
            // Built fresh on every appearance, so the row names follow the current language.
            var listViewList = new List<InformationListViewDTO>()
            {
                new InformationListViewDTO() { Name = Lang.Get(LangKey.PAYMENT_METHOD), Icon = "\uF3D1" },
                new InformationListViewDTO() { Name = Lang.Get(LangKey.WORKING_HOURS), Icon = "\uF017" },
                new InformationListViewDTO() { Name = Lang.Get(LangKey.DELIVERY_AREAS), Icon = "\uF015" }
            };

            InformationListView.ItemsSource = listViewList;
        }

        void HandleGetCategoryListCompleted(RestResponse<CategoryListResponse> response)
        {
            // The service callback may arrive off the UI thread, so dialog and list updates are
            // moved onto the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Bekleme durdurulur.
                _waitingDialog.Hide();

                // A call counts as successful only if the transport completed, a body came back
                // and its error code is zero. Anything else, including a missing body, goes to the
                // shop service's error message.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // API bağlantısı sonucunda dönen bilgiler liste olarak SessionService servisindeki kayıtlı restorant modeline ekleniyor.
                    _sessionService.LastCartRestaurant.OrderMethods = response.Data.OrderMethods;
                    // The restaurant with the same ID in the company's list also gets the new
                    // order methods. Single throws unless that ID appears exactly once.
                    var fullSelectLastCartRestaurant = _sessionService.Company.Restaurants.Single(x => x.ID == _sessionService.LastCartRestaurant.ID);
                    fullSelectLastCartRestaurant.OrderMethods = response.Data.OrderMethods;
                    
                    // Kategori listesi Xaml üzerindeki ListView'e ekleniyor.
                    _categoryList = response.Data.CategoryList;
                    CategoryListView.ItemsSource = _categoryList;
                }
                else
                {
                    // Hata kontrolu.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}
