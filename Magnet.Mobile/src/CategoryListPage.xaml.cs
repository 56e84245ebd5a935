/*
 * Shows the child categories of one parent category and opens a product list when one of them is
 * tapped. The constructor stores its services and the parent, then sets the title. It adds a cart
 * toolbar item when the session's company has any order methods, and it hooks the selection
 * handler. On first appearance the page shows a waiting dialog and requests the category list for
 * the last cart restaurant. The callback moves to the main thread, hides the dialog, and then
 * either binds the list or shows an error.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategoryListPage : ContentPage
    {
        IWaitingDialog _waitingDialog;
        ShopService _shopService;
        ISessionService _sessionService;
        CategoryDTO _parentCategory;
        /// <summary>
        /// Stays null until a load succeeds, so OnAppearing requests the list again after a failure
        /// but not after a success.
        /// </summary>
        List<CategoryDTO> _categoryList;

        public CategoryListPage(IWaitingDialog waitingDialog, ShopService shopService, ISessionService sessionService, CategoryDTO parentCategory)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _shopService = shopService;
            _sessionService = sessionService;
            _parentCategory = parentCategory;
            InitializeViewControls();
        }
        private void InitializeViewControls()
        {
            Title = _parentCategory.Name;

            if (_sessionService.Company.OrderMethods.Count > 0)
            {
                ToolbarItems.Add(new ToolbarItem { Text = CartService.DEFAULT_TOOLBAR_CART_ITEM_TEXT });
            }

            CategoryCollectionView.SelectionChanged += CategoryCollectionView_SelectionChanged;
        }
        private void CategoryCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.CurrentSelection == null) return;
            // Clearing the selection afterwards lets the same category be tapped again. That reset
            // raises this event again with an empty selection, which this count check ignores.
            if (e.CurrentSelection.Count == 1)
            {
                var category = (CategoryDTO)e.CurrentSelection[0];
                // The overrides fill the product page's constructor parameters with this category
                // and a null searchText.
                Navigation.PushAsync(Container.Resolve<ProductListPage>(new Unity.Resolution.ParameterOverride("category", category),
                                                                        new Unity.Resolution.ParameterOverride("searchText", null)));
            }
            ((CollectionView)sender).SelectedItem = null;
        }
        protected override void OnAppearing()
        {
            if (_categoryList == null)
            {
                LoadCategories();
            }

            base.OnAppearing();
        }
        void LoadCategories()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            _shopService.GetCategoryList(_sessionService.LastCartRestaurant.ID, _parentCategory.ID, HandleGetCategoryListCompleted);
        }
        void HandleGetCategoryListCompleted(RestResponse<CategoryListResponse> response)
        {
            // The callback may run off the UI thread, and the dialog and the view must be updated
            // on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // A load counts as a success only when the request completed, a body came back and
                // its ErrorCode is 0. Every other case reaches the error message, where Data may
                // be null.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _categoryList = response.Data.CategoryList;
                    CategoryCollectionView.ItemsSource = _categoryList;
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
                return;
            });
        }
    }
}
