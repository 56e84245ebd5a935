/*
 * Shows the tables of the restaurant tied to the session's last cart and reports the one the user
 * picks. Each time the page appears, it shows a waiting dialog and requests the tables from the
 * shop service; the completion callback hides the dialog and fills the list. Picking a row raises
 * TableSelected and then closes the page.
 */
using System.Collections.Generic;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TableListPage : ContentPage
    {
        private IMessageDialog _messageDialog;
        private IWaitingDialog _waitingDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;

        /// <summary>
        /// Raised through OnTableSelected with the picked table, with this page as sender.
        /// </summary>
        public event TableSelectedHandler TableSelected;

        public TableListPage(IMessageDialog messageDialog,
                                ShopService shopService,
                                CompanyService companyService, 
                                IUserService userService,
                                ISessionService sessionService,
                                IWaitingDialog waitingDialog)
        {
			InitializeComponent();

            _messageDialog = messageDialog;
            _waitingDialog = waitingDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;

			InitializeViewControls();
		}

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.TABLE);

            TablesListView.ItemSelected += HandlePaymentMethodSelected;
        }

		protected override void OnAppearing()
		{
            // The dialog is hidden in HandleRestaurantTablesCompleted, whatever the outcome of the
            // request.
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

            _shopService.GetRestaurantTables(_sessionService.LastCartRestaurant.ID,
                                                HandleRestaurantTablesCompleted);
			
            base.OnAppearing();
		}

        private void HandlePaymentMethodSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var restaurantTable = (RestaurantTableDTO)e.SelectedItem;

            OnTableSelected(restaurantTable);

            // The event is raised before the page is popped, so subscribers run while this page is
            // still on the stack.
            Navigation.PopAsync();
        }

        private void HandleRestaurantTablesCompleted(RestResponse<BaseResponse<List<RestaurantTableDTO>>> response)
        {
            // The response callback may run off the UI thread, so the dialog and list are touched
            // only on the main thread.
            Device.BeginInvokeOnMainThread(() =>
			{
                _waitingDialog.Hide();

				// The list is filled only for a completed request with data and error code 0; any
				// other response leaves the current items and shows no message.
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
                    this.TablesListView.ItemsSource = response.Data.Data;
				}
			});
        }

        public void OnTableSelected(RestaurantTableDTO restaurantTable)
        {
            TableSelected?.Invoke(this, restaurantTable);
        }
    }
}
