/*
 * Collects a new US address from a form and sends it to the shop service. The address type and
 * state come back from two picker activities through OnActivityResult and are stored in the
 * address object straight away. The text fields are copied into that object only when Save is
 * pressed. The object is written to the saved-state bundle as JSON and read back in OnCreate, so
 * picker choices survive the activity being recreated. Saving runs AssignValues, then
 * FieldsAreValid (which stops at the first failed check), then the asynchronous AddUsAddress call,
 * whose callback either confirms and closes the screen or shows the service error.
 */
namespace Magnet.Mobile.Droid
{
    using System;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Widget;
    using Magnet.Mobile.DTO;
    using Magnet.Mobile.Services;

    [Activity]
    public class UsAddAddressScreen : BaseScreen
    {
        /// <summary>
        /// Working copy of the address. AddressType, StateID and StateName are set from picker
        /// results; City, ZipCode, StreetAddress, AddressDetail and Phone are set only by
        /// AssignValues at save time.
        /// </summary>
        private UsAddressDTO address;

        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private IUserService _userService;
        private IJsonHelper _jsonHelper;

        private TextView _addressTypeTextView;
        private Button _addressTypeButton;

        private TextView _cityTextView;
        private EditText _cityEditText;

        private TextView _stateTextView;
        private Button _stateButton;

        private TextView _zipCodeTextView;
        private EditText _zipCodeEditText;

        private TextView _streetAddressTextView;
        private EditText _streetAddressEditText;

        private TextView _addressDetailTextView;
        private EditText _addressDetailEditText;

        private TextView _phoneTextView;
        private EditText _phoneEditText;

        private Button _saveButton;

