/*
 * Shows the order methods of the session's last cart restaurant and, when one is picked, makes
 * sure a cart exists for that method before moving on. The selection handler picks one of four
 * paths. With no cart token it creates a cart. With a different method and items in the cart it
 * asks for confirmation, drops the old cart and creates a new one. With a different method and an
 * empty cart it changes the method on the server, and with the same method it just navigates.
 * Server callbacks hide the waiting dialog on the main thread, then either show an error or
 * navigate to a page chosen from the category or product given at construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;
using Rg.Plugins.Popup.Contracts;
using Xamarin.Forms.GoogleMaps;
using Magnet.Mobile.UI;
using Unity;
using Unity.Injection;
using Unity.Resolution;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderMethodsPage : ContentPage
    {
        IWaitingDialog _waitingDialog;
        IMessageDialog _messageDialog;

        ShopService _shopService;
        CompanyService _companyService;
        IUserService _userService;
        ISessionService _sessionService;

        CategoryDTO _category;
        ProductDTO _product;

        /// <summary>
        /// Services are stored before InitializeViewControls runs, because it reads
        /// _sessionService.LastCartRestaurant, which must not be null here.
        /// </summary>
        public OrderMethodsPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService,
            CompanyService companyService, IUserService userService, ISessionService sessionService, CategoryDTO category, ProductDTO product)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;

            _category = category;
            _product = product;

            InitializeViewControls();
        }

        #region Initialize

        private void InitializeViewControls()
        {
            this.Title = Lang.Get(LangKey.ORDER_METHOD);

            OrderMethodsListView.ItemSelected += OrderMethodsListView_ItemSelected; ;
            // No row starts selected, so the first tap always raises ItemSelected.
            OrderMethodsListView.SelectedItem = null;
            // Items are OrderMethodDTO objects, which the selection handler casts back.
            OrderMethodsListView.ItemsSource = _sessionService.LastCartRestaurant.OrderMethods;
        }

        private void OrderMethodsListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection at the end of this handler raises the event again with null,
            // and this check stops that from running the logic twice.
            if (e.SelectedItem != null)
            {
                var orderMethod = (OrderMethodDTO)e.SelectedItem;
                // An empty token means no cart exists on the server yet, so one is created with
                // the chosen method.
                if (string.IsNullOrEmpty(_userService.CartToken))
                {
                    _sessionService.LastOrderMethod = orderMethod.OrderMethod;
                    CreateCart();
                }
                else if (_sessionService.LastOrderMethod != orderMethod.OrderMethod && CartService.LAST_CART_ITEM_COUNT > 0)
                {

                    // Declining passes a null callback, so the cart, token and session method stay
                    // as they were and the page stays open.
                    _messageDialog.Confirm(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CONFIRM_CHANGE_ORDER_METHOD), Lang.Get(LangKey.YES), Lang.Get(LangKey.NO),
                        ()=>
                        {
                            // The old cart is dropped locally and a count of 0 is broadcast to
                            // subscribers, before CreateCart stores a new token.
                            _userService.CartToken = null;
                            CartService.LAST_CART_ITEM_COUNT = 0;
                            MessagingCenter.Send<ContentPage, int>(this, CartService.MESSAGE_CART_ITEM_COUNT_UPDATED, 0);
                             
                            _sessionService.LastOrderMethod = orderMethod.OrderMethod;
                            CreateCart();
                        },
                        null
                        );
                }
                else if (_sessionService.LastOrderMethod != orderMethod.OrderMethod && CartService.LAST_CART_ITEM_COUNT == 0)
                {
                    // With an empty cart the existing cart is kept and only its method is changed
                    // on the server; the session value is set before the call and restored to the
                    // previous method if the request fails.
                    var previousOrderMethod = _sessionService.LastOrderMethod;
                    _sessionService.LastOrderMethod = orderMethod.OrderMethod;
                    _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                    _shopService.ChangeOrderMethod(_sessionService.LastCartRestaurant.ID, _sessionService.LastOrderMethod, response =>
                    {
                        // The rollback is posted to the main thread, like the completion handler's
                        // own work.
                        if (response.ResponseStatus != RestResponseStatus.Completed || response.Data == null || response.Data.ErrorCode != 0)
                            Device.BeginInvokeOnMainThread(() => _sessionService.LastOrderMethod = previousOrderMethod);
                        HandleChangeOrderMethodComplated(response);
                    });
                }
                else
                {
                    // Same method with an existing cart: no server call is needed.
                    NavigateToNextPage();
                }

                // Clearing the selection lets the same row be tapped again.
                OrderMethodsListView.SelectedItem = null;
            }
        }


        /// <summary>
        /// Callers must set _sessionService.LastOrderMethod first, because it is sent as the cart's
        /// method.
        /// </summary>
        public void CreateCart()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
            _shopService.CreateCart(_sessionService.LastCartRestaurant.ID, _sessionService.LastOrderMethod, HandleCreateCartComplated);
        }

        #endregion

        #region Event Handlers


        /// <summary>
        /// On success response.Data.Data is the new cart token. On failure the error is shown, no
        /// token is stored and the page stays open.
        /// </summary>
        private void HandleCreateCartComplated(RestResponse<BaseResponse<string>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus != RestResponseStatus.Completed || response.Data == null || response.Data.ErrorCode != 0)
                    _shopService.ShowErrorMessage(this, response.Data);
                else
                {
                    _userService.CartToken = response.Data.Data;
                    NavigateToNextPage();
                }
            });
        }

        /// <summary>
        /// On success the existing cart token is kept, since only its method changed.
        /// </summary>
        private void HandleChangeOrderMethodComplated(RestResponse<BaseResponse<string>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus != RestResponseStatus.Completed || response.Data == null || response.Data.ErrorCode != 0)
                    _shopService.ShowErrorMessage(this, response.Data);
                else
                {
                    NavigateToNextPage();
                }
            });
        }

        #endregion
        private void NavigateToNextPage()
        {
            if (_category != null)
            {
                // A category takes precedence over a product. The list page gets the category and
                // a null searchText override.
                var page = Container.Resolve<ProductListPage>(
                            new ParameterOverride("category", _category),
                            new ParameterOverride("searchText", new InjectionParameter<ProductDTO>(null)));
                this.Navigation.PushAsync(page);
                // The menu page is inserted under the new page, so going back from it reaches the
                // menu rather than this page.
                this.Navigation.InsertPageBefore(ScreenHelper.GetMenuPage(), page);
                // Clearing it makes a later selection on this page go to the menu page.
                _category = null;
            }
            else if (_product != null)
            {
                var page = Container.Resolve<ProductDetailPage>(new ParameterOverride("product", _product));
                this.Navigation.PushAsync(page);
                this.Navigation.InsertPageBefore(ScreenHelper.GetMenuPage(), page);
                _product = null;
            }
            else
            {
                // With neither a category nor a product, the menu page itself is opened.
                this.Navigation.PushAsync(ScreenHelper.GetMenuPage());
            }
        }
    }
}
