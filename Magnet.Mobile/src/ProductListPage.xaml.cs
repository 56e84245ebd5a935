/*
 * Shows the products of one category, or search results when no category is given, for the
 * restaurant of the session's last cart. The constructor stores the injected services and the
 * filter, then sets the title, an optional cart toolbar item and a layout chosen by the company
 * theme. Each time the page appears it shows a waiting dialog and requests the product list. The
 * callback returns to the main thread, hides the dialog, and either binds the list or shows an
 * error. Selecting a product pushes a detail page resolved from the container.
 */
using Magnet.Mobile.DTO;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Collections.Generic;
using System.Linq;

using Magnet.Mobile.Services;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductListPage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        
        private ShopService _shopService;

        private ISessionService _sessionService;

        private IMessageDialog _messageDialog;

        private CategoryDTO _category;
        private string _searchText;

        private List<ProductDTO> _productList;

        public bool ShowProductImage
        {
            get
            {
                // Counts the products that have an image. This needs _productList, which is
                // assigned only after a successful load.
                if(_productList.Where(x => x.Image != null).ToList().Count <= 0)
                {
                    return false;
                }

                return true;
            }
        }

        public int ShowProductImageGridWidth
        {
            get
            {
                // Gives a width of 90 to the image column when at least one product has an image.
                // For example, three products with one image gives 90, and none with images gives
                // 0.
                if (_productList.Where(x => x.Image != null).ToList().Count <= 0)
                {
                    return 0;
                }

                return 90;
            }
        }

        public ProductListPage(IWaitingDialog waitingDialog,
                               ShopService shopService,
                               ISessionService sessionService,
                               IMessageDialog messageDialog,
                               CategoryDTO category,
                               string searchText)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _shopService = shopService;
            _sessionService = sessionService;
            _messageDialog = messageDialog;

            _category = category;
            _searchText = searchText;
            
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            if(_category != null)
            {
                Title = _category.Name;
            }
            else
            {
                Title = Lang.Get(LangKey.SEARCH_RESULT);
            }
            
            // The cart toolbar item is added only when the company offers at least one order
            // method.
            if (_sessionService.Company.OrderMethods.Count > 0)
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    Text = CartService.DEFAULT_TOOLBAR_CART_ITEM_TEXT
                });
            }

            // The theme sets the template, margin and column span. The list and single layouts use
            // one column and the grid layout uses two. Any other value keeps the settings from the
            // XAML.
            switch (_sessionService.Company.Theme.ProductListType)
            {
                case ProductListType.ListType:
                    ProductCollectionView.ItemTemplate = ProductListDataTemplate;
                    ProductCollectionView.Margin       = 0;
                    MainGridItemsLayout.Span         = 1;

                    break;
                case ProductListType.GridType:
                    ProductCollectionView.ItemTemplate = ProductListGridDataTemplate;
                    ProductCollectionView.Margin       = 10;
                    MainGridItemsLayout.Span         = 2;
                    break;
                case ProductListType.SingleType:
                    ProductCollectionView.ItemTemplate = ProductListSingleDataTemplate;
                    ProductCollectionView.Margin       = 10;
                    MainGridItemsLayout.Span         = 1;
                    break;
            }

            ProductCollectionView.SelectionChanged += ProductListView_ItemSelected;
        }

        private void ProductListView_ItemSelected(object sender, SelectionChangedEventArgs e)
        {
            // Holds the first item of the new selection, or null when the selection is empty. It
            // is passed as the constructor argument named product.
            object item = e.CurrentSelection.FirstOrDefault();

            _ = Navigation.PushAsync(Container.Resolve<ProductDetailPage>(new Unity.Resolution.ParameterOverride("product", item)));
        }

        private void LoadProducts()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));

            // An ID of 0 is sent when there is no category, as on a search page.
            _shopService.GetProductList(_sessionService.LastCartRestaurant.ID, _category != null ? _category.ID : 0, _searchText,
                                        HandleGetProductListCompleted);
        }

        protected override void OnAppearing()
        {
            // The list reloads each time the page appears, including on return from a detail page.
            LoadProducts();

            base.OnAppearing();
        }

        private void HandleGetProductListCompleted(RestResponse<ProductListResponse> response)
        {
            // UI changes from the callback are run on the main thread.
            Device.BeginInvokeOnMainThread(() => 
            {
                _waitingDialog.Hide();

                // The load succeeds only when the request completed, data is present and the error
                // code is 0. Otherwise response.Data, which may be null, is passed to the error
                // display.
                if (response.ResponseStatus == RestResponseStatus.Completed &&
                    response.Data != null &&
                    response.Data.ErrorCode == 0)
                {
                    _productList = response.Data.ProductList;
                    ProductCollectionView.ItemsSource = _productList;
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}
