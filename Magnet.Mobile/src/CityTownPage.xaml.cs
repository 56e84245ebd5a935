/*
 * Shows the cities and towns of one state or province and reports the one the user taps. Each time
 * the page appears, it asks the shop service for the list for the session's company and province.
 * The reply arrives in a callback that fills the list view on the main thread. A tap raises
 * CityTownSelected and then pops the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CityTownPage : ContentPage
    {
        public event CityTownSelectedHandler CityTownSelected;

        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;
        /// <summary>
        /// Set once in the constructor and sent with every list request.
        /// </summary>
        private int _stateProvinceID;

        public CityTownPage(IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService, int stateProvinceID)
        {
            InitializeComponent();

            this._messageDialog = messageDialog;
            this._shopService = shopService;
            this._companyService = companyService;
            this._userService = userService;
            this._sessionService = sessionService;
            this._stateProvinceID = stateProvinceID;
            this.Title = Lang.Get(LangKey.ADDRESS_CITY_TOWN);
            this.InitializeViewControls();
        }

        protected override void OnAppearing()
        {
            // Runs on every appearance, so coming back to this page fetches the list again.
            LoadList();
            base.OnAppearing();
        }

        private void InitializeViewControls()
        {
            CityTownListView.ItemSelected += CityTownsListView_ItemSelected;
        }

        private void LoadList()
        {
            // Needs _sessionService.Company to be set; the list arrives later in
            // HandleGetCityTownListCompleted.
            _shopService.GetCityTownList(_sessionService.Company.ID, _stateProvinceID, HandleGetCityTownListCompleted);
        }

        private void HandleGetCityTownListCompleted(RestResponse<BaseResponse<System.Collections.Generic.List<CityTownDTO>>> response)
        {
            // Moves the work onto the main thread before the list view is touched.
            Device.BeginInvokeOnMainThread(() => {
                // Success needs the request to complete, a non-null body and ErrorCode 0; anything
                // else shows an error.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    this.CityTownListView.ItemsSource = response.Data.Data;
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        private void CityTownsListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            CityTownDTO cityTown = (CityTownDTO)e.SelectedItem;
            // Raised before PopAsync, so handlers run while this page is still on the navigation
            // stack.
            OnCityTownSelected(cityTown);
            this.Navigation.PopAsync();
        }

        public void OnCityTownSelected(CityTownDTO cityTown)
        {
            // Does nothing when there are no subscribers.
            CityTownSelected?.Invoke(this, cityTown);
        }
    }
}
