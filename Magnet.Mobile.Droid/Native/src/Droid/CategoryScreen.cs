/*
 * Shows the menu categories of the restaurant in SessionService.LastCartRestaurant, loaded through
 * ShopService into a RecyclerView. OnCreate resolves the services and inflates the layout, and
 * ViewDidLoad subscribes to cart count messages and sets a vertical list layout. Each OnResume
 * reloads when nothing has loaded yet or the last success is five or more minutes old. The
 * completion callback runs on the UI thread: on success it copies the restaurant's order methods
 * into the session and builds a new adapter, and otherwise it shows an error. Tapping a category
 * opens ProductScreen. The adapter's buttons open the delivery area, payment method or working
 * hour screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;

using TinyMessenger;

using Magnet.Mobile;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Magnet.Mobile.Shared;


namespace Magnet.Mobile.Droid
{
    [Activity]
    public class CategoryScreen : BaseScreen
    {
        private IWaitingDialog _waitingDialog;
        private IJsonHelper _jsonHelper;
        private ITinyMessengerHub _hub;
        /// <summary>
        /// Kept so that OnDestroy can remove exactly this subscription from the hub.
        /// </summary>
        private TinyMessageSubscriptionToken _cartItemCountMessageToken;

        private ShopService _shopService;
        /// <summary>
        /// Set only on a successful load. Before that, the null _categoryList is what triggers
        /// loading.
        /// </summary>
        private DateTime _lastRefreshDate;
        /// <summary>
        /// Stays null until the first successful response, so every OnResume retries until one
        /// succeeds.
        /// </summary>
        private List<CategoryDTO> _categoryList;
        private CategoryAdapter _categoryAdapter;

        /// <summary>
        /// Remains null when ordering is disabled, because no cart item is added then.
        /// CartItemCountUpdated checks for this.
        /// </summary>
        private IMenuItem _cartMenuItem;

        private RecyclerView _mainRecyclerView;
        private RecyclerView.LayoutManager _layoutManager;

        #region Create/Destroy Method
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _jsonHelper = Container.Resolve<IJsonHelper>();
            _hub = Container.Resolve<ITinyMessengerHub>();
            _shopService = Container.Resolve<ShopService>();

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));

            SetContentView(Resource.Layout.category_screen);

            ViewDidLoad();
        }

        /// <summary>
        /// Unsubscribes before the activity goes away, so the hub no longer delivers count messages
        /// to it.
        /// </summary>
        protected override void OnDestroy()
        {
            _hub.Unsubscribe<CartItemCountMessage>(_cartItemCountMessageToken);

            base.OnDestroy();
        }
        #endregion

        #region Life Cycle
        public void ViewDidLoad()
        {
            this.Title = Lang.Get(LangKey.MENU);

            // The subscription starts at creation, while the cart menu item may not exist yet. The
            // handler ignores messages until it does.
            _cartItemCountMessageToken = _hub.Subscribe<CartItemCountMessage>(CartItemCountUpdated);

            InitializeViewControls();
        }
        #endregion

        #region JActionBar
        /// <summary>
        /// Adds the cart icon only when the restaurant allows ordering. int.Parse throws
        /// FormatException if LAST_CART_TEXT is not integer text.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (SessionService.LastCartRestaurant.IsOrderingEnabled)
            {
                CartIconView cartIconView = new CartIconView(this) { CartItemCount = int.Parse(CartService.LAST_CART_TEXT) };
                cartIconView.Click += (s, e) =>
                {
                    var intent = new Intent(this, typeof(CartScreen));
                    this.StartActivity(intent);
                };
                // The item's title is the count text, but the CartIconView set as its action view
                // is what appears in the bar.
                _cartMenuItem = menu.Add(CartService.LAST_CART_TEXT);
                _cartMenuItem.SetActionView(cartIconView);
                _cartMenuItem.SetShowAsAction(ShowAsAction.Always);
            }
            return base.OnCreateOptionsMenu(menu);
        }
        #endregion

        #region Events
        /// <summary>
        /// Runs on first display and on every return. Example: coming back after 4 minutes keeps
        /// the list, while coming back after 5 or more reloads it.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (_categoryList == null ||
                (DateTime.Now.Subtract(_lastRefreshDate).TotalMinutes >= 5))
            {
                LoadList();
            }
        }
        #endregion

        #region UI Micro Logic
        private void InitializeViewControls()
        {
            _mainRecyclerView = FindViewById<RecyclerView>(Resource.Id.CategoryScreenMainRecyclerView);
            _layoutManager = new LinearLayoutManager(this);
            _mainRecyclerView.SetLayoutManager(_layoutManager);
        }
        #endregion

        #region API
        /// <summary>
        /// The waiting dialog shown here is hidden in the callback on both the success path and the
        /// error path.
        /// </summary>
        private void LoadList()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            _shopService.GetCategoryList(SessionService.LastCartRestaurant.ID, null, HandleGetCategoryListCompleted);
        }

        /// <summary>
        /// Work goes through RunOnUiThread because it touches the dialog and views. Success
        /// requires a Completed status, non-null Data and ErrorCode 0. Anything else goes to
        /// ShowErrorMessage, possibly with null Data.
        /// </summary>
        void HandleGetCategoryListCompleted(RestResponse<CategoryListResponse> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _lastRefreshDate = DateTime.Now;
                    SessionService.LastCartRestaurant.OrderMethods = response.Data.OrderMethods;
                    // Single throws unless exactly one restaurant in SessionService.Company has
                    // the current ID.
                    SessionService.Company.Restaurants.Single(x => x.ID == SessionService.LastCartRestaurant.ID).OrderMethods = response.Data.OrderMethods;
                    // The click handler reads this same list, so a position from the adapter
                    // indexes the item it displayed.
                    _categoryList = new List<CategoryDTO>(response.Data.CategoryList);
                    // A fresh adapter is built on each refresh and its click handlers are attached
                    // before it is set on the RecyclerView.
                    _categoryAdapter = new CategoryAdapter(this, _categoryList, CategoryListType.List);
                    _categoryAdapter.ItemClick += HandleItemClick;
                    _categoryAdapter.ButtonClick += HandleButtonClick;
                    _mainRecyclerView.SetAdapter(_categoryAdapter);
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
        #endregion

        #region Events
        void HandleItemClick(object sender, int position)
        {
            var category = _categoryList[position];
            var intent = new Intent(this, typeof(ProductScreen));
            intent.PutExtra("categoryID", category.ID);
            this.StartActivity(intent);
        }

        /// <summary>
        /// Indexes 1, 2 and 3 open screens, and any other value is ignored. The payment methods
        /// travel as JSON text because the intent extra holds a string. isReadOnly opens that
        /// screen for viewing only.
        /// </summary>
        void HandleButtonClick(object sender, int buttonIndex)
        {
            switch (buttonIndex)
            {
                case 1:
                    var deliveryAreaIntent = new Intent(this, typeof(DeliveryAreaScreen));
                    this.StartActivity(deliveryAreaIntent);
                    break;
                case 2:
                    var paymentDeliveryIntent = new Intent(this, typeof(PaymentMethodScreen));
                    paymentDeliveryIntent.PutExtra("isReadOnly", true);
                    paymentDeliveryIntent.PutExtra("paymentMethods", _jsonHelper.SerializeObject(SessionService.LastCartRestaurant.PaymentMethods));
                    this.StartActivity(paymentDeliveryIntent);
                    break;
                case 3:
                    var workingHourIntent = new Intent(this, typeof(WorkingHourScreen));
                    this.StartActivity(workingHourIntent);
                    break;
            }
        }

        /// <summary>
        /// Builds a new icon with the parsed count and swaps it in. It then calls
        /// InvalidateOptionsMenu, which makes the framework call OnCreateOptionsMenu again, and
        /// that rebuilds the item from CartService.LAST_CART_TEXT.
        /// </summary>
        protected void CartItemCountUpdated(CartItemCountMessage message)
        {
            RunOnUiThread(() =>
            {
                if (_cartMenuItem != null)
                {
                    CartIconView cartIconView = new CartIconView(this) { CartItemCount = int.Parse(message.ItemCountText) };
                    cartIconView.Click += (s, e) =>
                    {
                        var intent = new Intent(this, typeof(CartScreen));
                        this.StartActivity(intent);
                    };
                    _cartMenuItem.SetActionView(cartIconView);
                    InvalidateOptionsMenu();
                }
            });
        }
        #endregion
    }
}
