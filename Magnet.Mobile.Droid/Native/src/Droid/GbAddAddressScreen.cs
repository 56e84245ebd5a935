/*
 * Collects a new address on one screen and submits it through ShopService. OnCreate resolves the
 * services and builds the controls. It then either restores the working address from saved state
 * or starts a blank one. The address type is picked on AddressTypeScreen and comes back through
 * OnActivityResult. Pressing save copies the edit fields into the shared address object and
 * validates them in a fixed order; only then does it call AddGbAddress with the session token. The
 * reply is handled on the UI thread: success shows a confirmation whose OK closes the screen, and
 * anything else goes to ShopService.ShowErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Magnet.Mobile;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    [Activity]
    public class GbAddAddressScreen : BaseScreen
    {
        #region Fields

        /// <summary>
        /// Working copy of the address being entered. OnActivityResult sets AddressType and
        /// AssignValues sets the text fields. The whole object is stored as JSON under "gbAddress"
        /// when state is saved and read back in OnCreate.
        /// </summary>
        private GbAddressDTO address;

        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;

        private ShopService _shopService;
        private IUserService _userService;
        private IJsonHelper _jsonHelper;

        private TextView _addressTypeTextView;
        private Button _addressTypeButton;
        private TextView _streetAddressTextView;
        private EditText _streetAddressEditText;
        private TextView _cityTextView;
        private EditText _cityEditText;
        private TextView _postCodeTextView;
        private EditText _postCodeEditText;
        private TextView _phoneTextView;
        private EditText _phoneEditText;
        private Button _saveButton;

        #endregion

        #region Lifecycle Methods

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _shopService = Container.Resolve<ShopService>();
            _userService = Container.Resolve<IUserService>();
            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _messageDialog = Container.Resolve<IMessageDialog>();
            _jsonHelper = Container.Resolve<IJsonHelper>();

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.gb_add_address_screen);

            // ViewDidLoad runs before the saved address is read, so _addressTypeButton already
            // exists when its label is restored below.
            ViewDidLoad();

            if (bundle != null)
            {
                // Only the address object is restored here, and the button label is rebuilt from
                // its AddressType. If the type is still None, the button keeps the chooseAddress
                // prompt set in InitializeViewControls.
                address = _jsonHelper.DeserializeObject<GbAddressDTO>(bundle.GetString("gbAddress"));
                if (address.AddressType != (byte)GbAddressType.None)
                {
                    _addressTypeButton.Text = EnumHelper.AddressTypeToString(address.AddressType);
                }
            }
            else
            {
                // A fresh address starts with type None, which FieldsAreValid rejects until a type
                // is chosen. Its text fields start as empty strings rather than nulls.
                address = new GbAddressDTO()
                {
                    AddressType = (byte)GbAddressType.None,
                    StreetAddress = string.Empty,
                    City = string.Empty,
                    PostCode = string.Empty,
                    Phone = string.Empty
                };
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Serialises the same address object that OnCreate deserialises; the "gbAddress" key
            // must match in both places.
            outState.PutString("gbAddress", _jsonHelper.SerializeObject(address));
        }

        #endregion

        #region View Methods

        public void ViewDidLoad()
        {
            Title = Lang.Get(LangKey.gbNewAddressTitle);
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            _addressTypeTextView = FindViewById<TextView>(this.GetId("GbAddAddressAddressTypeTextView"));
            _addressTypeTextView.Text = Lang.Get(LangKey.gbAddressType);
            _addressTypeButton = FindViewById<Button>(this.GetId("GbAddAddressAddressTypeButton"));
            _addressTypeButton.Text = Lang.Get(LangKey.chooseAddress);
            // Opens the type picker with AddressTypeResultCode as the request code; the chosen
            // value arrives in OnActivityResult.
            _addressTypeButton.Click += delegate
            {
                var intent = new Intent(this, typeof(AddressTypeScreen));
                StartActivityForResult(intent, AddressTypeScreen.AddressTypeResultCode);
            };

            _streetAddressTextView = FindViewById<TextView>(this.GetId("GbAddAddressStreetAddressTextView"));
            _streetAddressTextView.Text = Lang.Get(LangKey.gbStreetAddress);
            _streetAddressEditText = FindViewById<EditText>(this.GetId("GbAddAddressStreetAddressEditText"));

            _cityTextView = FindViewById<TextView>(this.GetId("GbAddAddressCityTextView"));
            _cityTextView.Text = Lang.Get(LangKey.gbCity);
            _cityEditText = FindViewById<EditText>(this.GetId("GbAddAddressCityEditText"));

            _postCodeTextView = FindViewById<TextView>(this.GetId("GbAddAddressPostCodeTextView"));
            _postCodeTextView.Text = Lang.Get(LangKey.gbPostcode);
            _postCodeEditText = FindViewById<EditText>(this.GetId("GbAddAddressPostCodeEditText"));

            _phoneTextView = FindViewById<TextView>(this.GetId("GbAddAddressPhoneTextView"));
            _phoneTextView.Text = Lang.Get(LangKey.gbPhoneNumber);
            _phoneEditText = FindViewById<EditText>(this.GetId("GbAddAddressPhoneEditText"));

            _saveButton = FindViewById<Button>(this.GetId("GbAddAddressSaveButton"));
            _saveButton.Text = Lang.Get(LangKey.gbSaveNewAddress);            
            // AssignValues must run before SaveAddress, because SaveAddress sends the values held
            // in address, not the edit fields.
            _saveButton.Click += delegate
            {
                AssignValues();
                SaveAddress();
            };
        }

        private void SaveAddress()
        {
            // When validation fails nothing is sent and no waiting dialog appears; FieldsAreValid
            // has already shown the reason.
            if (FieldsAreValid())
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.checkingAddress));
                // The waiting dialog shown above stays up until HandleAddAddressCompleted hides
                // it, on success or failure.
                _shopService.AddGbAddress(
                    _userService.SessionToken,
                    address.AddressType,
                    address.City,
                    address.PostCode,
                    address.StreetAddress,
                    address.Phone,
                    HandleAddAddressCompleted
                );
            }
        }

        private void AssignValues()
        {
            // Strips at most one leading prefix from the phone field, trying the comma-separated
            // entries of gbPhonePrefixes in listed order. For a list "+9,009" and input "+9123",
            // the text becomes "123". An empty entry, as from a trailing comma, matches any text
            // and stops the loop with nothing removed.
            var prefixes = Lang.Get(LangKey.gbPhonePrefixes).Split(',');
            foreach (var prefix in prefixes)
            {
                if (_phoneEditText.Text.StartsWith(prefix))
                {
                    _phoneEditText.Text = _phoneEditText.Text.Remove(0, prefix.Length);
                    break;
                }
            }

            // The fields are copied as typed, including surrounding spaces; the checks on them
            // happen afterwards in FieldsAreValid.
            address.StreetAddress = _streetAddressEditText.Text;
            address.City = _cityEditText.Text;
            address.PostCode = _postCodeEditText.Text;
            address.Phone = _phoneEditText.Text;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so the user sees one message
        /// per attempt. The order is: type chosen, street, city and postcode not blank, postcode
        /// format, phone not empty, then phone format. Each failure shows a dialog and returns
        /// false; true means every check passed.
        /// </summary>
        protected bool FieldsAreValid()
        {
            if (address.AddressType == (byte)GbAddressType.None)
            {
                _messageDialog.Show(this, Lang.Get(LangKey.MessageTitleValidationFailed), 
                    string.Format(Lang.Get(LangKey.PleaseFillOut), Lang.Get(LangKey.gbAddressType)), Lang.Get(LangKey.OK));
                return false;
            }

            if (String.IsNullOrWhiteSpace(_streetAddressEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.MessageTitleValidationFailed),
                    string.Format(Lang.Get(LangKey.PleaseFillOut), Lang.Get(LangKey.gbStreetAddress)), Lang.Get(LangKey.OK));
                return false;
            }

            if (String.IsNullOrWhiteSpace(_cityEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.MessageTitleValidationFailed),
                    string.Format(Lang.Get(LangKey.PleaseFillOut), Lang.Get(LangKey.gbCity)), Lang.Get(LangKey.OK));
                return false;
            }

            if (String.IsNullOrWhiteSpace(_postCodeEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.MessageTitleValidationFailed),
                    string.Format(Lang.Get(LangKey.PleaseFillOut), Lang.Get(LangKey.gbPostcode)), Lang.Get(LangKey.OK));
                return false;
            }

            if (!ValidationHelper.IsValidPostcode(_postCodeEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.MessageTitleValidationFailed), Lang.Get(LangKey.InvalidPostCode), Lang.Get(LangKey.OK));
                return false;
            }

            // Uses IsNullOrEmpty, so a phone made only of spaces passes here and is left to
            // IsValidPhoneNumber.
            if (string.IsNullOrEmpty(_phoneEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.MessageTitleValidationFailed),
                    string.Format(Lang.Get(LangKey.PleaseFillOut), Lang.Get(LangKey.gbPhoneNumber)), Lang.Get(LangKey.OK));
                return false;
            }            

            // Strips a leading prefix from the edit field again with the same first-match rule as
            // AssignValues, so the format check below sees the number without it. The change is
            // written back to the field the user sees.
            var prefixes = Lang.Get(LangKey.gbPhonePrefixes).Split(',');
            foreach (var prefix in prefixes)
            {
                if (_phoneEditText.Text.StartsWith(prefix))
                {
                    _phoneEditText.Text = _phoneEditText.Text.Remove(0, prefix.Length);
                    break;
                }
            }

            if (!ValidationHelper.IsValidPhoneNumber(_phoneEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.MessageTitleValidationFailed), Lang.Get(LangKey.InvalidPhoneNumber), Lang.Get(LangKey.OK));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves its work to the UI thread, whatever thread the service calls back on, because it
        /// touches dialogs and may call Finish. Success needs all three: a successful transport
        /// status, a non-null body and ErrorCode NONE.
        /// </summary>
        private void HandleAddAddressCompleted(RestResponse<BaseResponse> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();
                if (response.ResponseStatus == RestResponseStatus.Success &&
                    response.Data != null && response.Data.ErrorCode == ErrorCodes.NONE)
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.MessageTitleAlert), Lang.Get(LangKey.gbNewAddressAdded), Lang.Get(LangKey.OK), delegate 
                    {
                        // The screen closes only after the user dismisses the confirmation.
                        Finish();
                    });
                }
                else
                {
                    // Every other outcome, including a null response body, goes to
                    // ShowErrorMessage, and the screen stays open with its entered values.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // The picker reports through the result code itself, so this compares resultCode, not
            // requestCode, with AddressTypeResultCode. Any other result leaves address unchanged.
            if ((int)resultCode == AddressTypeScreen.AddressTypeResultCode)
            {                
                // A missing key extra yields 0, cast to byte. The button shows the label string
                // the picker sent back rather than one rebuilt with EnumHelper.
                address.AddressType = (byte)data.GetIntExtra(AddressTypeScreen.AddressTypeExtraKeyName, 0);
                _addressTypeButton.Text = data.GetStringExtra(AddressTypeScreen.AddressTypeExtraValueName);
            }
        }

        #endregion
    }
}
