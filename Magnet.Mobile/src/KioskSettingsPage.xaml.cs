/*
 * Configures a kiosk by turning a numeric company code into a chosen company, restaurant and
 * optional table, which are saved to the session before the splash page opens. The action button
 * has two phases, chosen by _hasCompanyDetail: first it parses the code and requests the company
 * preview, whose handler then requests full company details and fills the restaurant picker; once
 * details are loaded, it saves the selection. Picking a restaurant requests its tables, and
 * editing the code discards everything loaded so far. When the page is not opened to update
 * settings and the session already holds kiosk company and restaurant IDs, the form stays hidden
 * and the page goes straight to the splash page once the preview arrives. Every service callback
 * switches to the main thread before touching controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KioskSettingsPage : ContentPage
    {
        IWaitingDialog _waitingDialog;
        IMessageDialog _messageDialog;
        IUserService _userService;
        ISessionService _sessionService;
        ShopService _shopService;
        CompanyService _companyService;

        /// <summary>
        /// True when the page is opened to change existing settings; false lets an already
        /// configured kiosk skip the form.
        /// </summary>
        private bool _updateSettings;
        /// <summary>
        /// Decides what ActionButton does: false means load the company from the code, true means
        /// save the selection.
        /// </summary>
        private bool _hasCompanyDetail;
        private List<RestaurantDTO> _restaurants;
        private RestaurantDTO _selectedRestaurant;
        private List<RestaurantTableDTO> _tables;
        /// <summary>
        /// Null means no table, either because none was picked or because the "Please Select" entry
        /// was chosen.
        /// </summary>
        private RestaurantTableDTO _selectedTable;
        
        private CompanyPreviewDTO _companyPreview;
        private CompanyDTO _company;

        public KioskSettingsPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog,
            IUserService userService, ISessionService sessionService, ShopService shopService,
            CompanyService companyService, bool updateSettings)
        {
            // Must run before InitializeViewControls, which subscribes to and reads the XAML
            // controls.
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _userService = userService;
            _sessionService = sessionService;
            _shopService = shopService;
            _companyService = companyService;
            _updateSettings = updateSettings;
            _hasCompanyDetail = false;
            _restaurants = new List<RestaurantDTO>();

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            // Formatting and resource lookups on this thread use the English culture from here on.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en");
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
            CodeEntry.TextChanged += CodeEntry_TextChanged;
            ActionButton.Clicked += ActionButton_Clicked;
            ActionButton.Text = "Next";
            RestaurantPicker.SelectedIndexChanged += RestaurantPicker_SelectedIndexChanged;
            TablePicker.SelectedIndexChanged += TablePicker_SelectedIndexChanged;

            // In update mode, saved settings are only shown as a summary; the operator still has
            // to enter a code again.
            if (_updateSettings)
            {
                if (_sessionService.KioskCompanyID != null)
                {
                    if (_sessionService.KioskRestaurantID != null)
                    {
                        FillFields();
                    }
                }
            }

            if (_updateSettings == false)
            {
                if (_sessionService.KioskCompanyID != null)
                {
                    if (_sessionService.KioskRestaurantID != null)
                    {
                        // The form is hidden while the preview loads;
                        // HandleGetCompanyPreviewCompleted shows it again only if the request
                        // fails.
                        MainLayout.IsVisible = false;
                        _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                        _shopService.GetCompanyPreview((int)_sessionService.KioskCompanyID, HandleGetCompanyPreviewCompleted);
                    }
                }
            }
        }

        /// <summary>
        /// Each time the page appears, the user service's language, tokens and profile are cleared.
        /// </summary>
        protected override void OnAppearing()
        {
            _userService.LanguageCode = string.Empty;
            _userService.DeviceToken = string.Empty;
            _userService.CartToken = string.Empty;
            _userService.SessionToken = string.Empty;
            _userService.Profile = null;
            base.OnAppearing();
        }

        private void CodeEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit to the code invalidates the loaded company, so the button goes back to
            // "Next" and the pickers are emptied by UpdateViewControls.
            _hasCompanyDetail = false;
            _restaurants = null;
            _selectedRestaurant = null;
            _tables = null;
            _selectedRestaurant = null;
            RestaurantNameLabel.Text = string.Empty;
            TableNameLabel.Text = string.Empty;
            UpdateViewControls();
        }

        private void ActionButton_Clicked(object sender, EventArgs e)
        {
            if (_hasCompanyDetail)
            {
                if (_selectedRestaurant != null)
                {
                    // Company is assigned before KioskCompanyID, which is read back from it on the
                    // next line.
                    _sessionService.CompanyPreview = _companyPreview;
                    _sessionService.Company = _company;
                    _sessionService.KioskCompanyID = _sessionService.Company.ID;
                    _sessionService.KioskRestaurantID = _selectedRestaurant.ID;
                    _sessionService.KioskRestaurantTable = _selectedTable;
                    Navigation.PushModalAsync(Container.Resolve<SplashPage>(), false);
                }
                else
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), "Please select restaurant", Lang.Get(LangKey.OK));
                }
            }
            else
            {
                LoadAppPreview();
            }
        }

        private void RestaurantPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen, including after ItemsSource is set to
            // null.
            if (RestaurantPicker.SelectedIndex != -1)
            {
                // The picker items are built from _restaurants in the same order, so the picker
                // index is also the list index.
                _selectedRestaurant = _restaurants[RestaurantPicker.SelectedIndex];
                RestaurantNameLabel.Text = RestaurantPicker.SelectedItem.ToString();
                // The previous restaurant's tables are cleared before the new ones are requested,
                // so a stale table can't be saved.
                _tables = null;
                TablePicker.ItemsSource = null;
                _selectedTable = null;
                TableNameLabel.Text = string.Empty;
                LoadTables();
            }
        }

        private void TablePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TablePicker.SelectedIndex != -1)
            {
                // Index 0 is the "Please Select" entry added in HandleRestaurantTablesCompleted,
                // and real tables are shifted by one: SelectedIndex 3 maps to _tables[2].
                if (TablePicker.SelectedIndex == 0)
                {
                    _selectedTable = null;
                }
                else
                {
                    _selectedTable = _tables[TablePicker.SelectedIndex - 1];
                }
                TableNameLabel.Text = TablePicker.SelectedItem.ToString();
            }
        }

        public void RestaurantsViewTapped(object sender, EventArgs e)
        {
            RestaurantPicker.Focus();
        }

        private void TablesTapped(object sender, EventArgs e)
        {
            TablePicker.Focus();
        }

        /// <summary>
        /// Only blank or whitespace text is rejected here; LoadAppPreview checks that the code is
        /// numeric.
        /// </summary>
        protected bool FieldsAreValid()
        {
            if (string.IsNullOrWhiteSpace(CodeEntry.Text))
            {
                _messageDialog.Show(
                    Lang.Get(LangKey.WARNING),
                    string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CODE)),
                    Lang.Get(LangKey.OK)
                );
                return false;
            }

            return true;
        }


        private void LoadAppPreview()
        {
            if (FieldsAreValid())
            {
                // Text that is not a whole number or is out of Int32 range is rejected here;
                // FieldsAreValid only rejects blank text.
                int companyID;
                if (!int.TryParse(CodeEntry.Text, out companyID))
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CODE)), Lang.Get(LangKey.OK));
                    return;
                }
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                _shopService.GetCompanyPreview(companyID, HandleGetCompanyPreviewCompleted);
            }
        }

        private void HandleGetCompanyPreviewCompleted(RestResponse<BaseResponse<CompanyPreviewDTO>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // A request counts as successful only when it completed, returned data and
                // reported ErrorCode 0.
                if (response.ResponseStatus == RestResponseStatus.Completed &&
                    response.Data != null && response.Data.ErrorCode == 0)
                {
                    _companyPreview = response.Data.Data;

                    // Auto-continue path: only CompanyPreview is refreshed, and the session's
                    // stored company and IDs are used as they are.
                    if (_updateSettings == false)
                    {
                        if (_sessionService.KioskCompanyID != null)
                        {
                            if (_sessionService.KioskRestaurantID != null)
                            {
                                _sessionService.CompanyPreview = _companyPreview;
                                Navigation.PushModalAsync(Container.Resolve<SplashPage>(), false);
                                return;
                            }
                        }
                    }

                    // In every other case the full company is loaded so that its restaurants can
                    // be offered.
                    LoadCompany();
                }
                else
                {
                    // The form is shown again because the auto-continue path hid it before the
                    // request.
                    MainLayout.IsVisible = true;
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        public void LoadCompany()
        {

            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));

            // Any platform other than iOS is reported as Android. The app version is sent along
            // with the company ID.
            DeviceType deviceType = (DeviceInfo.Platform == DevicePlatform.iOS) ? DeviceType.iPhone : DeviceType.Android;

            _shopService.GetCompany(_companyPreview.ID, deviceType,
                AppInfo.VersionString, HandleGetCompanyCompleted);
        }

        private void HandleGetCompanyCompleted(RestResponse<CompanyResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed &&
                    response.Data != null && response.Data.ErrorCode == 0)
                {
                    _company = response.Data.Company;
                    _hasCompanyDetail = true;
                    _restaurants = _company.Restaurants;
                    // Only the names go to the picker; RestaurantPicker_SelectedIndexChanged maps
                    // the index back to _restaurants.
                    RestaurantPicker.ItemsSource = _restaurants.Select(x => x.Name).ToList();
                    UpdateViewControls();
                }
                else
                {

                    // "Try again" reruns LoadCompany with the same preview. Cancel does nothing,
                    // so the button stays "Next" and another click restarts from the code.
                    _messageDialog.Confirm(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CONNECTION_ERROR),
                        Lang.Get(LangKey.TRY_AGAIN), Lang.Get(LangKey.CANCEL),
                        new Action(() => { LoadCompany(); }), null);
                }
            });
        }

        private void LoadTables()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
            _shopService.GetRestaurantTables(_selectedRestaurant.ID, HandleRestaurantTablesCompleted);
        }

        private void HandleRestaurantTablesCompleted(RestResponse<BaseResponse<List<RestaurantTableDTO>>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed &&
                    response.Data != null && response.Data.ErrorCode == 0)
                {
                    _tables = response.Data.Data;
                    List<string> tableList = _tables.Select(x => x.Name).ToList();
                    // The placeholder at index 0 lets the operator pick no table, which
                    // TablePicker_SelectedIndexChanged turns into null.
                    tableList.Insert(0, "Please Select");
                    TablePicker.ItemsSource = tableList;
                }
                else
                {
                    // Retrying reloads tables for whichever restaurant is selected when the
                    // operator confirms.
                    _messageDialog.Confirm(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CONNECTION_ERROR),
                        Lang.Get(LangKey.TRY_AGAIN), Lang.Get(LangKey.CANCEL),
                        new Action(() => { LoadTables(); }), null);
                }
            });
        }

        /// <summary>
        /// Shows or hides the restaurant and table sections and sets the button label to match
        /// _hasCompanyDetail. Resetting also drops both pickers' items.
        /// </summary>
        private void UpdateViewControls()
        {
            if (_hasCompanyDetail)
            {
                CompanyNameLabel.Text = _company.Name;
                ActionButton.Text = "Save";
                RestaurantsView.IsVisible = true;
                TablesView.IsVisible = true;
            }
            else
            {
                CompanyNameLabel.Text = string.Empty;
                ActionButton.Text = "Next";
                RestaurantsView.IsVisible = false;
                RestaurantPicker.ItemsSource = null;
                TablePicker.ItemsSource = null;
                TablesView.IsVisible = false;
            }
        }

        /// <summary>
        /// Builds a summary such as "Company / Restaurant / Table" from the session, leaving out
        /// the table part when no table was saved. Single throws unless exactly one restaurant in
        /// the session's company has the saved ID.
        /// </summary>
        private void FillFields()
        {
            string savedInformation = string.Empty;
            RestaurantDTO savedRestaurant = _sessionService.Company.Restaurants.Where(x => x.ID == _sessionService.KioskRestaurantID).Single();
            savedInformation = _sessionService.Company.Name + " / " + savedRestaurant.Name;
            if (_sessionService.KioskRestaurantTable != null)
            {
                savedInformation += " / " + _sessionService.KioskRestaurantTable.Name;
            }
            SavedInformationLabel.Text = savedInformation;
            SavedInformationLayout.IsVisible = true;

            // The summary is for display only, so the form still starts in the code entry phase.
            _hasCompanyDetail = false;
            UpdateViewControls();
        }
    }
}