        public UsAddAddressScreen()
        {

        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _shopService = Container.Resolve<ShopService>();
            _userService = Container.Resolve<IUserService>();
            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _messageDialog = Container.Resolve<IMessageDialog>();
            _jsonHelper = Container.Resolve<IJsonHelper>();

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            // The layout must be set before ViewDidLoad, because InitializeViewControls finds
            // every control by id in this layout.
            SetContentView(Resource.Layout.us_add_address_screen);
            ViewDidLoad();

            // On recreation, InitializeViewControls has just reset both buttons to the Select
            // label, so they are relabelled from the restored address. A type of None or a StateID
            // of 0 means nothing was picked, and the Select label stays.
            if (bundle != null)
            {
                address = _jsonHelper.DeserializeObject<UsAddressDTO>(bundle.GetString("usAddress"));

                if (address.AddressType != (byte)AddressType.None)
                    _addressTypeButton.Text = EnumHelper.AddressTypeToString(address.AddressType);
                if (address.StateID != 0)
                    _stateButton.Text = address.StateName;
            }
            else
            {
                // A fresh form starts with type None and empty strings. StateID is not set here,
                // and FieldsAreValid rejects the form while it is 0.
                address = new UsAddressDTO
                {
                    AddressType = (byte)AddressType.None,
                    City = string.Empty,
                    ZipCode = string.Empty,
                    StreetAddress = string.Empty,
                    AddressDetail = string.Empty,
                    Phone = string.Empty
                };
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Only the address object is saved here. It holds picker choices at once, but it holds
            // the text values only from the last time AssignValues ran.
            outState.PutString("usAddress", _jsonHelper.SerializeObject(address));
        }

        public void ViewDidLoad()
        {
            Title = Lang.Get(LangKey.AddUsAddress);

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            _addressTypeTextView = FindViewById<TextView>(this.GetId("UsAddAddressAddressTypeTextView"));
            _addressTypeTextView.Text = Lang.Get(LangKey.AddressType);

            _addressTypeButton = FindViewById<Button>(this.GetId("UsAddAddressAddressTypeButton"));
            _addressTypeButton.Text = Lang.Get(LangKey.Select);
            // The chosen type comes back through OnActivityResult under
            // AddressTypeScreen.AddressTypeResultCode.
            _addressTypeButton.Click += delegate
            {
                Intent i = new Intent(this, typeof(AddressTypeScreen));
                StartActivityForResult(i, AddressTypeScreen.AddressTypeResultCode);
            };

            _streetAddressTextView = FindViewById<TextView>(this.GetId("UsAddAddressStreetAddressTextView"));
            _streetAddressTextView.Text = Lang.Get(LangKey.StreetAddress);
            _streetAddressEditText = FindViewById<EditText>(this.GetId("UsAddAddressStreetAddressEditText"));

            _addressDetailTextView = FindViewById<TextView>(this.GetId("UsAddAddressAddressDetailTextView"));
            _addressDetailTextView.Text = Lang.Get(LangKey.AddressDetail);
            _addressDetailEditText = FindViewById<EditText>(this.GetId("UsAddAddressAddressDetailEditText"));

            _cityTextView = FindViewById<TextView>(this.GetId("UsAddAddressCityTextView"));
            _cityTextView.Text = Lang.Get(LangKey.City);
            _cityEditText = FindViewById<EditText>(this.GetId("UsAddAddressCityEditText"));

            _stateTextView = FindViewById<TextView>(this.GetId("UsAddAddressStateTextView"));
            _stateTextView.Text = Lang.Get(LangKey.State);

            _stateButton = FindViewById<Button>(this.GetId("UsAddAddressStateButton"));
            _stateButton.Text = Lang.Get(LangKey.Select);
            // The chosen state comes back through OnActivityResult under
            // UsStateScreen.UsStateResultCode.
            _stateButton.Click += delegate
            {
                Intent i = new Intent(this, typeof(UsStateScreen));
                StartActivityForResult(i, UsStateScreen.UsStateResultCode);
            };

            _zipCodeTextView = FindViewById<TextView>(this.GetId("UsAddAddressZipCodeTextView"));
            _zipCodeTextView.Text = Lang.Get(LangKey.ZipCode);
            _zipCodeEditText = FindViewById<EditText>(this.GetId("UsAddAddressZipCodeEditText"));

            _phoneTextView = FindViewById<TextView>(this.GetId("UsAddAddressPhoneTextView"));
            _phoneTextView.Text = Lang.Get(LangKey.Phone);
            _phoneEditText = FindViewById<EditText>(this.GetId("UsAddAddressPhoneEditText"));

            _saveButton = FindViewById<Button>(this.GetId("UsAddAddressSaveButton"));
            _saveButton.Text = Lang.Get(LangKey.Save);
            _saveButton.Click += delegate
            {
                // AssignValues must run before SaveAddress, because SaveAddress sends the values
                // held in address, not the EditText contents.
                AssignValues();
                SaveAddress();
            };
        }

        private void SaveAddress()
        {
            // When validation fails, FieldsAreValid has already shown the warning, so nothing else
            // happens and the user can edit and press Save again.
            if (FieldsAreValid())
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.DeleteUsAddressProcessingMessage));
                // Every value is read from address, which AssignValues has just filled.
                // HandleAddAddressCompleted receives the result when the request finishes.
                _shopService.AddUsAddress(_userService.SessionToken, address.AddressType, address.City, address.StateID, address.ZipCode, address.StreetAddress, address.AddressDetail, address.Phone, HandleAddAddressCompleted);
            }
        }

        private void AssignValues()
        {
            // The localized string is a comma-separated list of phone prefixes. The first prefix
            // that matches the start of the phone text is removed once, and the shortened text is
            // written back to the EditText. For example, if the list held "+1" and the phone was
            // "+15551234567", the field would become "5551234567". Order matters, because an
            // earlier prefix wins over a longer one later in the list.
            var countryPhoneCodes = Lang.Get(LangKey.US_CountryPhoneCode).Split(',');

            foreach (var countryCode in countryPhoneCodes)
            {
                if (_phoneEditText.Text.StartsWith(countryCode))
                {
                    _phoneEditText.Text = _phoneEditText.Text.Remove(0, countryCode.Length);
                    break;
                }
            }

            address.City = _cityEditText.Text;
            address.ZipCode = _zipCodeEditText.Text;
            address.StreetAddress = _streetAddressEditText.Text;
            address.AddressDetail = _addressDetailEditText.Text;
            address.Phone = _phoneEditText.Text;
        }

        /// <summary>
        /// The checks run in a fixed order, and only the first failure is shown, in a warning
        /// dialog. Type and state are checked on address; the text fields are checked on the
        /// EditText contents directly. Street, city and zip reject text that is only whitespace,
        /// while phone rejects only an empty string at this step.
        /// </summary>
        protected bool FieldsAreValid()
        {
            if (address.AddressType == (byte)AddressType.None)
            {
                _messageDialog.Show(this, Lang.Get(LangKey.Warning), string.Format(Lang.Get(LangKey.CantBeEmpty), Lang.Get(LangKey.AddressType)), Lang.Get(LangKey.Ok)); //adress type can't be empty
                return false;
            }

            if (string.IsNullOrWhiteSpace(_streetAddressEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.Warning), string.Format(Lang.Get(LangKey.CantBeEmpty), Lang.Get(LangKey.StreetAddress)), Lang.Get(LangKey.Ok)); //street adress can't be empty!
                return false;
            }

            if (string.IsNullOrWhiteSpace(_cityEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.Warning), string.Format(Lang.Get(LangKey.CantBeEmpty), Lang.Get(LangKey.City)), Lang.Get(LangKey.Ok));
                return false;
            }

            if (address.StateID == 0)
            {
                _messageDialog.Show(this, Lang.Get(LangKey.Warning), string.Format(Lang.Get(LangKey.CantBeEmpty), Lang.Get(LangKey.State)), Lang.Get(LangKey.Ok));
                return false;
            }

            if (string.IsNullOrWhiteSpace(_zipCodeEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.Warning), string.Format(Lang.Get(LangKey.CantBeEmpty), Lang.Get(LangKey.ZipCode)), Lang.Get(LangKey.Ok));
                return false;
            }

            // The format check runs after the empty check, so an empty zip gets the can't-be-empty
            // message rather than the invalid-zip one.
            if (!ValidationHelper.IsValidZipcode(_zipCodeEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.Warning), Lang.Get(LangKey.InvalidZipCode), Lang.Get(LangKey.Ok));
                return false;
            }

            if (string.IsNullOrEmpty(_phoneEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.Warning), string.Format(Lang.Get(LangKey.CantBeEmpty), Lang.Get(LangKey.Phone)), Lang.Get(LangKey.Ok));
                return false;
            }

            // This repeats the prefix removal from AssignValues on the current EditText text and
            // writes the result back to the field. address.Phone keeps the value AssignValues
            // stored.
            var countryPhoneCodes = Lang.Get(LangKey.US_CountryPhoneCode).Split(',');

            foreach (var countryCode in countryPhoneCodes)
            {
                if (_phoneEditText.Text.StartsWith(countryCode))
                {
                    _phoneEditText.Text = _phoneEditText.Text.Remove(0, countryCode.Length);
                    break;
                }
            }

            if (!ValidationHelper.IsValidPhoneNumber(_phoneEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.Warning), Lang.Get(LangKey.InvalidPhoneNumber), Lang.Get(LangKey.Ok));
                return false;
            }

            return true;
        }

        private void HandleAddAddressCompleted(RestResponse<BaseResponse> response)
        {
            // The dialogs and Finish run inside RunOnUiThread, since they touch the UI.
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();
                // Success needs three things: a Success status, non-null Data and ErrorCode 0.
                // Anything else goes to ShowErrorMessage, which may receive null Data.
                if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // The screen closes only through the delegate passed to the info dialog, which
                    // calls Finish.
                    _messageDialog.Show(this, Lang.Get(LangKey.Info), Lang.Get(LangKey.UsAddressAddedMessage), Lang.Get(LangKey.Ok), delegate { Finish(); });
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        /// <summary>
        /// Branches on the resultCode the picker returned, not on requestCode.
        /// </summary>
        protected override void OnActivityResult(int requestCode, global::Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if ((int)resultCode == AddressTypeScreen.AddressTypeResultCode)
            {
                // If the extra is missing, the type falls back to None, and FieldsAreValid will
                // then reject the form.
                address.AddressType = (byte)data.GetIntExtra(AddressTypeScreen.AddressTypeExtraKeyName, (int)AddressType.None);
                _addressTypeButton.Text = data.GetStringExtra(AddressTypeScreen.AddressTypeExtraValueName);
            }

            if ((int)resultCode == UsStateScreen.UsStateResultCode)
            {
                // If the extra is missing, StateID becomes 0, which FieldsAreValid treats as no
                // state chosen.
                address.StateID = data.GetIntExtra(UsStateScreen.UsStateIDExtraName, 0);
                address.StateName = data.GetStringExtra(UsStateScreen.UsStateNameExtraName);
                _stateButton.Text = address.StateName;
            }
        }
    }
}
