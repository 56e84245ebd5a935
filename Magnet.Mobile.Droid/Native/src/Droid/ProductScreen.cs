/*
 * Shows the products of one category of SessionService.LastCartRestaurant, loaded through
 * ShopService into a RecyclerView. The category ID comes from saved state after recreation,
 * otherwise from the launching intent, and is saved again in OnSaveInstanceState.
 * CompanyService.ShowProductsAsGrid chooses both the layout manager and the adapter mode: a
 * two-column spaced grid or a vertical list. OnResume reloads when nothing has loaded yet or the
 * last success is five or more minutes old. Tapping a product opens OrderScreen. The cart icon
 * follows cart count messages from the hub until OnDestroy unsubscribes.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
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
    public class ProductScreen : BaseScreen
    {
        /// <summary>
        /// Falls back to 0 when neither saved state nor the intent carries categoryID.
        /// </summary>
        private int _categoryID;

        private IWaitingDialog _waitingDialog;
        private ITinyMessengerHub _hub;
        private TinyMessageSubscriptionToken _cartItemCountMessageToken;

        private ShopService _shopService;
        private CompanyService _companyService;
        private DateTime _lastRefreshDate;
        private List<ProductDTO> _productList;
        private ProductAdapter _productAdapter;

        private IMenuItem _cartMenuItem;

        private RecyclerView _mainRecyclerView;

        #region Create/Destroy Method
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _hub = Container.Resolve<ITinyMessengerHub>();
            _shopService = Container.Resolve<ShopService>();
            _companyService = Container.Resolve<CompanyService>();

            // A non-null bundle means the activity is being recreated, so the ID written by
            // OnSaveInstanceState takes priority over the intent.
            if (bundle != null)
            {
                _categoryID = bundle.GetInt("categoryID", 0);
            }
            else
            {
                _categoryID = Intent.GetIntExtra("categoryID", 0);
            }

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));

            SetContentView(Resource.Layout.product_screen);

            ViewDidLoad();
        }

        /// <summary>
        /// Stores the category ID, so that a recreated screen reloads the same category.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutInt("categoryID", _categoryID);
        }

        protected override void OnDestroy()
        {
            // Unsubscribes with the saved token, so the hub no longer delivers count messages to
            // this activity.
            _hub.Unsubscribe<CartItemCountMessage>(_cartItemCountMessageToken);

            base.OnDestroy();
        }
        #endregion

        #region Life Cycle
        public void ViewDidLoad()
        {
            this.Title = Lang.Get(LangKey.MENU);

            _cartItemCountMessageToken = _hub.Subscribe<CartItemCountMessage>(CartItemCountUpdated);

            InitializeViewControls();
        }
        #endregion

        #region JActionBar
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Adds the cart icon only when ordering is enabled. int.Parse throws FormatException
            // if LAST_CART_TEXT is not integer text.
            if (SessionService.LastCartRestaurant.IsOrderingEnabled)
            {
                CartIconView cartIconView = new CartIconView(this) { CartItemCount = int.Parse(CartService.LAST_CART_TEXT) };
                cartIconView.Click += (s, e) =>
                {
                    var intent = new Intent(this, typeof(CartScreen));
                    this.StartActivity(intent);
                };
                _cartMenuItem = menu.Add(CartService.LAST_CART_TEXT);
                _cartMenuItem.SetActionView(cartIconView);
                _cartMenuItem.SetShowAsAction(ShowAsAction.Always);
            }
            return base.OnCreateOptionsMenu(menu);
        }
        #endregion

        #region Events
        /// <summary>
        /// Example: coming back after 4 minutes keeps the list, while coming back after 5 or more
        /// reloads it.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (_productList == null ||
                (DateTime.Now.Subtract(_lastRefreshDate).TotalMinutes >= 5))
            {
                LoadList();
            }
        }
        #endregion

        #region UI Micro Logic
        private void InitializeViewControls()
        {
            _mainRecyclerView = FindViewById<RecyclerView>(Resource.Id.ProductScreenMainRecyclerView);
            // Grid mode uses two columns plus a decoration that adds 1-pixel gaps. List mode uses
            // a plain vertical list.
            if (_companyService.ShowProductsAsGrid)
            {
                _mainRecyclerView.AddItemDecoration(new ProductSpacesItemDecoration(1));
                var gridLayoutManager = new GridLayoutManager(this, 2);
                _mainRecyclerView.SetLayoutManager(gridLayoutManager);
            }
            else
            {
                var layoutManager = new LinearLayoutManager(this);
                _mainRecyclerView.SetLayoutManager(layoutManager);
            }
        }
        #endregion

        #region API
        private void LoadList()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            // Passes the current category ID. Despite its name, the callback handles a
            // ProductListResponse.
            _shopService.GetProductList(SessionService.LastCartRestaurant.ID, _categoryID, null, HandleGetCategoryListCompleted);
        }

        /// <summary>
        /// Runs on the UI thread because it touches the dialog and views. Success requires a
        /// Completed status, non-null Data and ErrorCode 0. Otherwise ShowErrorMessage receives
        /// Data, which may be null.
        /// </summary>
        void HandleGetCategoryListCompleted(RestResponse<ProductListResponse> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _lastRefreshDate = DateTime.Now;
                    _productList = new List<ProductDTO>(response.Data.ProductList);
                    // The adapter mode matches the layout manager chosen in
                    // InitializeViewControls, so grid cells and grid layout go together.
                    _productAdapter = new ProductAdapter(this, _productList, _companyService.ShowProductsAsGrid ? ProductListType.Grid : ProductListType.List);
                    _productAdapter.ItemClick += HandleItemClick;
                    _mainRecyclerView.SetAdapter(_productAdapter);
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
        #endregion

        #region Events
        /// <summary>
        /// The position indexes _productList, which is the same list the adapter was built from.
        /// </summary>
        void HandleItemClick(object sender, int position)
        {
            var product = _productList[position];
            var intent = new Intent(this, typeof(OrderScreen));
            intent.PutExtra("productID", product.ID);
            this.StartActivity(intent);
        }

        /// <summary>
        /// Replaces the icon with the new parsed count. InvalidateOptionsMenu then makes the
        /// framework rerun OnCreateOptionsMenu, which rebuilds the item from
        /// CartService.LAST_CART_TEXT.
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

        #region Helper Class
        /// <summary>
        /// Adds pixel gaps between grid cells. With two columns, even adapter positions sit in the
        /// left column and get a right gap, and every item gets a bottom gap.
        /// </summary>
        public class ProductSpacesItemDecoration : RecyclerView.ItemDecoration
        {
            private int _space;

            public ProductSpacesItemDecoration(int space)
            {
                this._space = space;
            }

            public override void GetItemOffsets(Android.Graphics.Rect outRect, Android.Views.View view, RecyclerView parent, RecyclerView.State state)
            {
                // Example with space 1: position 0 gets Right 1 and Bottom 1, and position 1 gets
                // only Bottom 1. A view with no adapter position (-1) gives -1 % 2 = -1 in C#, so
                // it gets only the bottom gap.
                if (parent.GetChildAdapterPosition(view) % 2 == 0)
                {
                    outRect.Right = _space;
                }
                outRect.Bottom = _space;
            }
        }
        #endregion
    }
}
