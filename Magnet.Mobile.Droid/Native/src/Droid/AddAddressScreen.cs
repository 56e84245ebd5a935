/*
 * Android activity where the user enters a new address and submits it through ShopService. Which
 * fields are shown and which are required comes from the session company's country address
 * configuration, looked up by field type. Address type, state/province, city/town and district are
 * chosen on separate screens started for a result. OnActivityResult stores the chosen ID and name,
 * and clears any choice further down the chain of state, then city, then district. Picked values
 * survive activity recreation through OnSaveInstanceState and the bundle read in OnCreate. Saving
 * runs FieldsAreValid before AddAddress, whose callback reports the outcome and finishes the
 * activity on success.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// Screen for adding an address. Picker selections are kept in the nullable fields below, and
    /// InitializeViewControls builds the controls from them.
    /// </summary>
    [Activity]
    public class AddAddressScreen : BaseScreen
    {
        #region Controlls

        /// <summary>
        /// Each address field has a LinearLayout row, whose visibility follows the country
        /// configuration, plus the EditText or picker Button inside it. All of them are looked up
        /// in InitializeViewControls.
        /// </summary>
        private Button _addressTypeButton;
        private LinearLayout _street1LinearLayout;
        private EditText _street1EditText;
        private LinearLayout _street2LinearLayout;
        private EditText _street2EditText;
        private LinearLayout _street3LinearLayout;
        private EditText _street3EditText;
        private LinearLayout _stateProvinceIDLinearLayout;
        private Button _stateProvinceIDButton;
        private LinearLayout _stateProvinceNameLinearLayout;
        private EditText _stateProvinceNameEditText;
        private LinearLayout _cityTownIDLinearLayout;
        private Button _cityTownIDButton;
        private LinearLayout _cityTownNameLinearLayout;
        private EditText _cityTownNameEditText;
        private LinearLayout _districtIDLinearLayout;
        private Button _districtIDButton;
        private LinearLayout _districtNameLinearLayout;
        private EditText _districtNameEditText;
        private LinearLayout _postalCodeLinearLayout;
        private EditText _postalCodeEditText;
        private LinearLayout _directionsLinearLayout;
        private EditText _directionsEditText;
        private TextView _countryPhoneCodeTextView;
        private EditText _phoneEditText;
        private Button _saveButton;

        #endregion

        #region Properties

        /// <summary>
        /// Services resolved from the container in OnCreate. They stay null until those resolves
        /// run.
        /// </summary>
        private ShopService _shopService;
        private IUserService _userService;
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private IJsonHelper _jsonHelper;

        /// <summary>
        /// Address type chosen on AddressTypeScreen. It is null until picked, and FieldsAreValid
        /// rejects the save while it is null.
        /// </summary>
        private byte? _addressType;
        /// <summary>
        /// Picked state/province, where null means nothing picked. The ID gates the city/town
        /// picker; the name is shown on the button and saved across recreation.
        /// </summary>
        private int? _stateProvinceID;
        private string _stateProvinceName;
        /// <summary>
        /// Picked city/town. Its ID is cleared when a new state/province is picked, and it gates
        /// the district picker.
        /// </summary>
        private int? _cityTownID;
        private string _cityTownName;
        /// <summary>
        /// Picked district. Its ID is cleared whenever a new state/province or city/town is picked.
        /// </summary>
        private int? _districtID;
        private string _districtName;

        #endregion

        #region Methods

        #region Life Cycle Methods

        /// <summary>
        /// Resolves the services and inflates the layout. It then restores the picker selections
        /// from the saved bundle, if there is one, and only after that builds the controls, so the
        /// buttons can show the restored values.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Resolved before ViewDidLoad, because the click handlers and validation wired there
            // use these services.
            _shopService = Container.Resolve<ShopService>();
            _userService = Container.Resolve<IUserService>();
            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _messageDialog = Container.Resolve<IMessageDialog>();
            _jsonHelper = Container.Resolve<IJsonHelper>();

            this.Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            this.SetContentView(Resource.Layout.add_address_screen);

            // bundle is null on a first launch. It is set only when Android recreates the activity
            // after OnSaveInstanceState.
            if (bundle != null)
            {
                // Bundle bytes are signed in this binding, so the type was stored as sbyte, and
                // casting back to byte restores it. For example, 200 is stored as -56 and read
                // back as 200.
                sbyte addressTypeValue = bundle.GetByte("addressType");

                // A missing key reads as 0, so 0 is taken as no value. An address type or ID of 0
                // is therefore not restored and stays null.
                if (addressTypeValue != 0)
                    _addressType = (byte)addressTypeValue;

                int stateProvinceIDValue = bundle.GetInt("stateProvinceID");

                if (stateProvinceIDValue != 0)
                    _stateProvinceID = stateProvinceIDValue;


                // GetString gives null for a key that OnSaveInstanceState skipped, which keeps the
                // name null.
                _stateProvinceName = bundle.GetString("stateProvinceName");

                int cityTownIDValue = bundle.GetInt("cityTownID");

                if (cityTownIDValue != 0)
                    _cityTownID = cityTownIDValue;

                _cityTownName = bundle.GetString("cityTownName");

                int districtIDValue = bundle.GetInt("districtID");

                if (districtIDValue != 0)
                    _districtID = districtIDValue;

                _districtName = bundle.GetString("districtName");
            }

            // Runs after the restore above, so InitializeViewControls sees the restored
            // selections.
            this.ViewDidLoad();
        }
        
        /// <summary>
        /// Writes each picker selection that has a value. Unset ones are left out, so OnCreate
        /// reads them back as 0 or null and keeps them unset.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Unchecked cast to sbyte for PutByte. Values above 127 wrap to negatives, and the
            // byte cast in OnCreate undoes this.
            if (_addressType.HasValue)
                outState.PutByte("addressType", (sbyte)_addressType.Value);

            if (_stateProvinceID.HasValue)
                outState.PutInt("stateProvinceID", _stateProvinceID.Value);

            if (_stateProvinceName != null)
                outState.PutString("stateProvinceName", _stateProvinceName);

            if (_cityTownID.HasValue)
                outState.PutInt("cityTownID", _cityTownID.Value);

            if (_cityTownName != null)
                outState.PutString("cityTownName", _cityTownName);

            if (_districtID.HasValue)
                outState.PutInt("districtID", _districtID.Value);

            if (_districtName != null)
                outState.PutString("districtName", _districtName);

            base.OnSaveInstanceState(outState);
        }
        
        #endregion

        #region public Methods

        /// <summary>
        /// Sets the localized title and wires up all controls. OnCreate calls it after the bundle
        /// is restored.
        /// </summary>
        public void ViewDidLoad()
        {
            this.Title = Lang.Get(LangKey.ADD_NEW_ADDRESS);
            this.InitializeViewControls();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Finds every control, sets hints from Lang, shows or hides each field row from the
        /// country's AddressConfiguration, and attaches the click handlers. A picker button shows
        /// the picked name in black when it has a value, and a gray prompt otherwise.
        /// </summary>
        private void InitializeViewControls()
        {
            _addressTypeButton = this.FindViewById<Button>(Resource.Id.AddAddressScreenAddressTypeButton);

            // A restored type is shown by its EnumHelper text. Otherwise the prompt text keeps the
            // layout's default color.
            if (_addressType.HasValue)
            {
                _addressTypeButton.SetTextColor(Color.Black);
                _addressTypeButton.Text = EnumHelper.AddressTypeToString((AddressType)_addressType.Value);
            }
            else
                _addressTypeButton.Text = Lang.Get(LangKey.ADDRESS_TYPE);

            // The request code passed is the picker's own result code constant. OnActivityResult
            // matches on the result code the picker returns.
            _addressTypeButton.Click += (s, e) =>
            {
                var intent = new Intent(this, typeof(AddressTypeScreen));
                this.StartActivityForResult(intent, AddressTypeScreen.AddressTypeResultCode);
                //Initiating navigation to AddressTypeScreen by Intent.
            };

            _street1LinearLayout = this.FindViewById<LinearLayout>(Resource.Id.AddAddressScreenStreet1LinearLayout);
            // Single throws unless the configuration holds exactly one entry for Street1, and the
            // same holds for every field type looked up below and in FieldsAreValid. Gone, unlike
            // Invisible, also frees the row's space.
            _street1LinearLayout.Visibility = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Street1).IsVisible ? ViewStates.Visible : ViewStates.Gone;

            _street1EditText = this.FindViewById<EditText>(Resource.Id.AddAddressScreenStreet1EditText);
            _street1EditText.Hint = Lang.Get(LangKey.ADDRESS_STREET1);

            _street2LinearLayout = this.FindViewById<LinearLayout>(Resource.Id.AddAddressScreenStreet2LinearLayout);
            _street2LinearLayout.Visibility = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Street2).IsVisible ? ViewStates.Visible : ViewStates.Gone;

            _street2EditText = this.FindViewById<EditText>(Resource.Id.AddAddressScreenStreet2EditText);
            _street2EditText.Hint = Lang.Get(LangKey.ADDRESS_STREET2);

            _street3LinearLayout = this.FindViewById<LinearLayout>(Resource.Id.AddAddressScreenStreet3LinearLayout);
            _street3LinearLayout.Visibility = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Street3).IsVisible ? ViewStates.Visible : ViewStates.Gone;

            _street3EditText = this.FindViewById<EditText>(Resource.Id.AddAddressScreenStreet3EditText);
            _street3EditText.Hint = Lang.Get(LangKey.ADDRESS_STREET3);

            _stateProvinceIDLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.AddAddressScreenStateProvinceIDLinearLayout);
            _stateProvinceIDLinearLayout.Visibility = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.StateProvinceID).IsVisible ? ViewStates.Visible : ViewStates.Gone;

            _stateProvinceIDButton = this.FindViewById<Button>(Resource.Id.AddAddressScreenStateProvinceIDButton);

            if (_stateProvinceID.HasValue)
            {
                _stateProvinceIDButton.SetTextColor(Color.Black);
                _stateProvinceIDButton.Text = _stateProvinceName;
            }
            else
            {
                _stateProvinceIDButton.SetTextColor(Color.Gray);
                _stateProvinceIDButton.Text = Lang.Get(LangKey.ADDRESS_STATE_PROVINCE);
            }

            // The state/province picker needs no parent ID, so it always opens.
            _stateProvinceIDButton.Click += (s, e) =>
            {
                var intent = new Intent(this, typeof(StateProvinceScreen));
                this.StartActivityForResult(intent, StateProvinceScreen.StateProvinceResultCode);
                //Initiating navigation to StateProvinceScreen by Intent.
            };

            _stateProvinceNameLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.AddAddressScreenStateProvinceNameLinearLayout);
            _stateProvinceNameLinearLayout.Visibility = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.StateProvinceName).IsVisible ? ViewStates.Visible : ViewStates.Gone;

            _stateProvinceNameEditText = this.FindViewById<EditText>(Resource.Id.AddAddressScreenStateProvinceNameEditText);
            _stateProvinceNameEditText.Hint = Lang.Get(LangKey.ADDRESS_STATE_PROVINCE);

            // The name box is filled from the picked or restored state/province name. After
            // recreation it therefore holds the same name as the button.
            if (_stateProvinceName != null) _stateProvinceNameEditText.Text = _stateProvinceName;

            _cityTownIDLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.AddAddressScreenCityTownIDLinearLayout);
            _cityTownIDLinearLayout.Visibility = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.CityTownID).IsVisible ? ViewStates.Visible : ViewStates.Gone;

            _cityTownIDButton = this.FindViewById<Button>(Resource.Id.AddAddressScreenCityTownIDButton);

            if (_cityTownID.HasValue)
            {
                _cityTownIDButton.SetTextColor(Color.Black);
                _cityTownIDButton.Text = _cityTownName;
            }
            else
            {
                _cityTownIDButton.SetTextColor(Color.Gray);
                _cityTownIDButton.Text = Lang.Get(LangKey.ADDRESS_CITY_TOWN);
            }

            // City/town choices depend on the state/province. The click does nothing until one is
            // picked, and then passes its ID to CityTownScreen as the stateProvinceID extra.
            _cityTownIDButton.Click += (s, e) =>
            {
                if (_stateProvinceID.HasValue)
                {
                    var intent = new Intent(this, typeof(CityTownScreen));
                    intent.PutExtra("stateProvinceID", _stateProvinceID.Value);
                    this.StartActivityForResult(intent, CityTownScreen.CityTownResultCode);
                    //Initiating navigation to CityTownScreen by Intent.
                }
            };

            _cityTownNameLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.AddAddressScreenCityTownNameLinearLayout);
            _cityTownNameLinearLayout.Visibility = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.CityTownName).IsVisible ? ViewStates.Visible : ViewStates.Gone;

            _cityTownNameEditText = this.FindViewById<EditText>(Resource.Id.AddAddressScreenCityTownNameEditText);
            _cityTownNameEditText.Hint = Lang.Get(LangKey.ADDRESS_CITY_TOWN);

            if (_cityTownName != null) _cityTownNameEditText.Text = _cityTownName;

            _districtIDLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.AddAddressScreenDistrictIDLinearLayout);
            _districtIDLinearLayout.Visibility = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.DistrictID).IsVisible ? ViewStates.Visible : ViewStates.Gone;

            _districtIDButton = this.FindViewById<Button>(Resource.Id.AddAddressScreenDistrictIDButton);

            if (_districtID.HasValue)
            {
                _districtIDButton.SetTextColor(Color.Black);
                _districtIDButton.Text = _districtName;
            }
            else
            {
                _districtIDButton.SetTextColor(Color.Gray);
                _districtIDButton.Text = Lang.Get(LangKey.ADDRESS_DISTRICT);
            }

            // The same gate one level down: the district picker opens only after a city/town is
            // picked, and receives its ID as the cityTownID extra.
            _districtIDButton.Click += (s, e) =>
            {
                if (_cityTownID.HasValue)
                {
                    var intent = new Intent(this, typeof(DistrictScreen));
                    intent.PutExtra("cityTownID", _cityTownID.Value);
                    this.StartActivityForResult(intent, DistrictScreen.DistrictResultCode);
                    //Initiating navigation to DistrictScreen by Intent.
                }
            };

            _districtNameLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.AddAddressScreenDistrictNameLinearLayout);
            _districtNameLinearLayout.Visibility = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.DistrictName).IsVisible ? ViewStates.Visible : ViewStates.Gone;

            _districtNameEditText = this.FindViewById<EditText>(Resource.Id.AddAddressScreenDistrictNameEditText);
            _districtNameEditText.Hint = Lang.Get(LangKey.ADDRESS_DISTRICT);

            if (_districtName != null) _districtNameEditText.Text = _districtName;

            _postalCodeLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.AddAddressScreenPostalCodeLinearLayout);
            _postalCodeLinearLayout.Visibility = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.PostalCode).IsVisible ? ViewStates.Visible : ViewStates.Gone;

            _postalCodeEditText = this.FindViewById<EditText>(Resource.Id.AddAddressScreenPostalCodeEditText);
            _postalCodeEditText.Hint = Lang.Get(LangKey.ADDRESS_POSTAL_CODE);

            _directionsLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.AddAddressScreenDirectionsLinearLayout);
            _directionsLinearLayout.Visibility = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Directions).IsVisible ? ViewStates.Visible : ViewStates.Gone;

            _directionsEditText = this.FindViewById<EditText>(Resource.Id.AddAddressScreenDirectionsEditText);
            _directionsEditText.Hint = Lang.Get(LangKey.ADDRESS_DIRECTIONS);

            _countryPhoneCodeTextView = this.FindViewById<TextView>(Resource.Id.AddAddressScreenCountryPhoneCodeTextView);
            // The country phone code is shown as a fixed prefix; for example, a PhoneCode of 44
            // displays as +44. SaveAddress sends only the phone box text, without this prefix.
            _countryPhoneCodeTextView.Text = String.Format("+{0}", SessionService.Company.Country.PhoneCode);

            _phoneEditText = this.FindViewById<EditText>(Resource.Id.AddAddressScreenPhoneEditText);
            _phoneEditText.Hint = Lang.Get(LangKey.PHONE);

            _saveButton = this.FindViewById<Button>(Resource.Id.AddAddressScreenSaveButton);
            _saveButton.Text = Lang.Get(LangKey.SAVE);
            // Save goes through SaveAddress, which validates before calling the service.
            _saveButton.Click += (s, e) =>
            {
                //Management by this method after user presses on _saveButton.
                this.SaveAddress();
            };
        }

        // Validates the fields and sends the new address to the shop service.
        private void SaveAddress()
        {
            // When validation fails, nothing is sent and no waiting dialog is shown.
            // FieldsAreValid has already shown the warning.
            if (this.FieldsAreValid())
            {
                // The waiting dialog stays up until HandleAddAddressCompleted hides it on the UI
                // thread.
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                // _addressType.Value cannot throw here, because FieldsAreValid returned false when
                // it was null. The nullable IDs are passed as they are, so an unpicked state, city
                // or district goes as null next to the typed name texts.
                _shopService.AddAddress(_addressType.Value, _street1EditText.Text,
                                        _street2EditText.Text, _street3EditText.Text, _postalCodeEditText.Text,
                                        _stateProvinceNameEditText.Text, _stateProvinceID, _cityTownNameEditText.Text,
                                        _cityTownID, _districtNameEditText.Text, _districtID, _directionsEditText.Text,
                                        _phoneEditText.Text, HandleAddAddressCompleted);
            }
        }

        //Validation on address type with essential information.
        protected bool FieldsAreValid()
        {
            // Checks run in a fixed order and stop at the first failure, so the user sees one
            // warning naming the first missing or invalid field. Address type is checked first and
            // is required whatever the configuration says.
            if (!_addressType.HasValue)
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_TYPE)), Lang.Get(LangKey.OK));
                return false;
            }

            CountryAddressConfigurationDTO street1Configuration = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Street1);

            // A field counts as required only when its configuration marks it both visible and
            // required. Hidden fields are never checked, and whitespace-only text counts as empty.
            if (street1Configuration.IsVisible && street1Configuration.IsRequired && String.IsNullOrWhiteSpace(_street1EditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_STREET1)), Lang.Get(LangKey.OK));
                return false;
            }

            CountryAddressConfigurationDTO street2Configuration = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Street2);

            if (street2Configuration.IsVisible && street2Configuration.IsRequired && String.IsNullOrWhiteSpace(_street2EditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_STREET2)), Lang.Get(LangKey.OK));
                return false;
            }

            CountryAddressConfigurationDTO street3Configuration = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Street3);

            if (street3Configuration.IsVisible && street3Configuration.IsRequired && String.IsNullOrWhiteSpace(_street3EditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_STREET3)), Lang.Get(LangKey.OK));
                return false;
            }

            CountryAddressConfigurationDTO stateProvinceIDConfiguration = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.StateProvinceID);

            // For picker fields, the test is whether an ID was picked, not the text shown on the
            // button.
            if (stateProvinceIDConfiguration.IsVisible && stateProvinceIDConfiguration.IsRequired && !_stateProvinceID.HasValue)
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_STATE_PROVINCE)), Lang.Get(LangKey.OK));
                return false;
            }

            CountryAddressConfigurationDTO stateProvinceNameConfiguration = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.StateProvinceName);

            if (stateProvinceNameConfiguration.IsVisible && stateProvinceNameConfiguration.IsRequired && String.IsNullOrWhiteSpace(_stateProvinceNameEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_STATE_PROVINCE)), Lang.Get(LangKey.OK));
                return false;
            }

            CountryAddressConfigurationDTO cityTownIDConfiguration = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.CityTownID);

            if (cityTownIDConfiguration.IsVisible && cityTownIDConfiguration.IsRequired && !_cityTownID.HasValue)
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_CITY_TOWN)), Lang.Get(LangKey.OK));
                return false;
            }

            CountryAddressConfigurationDTO cityTownNameConfiguration = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.CityTownName);

            if (cityTownNameConfiguration.IsVisible && cityTownNameConfiguration.IsRequired && String.IsNullOrWhiteSpace(_cityTownNameEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_CITY_TOWN)), Lang.Get(LangKey.OK));
                return false;
            }

            CountryAddressConfigurationDTO districtIDConfiguration = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.DistrictID);

            if (districtIDConfiguration.IsVisible && districtIDConfiguration.IsRequired && !_districtID.HasValue)
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_DISTRICT)), Lang.Get(LangKey.OK));
                return false;
            }

            CountryAddressConfigurationDTO districtNameConfiguration = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.DistrictName);

            if (districtNameConfiguration.IsVisible && districtNameConfiguration.IsRequired && String.IsNullOrWhiteSpace(_districtNameEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_DISTRICT)), Lang.Get(LangKey.OK));
                return false;
            }

            CountryAddressConfigurationDTO postalCodeConfiguration = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.PostalCode);

            if (postalCodeConfiguration.IsVisible && postalCodeConfiguration.IsRequired && String.IsNullOrWhiteSpace(_postalCodeEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_POSTAL_CODE)), Lang.Get(LangKey.OK));
                return false;
            }

            // The postal format is checked even when the field is optional, but only when it is
            // visible, non-blank, and the country has a PostalCodeRegEx. A null pattern accepts
            // any text.
            if (postalCodeConfiguration.IsVisible && !String.IsNullOrWhiteSpace(_postalCodeEditText.Text) && SessionService.Company.Country.PostalCodeRegEx != null)
            {
                if (!ValidationHelper.IsValidPostalCode(SessionService.Company.Country.PostalCodeRegEx, _postalCodeEditText.Text))
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.ERROR_INVALID_POSTAL_CODE), Lang.Get(LangKey.OK));
                    return false;
                }
            }

            CountryAddressConfigurationDTO directionsConfiguration = SessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Directions);

            if (directionsConfiguration.IsVisible && directionsConfiguration.IsRequired && String.IsNullOrWhiteSpace(_directionsEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_DIRECTIONS)), Lang.Get(LangKey.OK));
                return false;
            }

            // Phone is always required, whatever the configuration. This check uses IsNullOrEmpty,
            // so whitespace-only text passes here and is left to the pattern check below.
            if (String.IsNullOrEmpty(_phoneEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PHONE)), Lang.Get(LangKey.OK));
                return false;
            }

            // With no PhoneRegEx for the country, any non-empty phone text is accepted.
            if (SessionService.Company.Country.PhoneRegEx != null)
            {
                if (!ValidationHelper.IsValidPhoneNumber(SessionService.Company.Country.PhoneRegEx, _phoneEditText.Text))
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.PHONE_IS_NOT_VALID), Lang.Get(LangKey.OK));
                    return false;
                }
            }

            // Reached only when every check above has passed.
            return true;
        }

        /// <summary>
        /// Callback given to AddAddress. Success needs a Completed status, a response body and
        /// ErrorCode 0. Anything else, including a response with null Data, goes to
        /// ShowErrorMessage.
        /// </summary>
        private void HandleAddAddressCompleted(RestResponse<BaseResponse> response)
        {
            // Dialog and activity calls are posted to the UI thread, where Android requires view
            // work to run.
            this.RunOnUiThread(() =>
                {
                    // Hidden first in both outcomes, closing the dialog opened in SaveAddress.
                    _waitingDialog.Hide();

                    //Management address completed on user screen if address added by api.
                    if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                    {
                        // Finish runs from the message's action, so the screen closes only after
                        // the user acknowledges the success message.
                        _messageDialog.Show(this, Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.ADD_NEW_ADDRESS_COMPLETED), Lang.Get(LangKey.OK), () => this.Finish());
                    }
                    else
                        _shopService.ShowErrorMessage(this, response.Data);
                });
        }

        /// <summary>
        /// Receives picker results. Each branch stores the picked type or ID and name, updates its
        /// button, and resets the pickers that depend on it.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Branches match the result code the picker returned, not requestCode. Each picker
            // must finish with its own result code constant for its branch to run.
            if ((int)resultCode == AddressTypeScreen.AddressTypeResultCode)
            {
                // GetIntExtra returns 0 when the extra is missing. The int is then narrowed to
                // byte and stored as a picked type.
                _addressType = (byte)data.GetIntExtra(AddressTypeScreen.AddressTypeExtraKeyName, 0);

                _addressTypeButton.SetTextColor(Color.Black);
                _addressTypeButton.Text = data.GetStringExtra(AddressTypeScreen.AddressTypeExtraValueName);
            }

            if ((int)resultCode == StateProvinceScreen.StateProvinceResultCode)
            {
                // After this branch the ID always has a value, even 0 when the extra is missing,
                // so FieldsAreValid treats the state/province as picked.
                _stateProvinceID = data.GetIntExtra(StateProvinceScreen.StateProvinceIDExtraName, 0);
                _stateProvinceName = data.GetStringExtra(StateProvinceScreen.StateProvinceNameExtraName);

                _stateProvinceIDButton.SetTextColor(Color.Black);
                _stateProvinceIDButton.Text = _stateProvinceName;

                // using state dropdown erases the CityTown and District selected values
                _cityTownID = null;
                // With this ID null, FieldsAreValid treats city/town as unpicked, and the district
                // picker stays closed until a new city/town is chosen.
                _cityTownIDButton.SetTextColor(Color.Gray);
                _cityTownIDButton.Text = Lang.Get(LangKey.ADDRESS_CITY_TOWN);

                _districtID = null;
                _districtIDButton.SetTextColor(Color.Gray);
                _districtIDButton.Text = Lang.Get(LangKey.ADDRESS_DISTRICT);
            }

            if ((int)resultCode == CityTownScreen.CityTownResultCode)
            {
                _cityTownID = data.GetIntExtra(CityTownScreen.CityTownIDExtraName, 0);
                _cityTownName = data.GetStringExtra(CityTownScreen.CityTownNameExtraName);

                _cityTownIDButton.SetTextColor(Color.Black);
                _cityTownIDButton.Text = _cityTownName;

                // using CityTown dropdown erases the District selected values
                _districtID = null;
                // District is reset because DistrictScreen was opened with the previous
                // city/town's ID.
                _districtIDButton.SetTextColor(Color.Gray);
                _districtIDButton.Text = Lang.Get(LangKey.ADDRESS_DISTRICT);
            }

            if ((int)resultCode == DistrictScreen.DistrictResultCode)
            {
                // District is the last level, so nothing further is reset.
                _districtID = data.GetIntExtra(DistrictScreen.DistrictIDExtraName, 0);
                _districtName = data.GetStringExtra(DistrictScreen.DistrictNameExtraName);

                _districtIDButton.SetTextColor(Color.Black);
                _districtIDButton.Text = _districtName;
            }
        }


        #endregion

        #endregion
    }
}
