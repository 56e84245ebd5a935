/*
 * Shows the districts of one city or town for the session's company and reports the one the user
 * picks. Each time the page appears it asks the shop service for the list; the callback fills the
 * list view or shows an error. Picking a row raises DistrictSelected and then pops the page.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DistrictPage : ContentPage
	{
		private IMessageDialog _messageDialog;
		private ShopService _shopService;
		private CompanyService _companyService;
		private IUserService _userService;
		private ISessionService _sessionService;
		/// <summary>
		/// City or town whose districts are requested, fixed when the page is built.
		/// </summary>
		private int _cityTownID;

		public event DistrictSelectedHandler DistrictSelected;

		public DistrictPage(IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService, int cityTownID)
		{
			InitializeComponent();

			this._messageDialog = messageDialog;
			this._shopService = shopService;
			this._companyService = companyService;
			this._userService = userService;
			this._sessionService = sessionService;
			this._cityTownID = cityTownID;

			this.Title = Lang.Get(LangKey.ADDRESS_DISTRICT);

			InitializeViewControls();
		}

		protected override void OnAppearing()
		{
			// Runs on every appearance, so the list is fetched again whenever the page is shown.
			LoadList();

			base.OnAppearing();
		}

		private void InitializeViewControls()
		{
			this.DistrictListView.ItemSelected += DistrictsListView_ItemSelected;
		}

		private void LoadList()
		{
			_shopService.GetDistrictList(_sessionService.Company.ID, _cityTownID, HandleGetDistrictListCompleted);
		}

		private void HandleGetDistrictListCompleted(RestResponse<BaseResponse<List<DistrictDTO>>> response)
		{
			// Moved to the UI thread because the list view and error message are UI work.
			Device.BeginInvokeOnMainThread(() =>
			{
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
					this.DistrictListView.ItemsSource = response.Data.Data;
				}
				else
				{
					// A failed request, a missing body or a nonzero ErrorCode all come here, and
					// the list keeps its earlier items.
					_shopService.ShowErrorMessage(this, response.Data);
				}
			});
		}

		private void DistrictsListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			DistrictDTO district = (DistrictDTO)e.SelectedItem;

			OnDistrictSelected(district);

			// Subscribers are invoked before the page is popped.
			Navigation.PopAsync();
		}

		public void OnDistrictSelected(DistrictDTO district)
		{
			DistrictSelected?.Invoke(this, district);
		}
	}
}
