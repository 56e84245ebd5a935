/*
 * Shows the states and provinces of the session's company and returns the user's pick to whoever
 * opened the page. Each time the page appears, LoadList asks the shop service for the list, and
 * the callback binds it to the list view on the main thread or shows an error. Picking a row
 * raises StateProvinceSelected with that item, then pops this page off the navigation stack.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
    {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class StateProvincePage : ContentPage
        {
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;

        #region Events

        /// <summary>
        /// Raised with the chosen state or province, with this page as the sender.
        /// </summary>
        public event StateProvinceSelectedHandler StateProvinceSelected;

        #endregion
        public StateProvincePage(IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService)
            {
            InitializeComponent();

            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;

            Title = Lang.Get(LangKey.ADDRESS_STATE_PROVINCE);

            InitializeViewControls();
            }

        protected override void OnAppearing()
            {
            LoadList();
            base.OnAppearing();
            }

        private void InitializeViewControls()
            {
            StateProvincesListView.ItemSelected += StateProvincesListView_ItemSelected;
            }

        private void LoadList()
            {
            // The list is limited to the session's current company, and the result arrives through
            // the callback rather than as a return value.
            _shopService.GetStateProvinceList(_sessionService.Company.ID, HandleGetStateProvinceListCompleted);
            }

        private void HandleGetStateProvinceListCompleted(RestResponse<BaseResponse<System.Collections.Generic.List<StateProvinceDTO>>> response)
            {
            // The list view and error dialog are UI elements, so this work is moved onto the main
            // thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // The list is bound only if the request completed, a body came back and ErrorCode
                // is zero; any other result goes to the service's error display.
                if(response.ResponseStatus == RestResponseStatus.Completed &&
                      response.Data != null && response.Data.ErrorCode == 0)
                    {
                    StateProvincesListView.ItemsSource = response.Data.Data;
                    }
                else
                    {
                    _shopService.ShowErrorMessage(this, response.Data);
                    }
            });
            }

        private void StateProvincesListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
            {
            StateProvinceDTO stateProvince = (StateProvinceDTO)e.SelectedItem;

            // Listeners are told about the choice before the page is popped, while this page is
            // still on the stack.
            OnStateProvinceSelected(stateProvince);

            Navigation.PopAsync();
            }

        public void OnStateProvinceSelected(StateProvinceDTO stateProvince)
        {
        // If nobody has subscribed, the null-conditional invoke does nothing.
        StateProvinceSelected?.Invoke(this, stateProvince);
        }
    }
    }
