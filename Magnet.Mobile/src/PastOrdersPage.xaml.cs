/*
 * Shows the user's past orders in a list. Each time the page appears it shows a waiting dialog and
 * asks the shop service for the orders. The callback runs on the main thread, hides the dialog,
 * and either binds the orders or shows an error. Selecting a row pushes a detail page resolved
 * from the container, with the chosen order passed as its "order" constructor argument.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using System.Collections.Generic;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PastOrdersPage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        private ShopService _shopService;
        private IUserService _userService;

        public PastOrdersPage(IWaitingDialog waitingDialog, ShopService shopService, IUserService userService)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _shopService = shopService;
            _userService = userService;

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.PAST_ORDERS);

            PastOrdersListView.ItemSelected += PastOrdersListView_ItemSelected;
        }

        protected override void OnAppearing()
        {
            // Runs on every appearance, so the list is fetched again when returning from the
            // detail page.
            LoadList();

            base.OnAppearing();
        }

        void LoadList()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));

            _shopService.GetOrders(HandleGetPastOrdersCompleted);
        }

        private void PastOrdersListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection below raises this event again with a null item, which this
            // check ignores.
            if (e.SelectedItem != null)
            {
                var orderDTO = (OrderListDTO)e.SelectedItem;
                // Resetting the selection lets the same row be tapped again later.
                PastOrdersListView.SelectedItem = null;

                Navigation.PushAsync(Container.Resolve<PastOrderDetailPage>(new ParameterOverride("order", orderDTO)));
            }
        }

        private void HandleGetPastOrdersCompleted(RestResponse<BaseResponse<List<OrderListDTO>>> response)
        {
            // The service callback may arrive off the UI thread, and the dialog and list may only
            // be touched on the main thread.
            Device.BeginInvokeOnMainThread(() => { 
             _waitingDialog.Hide();

            // Success needs all three conditions: a completed transport, a body, and error code
            // zero. Anything else goes to the error message, even when Data is null.
            if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
            {
                response.Data.Data.ForEach(x =>
                {
                    // ToLocalTime treats Unspecified and Utc values as UTC and leaves Local values
                    // unchanged.
                    x.CreationDate = x.CreationDate.ToLocalTime();
                });

                PastOrdersListView.ItemsSource = response.Data.Data;
            }
            else
            {
                _shopService.ShowErrorMessage(this, response.Data);
            }
            });
        }
    }
}
