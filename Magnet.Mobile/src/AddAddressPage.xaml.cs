using System;
using System.Collections.Generic;
using System.Linq;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddAddressPage : ContentPage
    {
        IMessageDialog _messageDialog;
        IWaitingDialog _waitingDialog;
        ShopService _shopService;
        CompanyService _companyService;
        IUserService _userService;
        ISessionService _sessionService;

        Nullable<byte> _addressType;
        Nullable<int> _stateProvinceID;
        string _stateProvinceName;
        Nullable<int> _cityTownID;
        string _cityTownName;
        Nullable<int> _districtID;
        string _districtName;

		/// <summary>
		/// The services are stored before InitializeViewControls runs, because its visibility
		/// checks read _sessionService.
		/// </summary>
		public AddAddressPage(
            IWaitingDialog waitingDialog
            , IMessageDialog messageDialog
            , ShopService shopService
            , CompanyService companyService
            , IUserService userService
            , ISessionService sessionService)
		{
			InitializeComponent ();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;

            this.Title = Lang.Get(LangKey.ADD_NEW_ADDRESS);

            InitializeViewControls();
		}

        /// <summary>
        /// This sets the localized labels, shows only the fields the company's country asks for,
        /// and wires up the pickers and the save button.
        /// </summary>
        private void InitializeViewControls()
        {
            AddressTypeLabel.Text = Lang.Get(LangKey.ADDRESS_TYPE);
            AddressTypeButton.Text = Lang.Get(LangKey.PLEASE_SELECT);
            // The button stands in for the picker. Tapping it focuses the picker so the list of
            // address types opens.
            AddressTypeButton.Clicked += (sender, e) => {
                this.AddressTypePicker.Focus();
            };

            AddressTypePicker.ItemsSource = new List<object>
            {
                new { Name = Lang.Get(LangKey.HOME) }
                , new { Name = Lang.Get(LangKey.WORK) }
                , new { Name = Lang.Get(LangKey.CAMPUS) }
            };
#if FOREIGN_CODE // stores the index from 0 while DTO.AddressType counts from 1 (Home = 1), so a Home address was saved with no type; AddressTypePicker_SelectedIndexChanged in AddAddressPage.Pickers.cs stores index + 1
            AddressTypePicker.SelectedIndexChanged += (sender, e) => {
                // The picker index is stored as the address type, so the order of ItemsSource
                // fixes the value sent: Home is 0, Work is 1, Campus is 2. Reordering the list
                // changes what gets saved.
                _addressType = (byte)AddressTypePicker.SelectedIndex;

                AddressTypeButton.TextColor = Color.Black;
                // The button text must follow the same index order as ItemsSource above.
                AddressTypeButton.Text = AddressTypePicker.SelectedIndex == 0 
                    ? Lang.Get(LangKey.HOME)
                    : AddressTypePicker.SelectedIndex == 1
                        ? Lang.Get(LangKey.WORK)
                        : Lang.Get(LangKey.CAMPUS);
            };
#else
            AddressTypePicker.SelectedIndexChanged += AddressTypePicker_SelectedIndexChanged;
#endif

            // Single throws unless the country's AddressConfiguration has exactly one entry for
            // this field. Every field looked up below must appear once per country, or the page
            // fails while it is being built.
            Street1Frame.IsVisible = _sessionService.Company.Country.AddressConfiguration.Single(i => i.FieldID == (byte)CountryAddressConfiguration.Street1).IsVisible;
            Street1Label.Text = Lang.Get(LangKey.ADDRESS_STREET1);

            Street2Frame.IsVisible = _sessionService.Company.Country.AddressConfiguration.Single(i => i.FieldID == (byte)CountryAddressConfiguration.Street2).IsVisible;
            Street2Label.Text = Lang.Get(LangKey.ADDRESS_STREET2);

            Street3Frame.IsVisible = _sessionService.Company.Country.AddressConfiguration.Single(i => i.FieldID == (byte)CountryAddressConfiguration.Street3).IsVisible;
            Street3Label.Text = Lang.Get(LangKey.ADDRESS_STREET3);
            
            StateIDFrame.IsVisible = _sessionService.Company.Country.AddressConfiguration.Single(i => i.FieldID == (byte)CountryAddressConfiguration.StateProvince).IsVisible;
            StateIDLabel.Text = Lang.Get(LangKey.ADDRESS_STATE_PROVINCE);
            StateIDButton.Text = Lang.Get(LangKey.ADDRESS_STATE_PROVINCE);
#if FOREIGN_CODE // opens StateProvinceListPage, a popup page that exists nowhere, and calls ShowError, which exists nowhere; StateIDButton_Clicked in AddAddressPage.Pickers.cs pushes the existing StateProvincePage (a ContentPage) instead
            StateIDButton.Clicked += (sender, e) => {
                try
                {
                    // The current selection is passed in along with the country ID for the list.
                    var page = new StateProvinceListPage(_messageDialog, _shopService, _sessionService.Country.ID, _stateProvinceID);
                    page.StateProvinceSelected += StateProvincePage_StateProvinceSelected;
                    // PushAsync is not awaited, so the catch below sees only exceptions thrown
                    // before the push returns its task.
                    PopupNavigation.PushAsync(page);
                }
                catch(Exception ex)
                {
                    _messageDialog.ShowError(ex.Message);
                }
            };
#else
            StateIDButton.Clicked += StateIDButton_Clicked;
#endif

            StateFrame.IsVisible = _sessionService.Company.Country.AddressConfiguration.Single(i => i.FieldID == (byte)CountryAddressConfiguration.State).IsVisible;
            StateLabel.Text = Lang.Get(LangKey.ADDRESS_STATE_PROVINCE);

            CityIDFrame.IsVisible = _sessionService.Company.Country.AddressConfiguration.Single(i => i.FieldID == (byte)CountryAddressConfiguration.CityTown).IsVisible;
            CityIDLabel.Text = Lang.Get(LangKey.ADDRESS_CITY_TOWN);
            CityIDButton.Text = Lang.Get(LangKey.ADDRESS_CITY_TOWN);
#if FOREIGN_CODE // opens CityTownListPage, a popup page that exists nowhere, and calls ShowError, which exists nowhere; CityIDButton_Clicked in AddAddressPage.Pickers.cs pushes the existing CityTownPage (a ContentPage) instead
            CityIDButton.Clicked += (sender, e) => {
                try
                {
                    // The city list is scoped to the current _stateProvinceID, which is null if no
                    // state or province has been picked yet.
                    var page = new CityTownListPage(_messageDialog, _shopService, _stateProvinceID, _cityTownID);
                    page.CityTownSelected += CityTownPage_CityTownSelected;
                    PopupNavigation.PushAsync(page);
                }
                catch(Exception ex)
                {
                    _messageDialog.ShowError(ex.Message);
                }
            };
#else
            CityIDButton.Clicked += CityIDButton_Clicked;
#endif

            CityFrame.IsVisible = _sessionService.Company.Country.AddressConfiguration.Single(i => i.FieldID == (byte)CountryAddressConfiguration.City).IsVisible;
            CityLabel.Text = Lang.Get(LangKey.ADDRESS_CITY_TOWN);

            DistrictIDFrame.IsVisible = _sessionService.Company.Country.AddressConfiguration.Single(i => i.FieldID == (byte)CountryAddressConfiguration.District).IsVisible;
            DistrictIDLabel.Text = Lang.Get(LangKey.ADDRESS_DISTRICT);
            DistrictIDButton.Text = Lang.Get(LangKey.ADDRESS_DISTRICT);
#if FOREIGN_CODE // opens DistrictListPage, a popup page that exists nowhere, and calls ShowError, which exists nowhere; DistrictIDButton_Clicked in AddAddressPage.Pickers.cs pushes the existing DistrictPage (a ContentPage) instead
            DistrictIDButton.Clicked += (sender, e) => {
                try
                {
                    // The district list is scoped to the current _cityTownID, which is null until
                    // a city is picked.
                    var page = new DistrictListPage(_messageDialog, _shopService, _cityTownID, _districtID);
                    page.DistrictSelected += DistrictPage_DistrictSelected;
                    PopupNavigation.PushAsync(page);
                }
                catch(Exception ex)
                {
                    _messageDialog.ShowError(ex.Message);
                }
            };
#else
            DistrictIDButton.Clicked += DistrictIDButton_Clicked;
#endif

            DistrictFrame.IsVisible = _sessionService.Company.Country.AddressConfiguration.Single(i => i.FieldID == (byte)AddressFieldType.DistrictName).IsVisible;
            DistrictLabel.Text = Lang.Get(LangKey.ADDRESS_DISTRICT);

            PostCodeFrame.IsVisible = _sessionService.Company.Country.AddressConfiguration.Single(i => i.FieldID == (byte)CountryAddressConfiguration.PostalCode).IsVisible;
            PostCodeLabel.Text = Lang.Get(LangKey.ADDRESS_POSTAL_CODE);

            DirectionsFrame.IsVisible = _sessionService.Company.Country.AddressConfiguration.Single(i => i.FieldID == (byte)CountryAddressConfiguration.Directions).IsVisible;
            DirectionsLabel.Text = Lang.Get(LangKey.ADDRESS_DIRECTIONS);

            // The country's phone code is shown as a fixed prefix. PhoneEntry.Text is sent on its
            // own, without the code.
            CountryPhoneCodeLabel.Text = $"+{_sessionService.Company.Country.PhoneCode}";
            PhoneLabel.Text = Lang.Get(LangKey.PHONE);
            SaveButton.Text = Lang.Get(LangKey.SAVE);
            SaveButton.Clicked += (sender, e) => {
                SaveAddress();
            };
        }

        /// <summary>
        /// This runs when a state or province is picked in the popup list. It stores the choice and
        /// resets the dependent city and district choices.
        /// </summary>
        void StateProvincePage_StateProvinceSelected(object sender, StateProvinceDTO stateProvince)
        {
            _stateProvinceID = stateProvince.ID;
            _stateProvinceName = stateProvince.Name;

            StateIDButton.TextColor = Color.Black;
            StateIDButton.Text = _stateProvinceName;

            // A city and district belong to the previous state or province, so both IDs are
            // cleared when it changes. The name fields keep their old text, but the buttons go
            // back to their gray prompts.
            _cityTownID = null;
            CityIDButton.TextColor = Color.Gray;
            CityIDButton.Text = Lang.Get(LangKey.ADDRESS_CITY_TOWN);

            _districtID = null;
            DistrictIDButton.TextColor = Color.Gray;
            DistrictIDButton.Text = Lang.Get(LangKey.ADDRESS_DISTRICT);
        }

        /// <summary>
        /// This runs when a city or town is picked. It stores the choice and resets the district.
        /// </summary>
        void CityTownPage_CityTownSelected(object sender, CityTownDTO cityTown)
        {
            _cityTownID = cityTown.ID;
            _cityTownName = cityTown.Name;

            CityIDButton.TextColor = Color.Black;
            CityIDButton.Text = _cityTownName;

            // The district belongs to the previous city, so it is cleared. The chosen state or
            // province is kept.
            _districtID = null;
            DistrictIDButton.TextColor = Color.Gray;
            DistrictIDButton.Text = Lang.Get(LangKey.ADDRESS_DISTRICT);
        }

        /// <summary>
        /// This runs when a district is picked. Nothing depends on it, so nothing is reset.
        /// </summary>
        void DistrictPage_DistrictSelected(object sender, DistrictDTO district)
        {
            _districtID = district.ID;
            _districtName = district.Name;

            DistrictIDButton.TextColor = Color.Black;
            DistrictIDButton.Text = _districtName;
        }

        /// <summary>
        /// The address is sent only when FieldsAreValid passes. The waiting dialog is shown first
        /// and the result goes to HandleAddAddressCompleted.
        /// </summary>
        private void SaveAddress()
        {
            if (FieldsAreValid())
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                // The typed text and the picked IDs are both sent whether or not their frames are
                // visible. An ID that was never picked goes as null.
                _shopService.AddAddress(_addressType.Value
                    , Street1Entry.Text
                    , Street2Entry.Text
                    , Street3Entry.Text
                    , PostCodeEntry.Text
                    , StateEntry.Text
                    , _stateProvinceID
                    , CityEntry.Text
                    , _cityTownID
                    , DistrictEntry.Text
                    , _districtID
                    , DirectionsEntry.Text
                    , PhoneEntry.Text
                    , HandleAddAddressCompleted);
            }
        }
	}
}
