/*
 * Lets the user look up an address by typing, shows the matching places in a list, and opens a pin
 * page for the place picked. Each text change goes to the shop service's place search, and the
 * results fill the list. Picking a place shows a waiting dialog and asks the same service for that
 * place's details. Both service calls report back through callbacks, which switch to the main
 * thread before touching any control.
 */
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class SearchAddressPage: ContentPage
    {
        private IMessageDialog _messageDialog;
        private IWaitingDialog _waitingDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;

		#region Constructors

        public SearchAddressPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService)
		{
			InitializeComponent();
            
            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;

            InitializeViewControls();
        }

		#endregion

		#region Methods

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.ADD_NEW_ADDRESS);

            SearchAddressTitleLabel.Text = Lang.Get(LangKey.SEARCH_ADDRESS);

            // Every text change starts its own search with the current text, including an empty
            // text when the box is cleared.
            AddressSearchBar.TextChanged += (s, e) =>
            {
                string keyword = e.NewTextValue;
                _shopService.SearchPlace(keyword, HandlePlaceSearchCompleted);
            };

            AddressesListView.ItemSelected += AddressesListView_ItemSelected;
        }

        private void AddressesListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, so no detail request is made
            // then.
            if (e.SelectedItem != null)
            {
                PlaceDTO selectedPlce = (PlaceDTO)e.SelectedItem;
                _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
                _shopService.GetPlaceDetail(selectedPlce.PlaceID, HandleGetPlaceDetailCompleted);
            }
        }

        private void HandleGetPlaceDetailCompleted (RestResponse<BaseResponse<PlaceDTO>> response){
            Xamarin.Forms.Device.BeginInvokeOnMainThread(()=>{
                // The dialog is hidden on every outcome; on failure nothing else changes and the
                // list stays as it was.
                _waitingDialog.Hide();
                if(response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0){
                    AddressesListView.IsVisible = false;
                    var place = response.Data.Data;

                    // ParameterOverride passes the fetched place as the constructor argument named
                    // "place" when the container builds PinAddressPage.
                    Navigation.PushAsync(Container.Resolve<PinAddressPage>(new Unity.Resolution.ParameterOverride("place", place)), true);
                }
            }) ;
        }

        private void HandlePlaceSearchCompleted(RestResponse<BaseResponse<List<PlaceDTO>>> response)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                // A search counts as successful only if the request completed, a body came back
                // and its ErrorCode is 0.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    AddressesListView.IsVisible = true;
                    AddressesListView.ItemsSource = response.Data.Data;
                }
                else
                {
                    // Any failed search hides the list, so results from an earlier search are not
                    // left on show.
                    AddressesListView.IsVisible = false;
                }
            });
        }
        #endregion

        #region Overrides

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, also when coming back from the pin page, so the search box
            // gets focus again.
            AddressSearchBar.Focus();
        }

		#endregion
    }
}
