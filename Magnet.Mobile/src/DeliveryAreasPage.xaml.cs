/*
 * Shows the delivery areas for the restaurant of the session's last cart. Each time the page
 * appears, it shows a waiting dialog and asks the shop service for the list. The callback switches
 * to the main thread, hides the dialog, and then either binds the list to the list view or shows
 * an error.
 */
using System.Collections.Generic;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DeliveryAreasPage : ContentPage
	{
		private IWaitingDialog _waitingDialog;
		private IMessageDialog _messageDialog;
		private ShopService _shopService;
		private CompanyService _companyService;
		private IUserService _userService;
		private ISessionService _sessionService;

		private List<DeliveryAreaDTO> _deliveryAreaList;

		public DeliveryAreasPage(
			IWaitingDialog waitingDialog,
			IMessageDialog messageDialog,
			ShopService shopService,
			CompanyService companyService,
			IUserService userService,
			ISessionService sessionService
			)
		{
			InitializeComponent();

            _waitingDialog = waitingDialog;
			_messageDialog = messageDialog;
			_shopService = shopService;
			_companyService = companyService;
			_userService = userService;
			_sessionService = sessionService;

			Title = Lang.Get(LangKey.DELIVERY_AREAS);
        }

		protected override void OnAppearing()
		{
			// Loads on every appearance, so coming back to the page fetches the list again.
			LoadList();
			
			base.OnAppearing();
		}

		private void LoadList()
		{
			_waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));

			// The result comes back through the callback, not a return value. LastCartRestaurant
			// must already be set.
			_shopService.GetDeliveryAreaList(
				_sessionService.LastCartRestaurant.ID,
				HandleGetDeliveryAreaListCompleted
			);
		}

		private void HandleGetDeliveryAreaListCompleted(RestResponse<BaseResponse<List<DeliveryAreaDTO>>> response)
		{
			// The dialog and the list view are UI objects, so the callback's work runs on the main
			// thread.
			Device.BeginInvokeOnMainThread(() =>
			{
				_waitingDialog.Hide();

				// Success needs a completed request, a body, and an ErrorCode of zero. In every
				// other case the code falls through to the error message; when Data is null, the
				// code and message passed there are null.
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
					_deliveryAreaList = response.Data.Data;

					DeliveryAreaListView.ItemsSource = _deliveryAreaList;
					return;
				}
				_shopService.ShowErrorMessage(this, (ErrorCode?)response.Data?.ErrorCode, response.Data?.Message);
			});
		}
	}
}
