/*
 * Collects one address and submits it through the shop service. The user fills it in through an
 * address-type picker, three cascading pickers (city, county, district) and three text fields.
 * Each picker button starts a child activity for a result. OnActivityResult writes the returned ID
 * and name into the shared address object and clears the levels that depend on it. The save button
 * copies the text fields into that object, validates, shows a waiting dialog and calls
 * AddTrAddress asynchronously, and the callback finishes the screen after a success message. The
 * address object is written to the instance-state bundle as JSON, so picker selections survive
 * recreation.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
    [Activity (LaunchMode = global::Android.Content.PM.LaunchMode.SingleTask)]			
    public class TrAddAddressScreen : BaseScreen
    {
        /// <summary>
        /// Working copy of the form. The ID fields and AddressType use 0 to mean "not selected",
        /// and both the restore logic in OnCreate and FieldsAreValid rely on that.
        /// </summary>
        TrAddressDTO address;
        IWaitingDialog _waitingDialog;
        IMessageDialog _messageDialog;
        ShopService _shopService;
        IUserService _userService;
        IJsonHelper _jsonHelper;

        #region UI Elements

        TextView _addressTypeTextView;
        Button _addressTypeButton;

        TextView _cityTextView;
        Button _cityButton;

        TextView _countyTextView;
        Button _countyButton;

        TextView _districtTextView;
        Button _districtButton;

        TextView _streetAddressTextView;
        EditText _streetAddressEditText;

        TextView _directionsTextView;
        EditText _directionsEditText;

        TextView _phoneTextView;
        EditText _phoneEditText;

        Button _saveButton;
        #endregion

        public TrAddAddressScreen() : base()
        {
        }

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

            this._shopService = this.Container.Resolve<ShopService>();
            this._userService = this.Container.Resolve<IUserService>();
            this._waitingDialog = this.Container.Resolve<IWaitingDialog>();
            this._messageDialog = this.Container.Resolve<IMessageDialog>();
            this._jsonHelper = this.Container.Resolve<IJsonHelper>();
            this.Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            this.SetContentView (Resource.Layout.tr_add_address_screen);

            // This must run before the restore branch, because that branch writes to button fields
            // that InitializeViewControls assigns.
            this.ViewDidLoad();

            // A non-null bundle means the activity is being recreated. The address saved under
            // "trAddress" is restored and the label of each chosen picker is put back, while
            // pickers still at 0 keep the "Select" text set during initialization.
            if (bundle != null)
            {
                this.address = this._jsonHelper.DeserializeObject<TrAddressDTO>(bundle.GetString("trAddress"));

                if (address.AddressType != 0) {
                    this._addressTypeButton.Text = EnumHelper.AddressTypeToString(this.address.AddressType);
                }
                if (this.address.CityID != 0) {
                    this._cityButton.Text = this.address.CityName;
                }
                if (this.address.CountyID != 0) {
                    this._countyButton.Text = this.address.CountyName;
                }
                if (this.address.DistrictID != 0) {
                    this._districtButton.Text = this.address.DistrictName;
                }
            } else {
                // Fresh form: the strings start empty rather than null, and the IDs not set here
                // keep their default value.
                this.address = new TrAddressDTO{ 
                    AddressType = 0,
                    CityName = string.Empty,
                    CountyName = string.Empty,
                    DistrictName = string.Empty,
                    StreetAddress = string.Empty,
                    Directions = string.Empty,
                    Phone = string.Empty
                };
            }
        }

        protected override void OnSaveInstanceState (Bundle outState)
        {
            base.OnSaveInstanceState (outState);
            // Only the address object is persisted, under the same "trAddress" key that OnCreate
            // reads back.
            outState.PutString("trAddress", _jsonHelper.SerializeObject(this.address));
        }

        public void ViewDidLoad()
        {
            this.Title = Lang.Get(LangKey.ADD_ADDRESS);

            this.InitializeViewControls();
        } 

        private void InitializeViewControls()
        {
            this._addressTypeTextView = this.FindViewById<TextView>(this.GetId("TrAddAddressAddressTypeTextView"));
            this._addressTypeTextView.Text = Lang.Get(LangKey.ADDRESS_TYPE);
            this._addressTypeButton = this.FindViewById<Button>(this.GetId("TrAddAddressAddressTypeButton"));
            this._addressTypeButton.Text = Lang.Get(LangKey.SELECT);
            // The child's result code is also used as the request code, but OnActivityResult
            // dispatches only on the result code the child sets.
            this._addressTypeButton.Click += (object sender, EventArgs e) => {
                Intent addressTypeIntent = new Intent(this, typeof(AddressTypeScreen));
                this.StartActivityForResult(addressTypeIntent, AddressTypeScreen.AddressTypeResultCode);
            };

            this._cityTextView = this.FindViewById<TextView>(this.GetId("TrAddAddressCityTextView"));
            this._cityTextView.Text = Lang.Get(LangKey.CITY);
            this._cityButton = this.FindViewById<Button>(this.GetId("TrAddAddressCityButton"));
            this._cityButton.Text = Lang.Get(LangKey.SELECT);
            this._cityButton.Click += (object sender, EventArgs e) => {
                Intent cityScreen = new Intent(this, typeof(TrCityScreen));
                this.StartActivityForResult(cityScreen, TrCityScreen.TrCityResultCode);
            };

            this._countyTextView = this.FindViewById<TextView>(this.GetId("TrAddAddressCountyTextView"));
            this._countyTextView.Text = Lang.Get(LangKey.COUNTY);
            this._countyButton = this.FindViewById<Button>(this.GetId("TrAddAddressCountyButton"));
            this._countyButton.Text = Lang.Get(LangKey.SELECT);
            this._countyButton.Click += (object sender, EventArgs e) => {
                Intent countyScreen = new Intent(this, typeof(TrCountyScreen));
                // Passes the chosen city ID, which TrCountyScreen reads as "trCityID" to choose
                // its list. It is 0 if no city has been picked yet.
                countyScreen.PutExtra("trCityID", this.address.CityID);
                this.StartActivityForResult(countyScreen, TrCountyScreen.TrCountyResultCode);
            };

            this._districtTextView = this.FindViewById<TextView>(this.GetId("TrAddAddressDistrictTextView"));
            this._districtTextView.Text = Lang.Get(LangKey.DISTRICT);
            this._districtButton = this.FindViewById<Button>(this.GetId("TrAddAddressDistrictButton"));
            this._districtButton.Text = Lang.Get(LangKey.SELECT);
            this._districtButton.Click += (object sender, EventArgs e) => {
                Intent districtScreen = new Intent(this, typeof(TrDistrictScreen));
                // Passes the chosen county ID under "trCountyID", or 0 if no county has been
                // picked yet.
                districtScreen.PutExtra("trCountyID", this.address.CountyID);
                this.StartActivityForResult(districtScreen, TrDistrictScreen.TrDistrictResultCode);
            };

            this._streetAddressTextView = this.FindViewById<TextView>(this.GetId("TrAddAddressStreetAddressTextView"));
            this._streetAddressTextView.Text = Lang.Get(LangKey.STREET_ADDRESS);
            this._streetAddressEditText = this.FindViewById<EditText>(this.GetId("TrAddAddressStreetAddressEditText"));

            this._directionsTextView = this.FindViewById<TextView>(this.GetId("TrAddAddressDirectionsTextView"));
            this._directionsTextView.Text = Lang.Get(LangKey.DIRECTIONS);
            this._directionsEditText = this.FindViewById<EditText>(this.GetId("TrAddAddressDirectionsEditText"));

            this._phoneTextView = this.FindViewById<TextView>(this.GetId("TrAddAddressPhoneTextView"));
            this._phoneTextView.Text = Lang.Get(LangKey.PHONE);
            this._phoneEditText = this.FindViewById<EditText>(this.GetId("TrAddAddressPhoneEditText"));

            this._saveButton = this.FindViewById<Button>(this.GetId("TrAddAddressSaveButton"));
            this._saveButton.Text = Lang.Get(LangKey.SAVE);
            // The order matters: AssignValues copies the edit texts into the address before
            // SaveAddress validates and sends it.
            this._saveButton.Click += (object sender, EventArgs e) => {
                this.AssignValues();
                this.SaveAddress();
            };
        }

        /// <summary>
        /// Nothing is sent unless every check passes, and on failure FieldsAreValid has already
        /// shown its message. The completion handler returns to the UI thread itself.
        /// </summary>
        private void SaveAddress()
        {
            if (this.FieldsAreValid())
            {
                this._waitingDialog.Show(this, Lang.Get(LangKey.PLEASE_WAIT));
                // Of the location levels only the district ID is sent. The city and county IDs are
                // required only by validation.
                this._shopService.AddTrAddress(_userService.SessionToken, 
                                              address.AddressType, 
                                              this.address.DistrictID, 
                                              this.address.StreetAddress, 
                                              this.address.Directions,
                                              this.address.Phone,
                                              this.HandleAddAddressCompleted);
            }
        }

        /// <summary>
        /// Removes at most one leading country code from the phone field, writing the shorter text
        /// back into the field, then copies all three text fields into the address. The codes come
        /// from a comma-separated localized string and are tried in order, so the first match wins.
        /// For example, with codes "+44,0" the input "05551234" fails on "+44", matches "0" and
        /// becomes "5551234". An empty entry in the list matches any text and removes nothing, and
        /// the break then stops the later codes.
        /// </summary>
        private void AssignValues ()
        {
            String[] di = Lang.Get(LangKey.PHONE_COUNTRY_CODES).Split(CommonConstants.COMMA_CHAR);
            foreach (var prefix in di) {
                if(_phoneEditText.Text.StartsWith(prefix)) {
                    _phoneEditText.Text = _phoneEditText.Text.Remove(0, prefix.Length);
                    break;
                }
            }
            this.address.StreetAddress = this._streetAddressEditText.Text;
            this.address.Directions = this._directionsEditText.Text;
            this.address.Phone = this._phoneEditText.Text;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, showing one localized
        /// "not valid" message that names that field. Picker fields are checked through their 0
        /// sentinel in the address, while text fields are read from the edit texts. Street address
        /// and directions reject whitespace-only text, but phone only rejects empty text before its
        /// format check.
        /// </summary>
        protected bool FieldsAreValid()
        {
            if (address.AddressType == 0)
            {
                this._messageDialog.Show (this, Lang.Get (LangKey.ERROR), String.Format (Lang.Get (LangKey.NOT_VALID), Lang.Get (LangKey.ADDRESS_TYPE)), Lang.Get (LangKey.OK));
                return false;
            }
            if (address.CityID == 0) {
                this._messageDialog.Show (this, Lang.Get (LangKey.ERROR), String.Format (Lang.Get (LangKey.NOT_VALID), Lang.Get (LangKey.CITY)), Lang.Get (LangKey.OK));
                return false;
            }
            if (address.CountyID == 0) {
                this._messageDialog.Show (this, Lang.Get (LangKey.ERROR), String.Format (Lang.Get (LangKey.NOT_VALID), Lang.Get (LangKey.COUNTY)), Lang.Get (LangKey.OK));
                return false;
            }
            if (address.DistrictID == 0) {
                this._messageDialog.Show (this, Lang.Get (LangKey.ERROR), String.Format (Lang.Get (LangKey.NOT_VALID), Lang.Get (LangKey.DISTRICT)), Lang.Get (LangKey.OK));
                return false;
            }

            if (String.IsNullOrWhiteSpace (this._streetAddressEditText.Text))
            {
                this._messageDialog.Show(this, Lang.Get(LangKey.ERROR), String.Format(Lang.Get(LangKey.NOT_VALID), Lang.Get(LangKey.STREET_ADDRESS)), Lang.Get(LangKey.OK));
                return false;
            }

            if (String.IsNullOrWhiteSpace (this._directionsEditText.Text))
            {
                this._messageDialog.Show(this, Lang.Get(LangKey.ERROR), String.Format(Lang.Get(LangKey.NOT_VALID), Lang.Get(LangKey.DIRECTIONS)), Lang.Get(LangKey.OK));
                return false;
            }

            if (String.IsNullOrEmpty(this._phoneEditText.Text))
            {
                this._messageDialog.Show(this, Lang.Get(LangKey.ERROR), String.Format(Lang.Get(LangKey.NOT_VALID), Lang.Get(LangKey.PHONE)), Lang.Get(LangKey.OK));
                return false;
            }

            // This second pass works on text that AssignValues has already shortened, so another
            // matching code is removed. For example, with codes "+44,0" the input "+4405551234"
            // becomes "05551234" in AssignValues and "5551234" here.
            String[] di = Lang.Get(LangKey.PHONE_COUNTRY_CODES).Split(CommonConstants.COMMA_CHAR);
            foreach (var prefix in di) {
                if(_phoneEditText.Text.StartsWith(prefix)) {
                    _phoneEditText.Text = _phoneEditText.Text.Remove(0, prefix.Length);
                    break;
                }
            }

            // The format rule lives in ValidationHelper, and a failure here shows its own message
            // instead of the generic "not valid" template.
            if(!ValidationHelper.IsValidPhoneNumber(this._phoneEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.ERROR), Lang.Get(LangKey.INVALID_PHONE_ERROR), Lang.Get(LangKey.OK));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Everything runs on the UI thread because it touches dialogs and the activity. Success
        /// needs a successful transport status, a non-null body and an ErrorCode of Success.
        /// Anything else, including a null body, goes to the shop service's error display.
        /// </summary>
        private void HandleAddAddressCompleted (RestResponse<BaseResponse> response)
        {
            this.RunOnUiThread (() => {
                this._waitingDialog.Hide ();

                if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == ErrorCode.Success)
                {
                        // Finish runs only from the dialog's callback, so the confirmation is
                        // shown before the screen closes.
                        this._messageDialog.Show(this, Lang.Get(LangKey.SUCCESS), Lang.Get(LangKey.ADD_ADDRESS_SUCCESS), Lang.Get(LangKey.OK), () => {
                            this.Finish();
                        });
                }
                else
                {
                    _shopService.ShowErrorMessage (this, response.Data);
                }
            });		
        }

        /// <summary>
        /// Dispatches on the code each child passes to SetResult, not on the request code. A back
        /// press gives a canceled result that matches none of these codes, so the address stays
        /// unchanged and data is never read.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if ((int)resultCode == AddressTypeScreen.AddressTypeResultCode)
            {
                // Stored as a byte. A missing extra gives 0, which validation treats as
                // unselected.
                this.address.AddressType = (byte)data.GetIntExtra(AddressTypeScreen.AddressTypeExtraKeyName, 0);
                this._addressTypeButton.Text = data.GetStringExtra(AddressTypeScreen.AddressTypeExtraValueName);
            }

            // A new city invalidates the county and district chosen under the old one, so both are
            // reset to 0 and their buttons go back to "Select". For example, choosing a city after
            // a district was set leaves only CityID set, and county and district must be picked
            // again.
            if ((int)resultCode == TrCityScreen.TrCityResultCode)
            {
                this.address.CityID = data.GetIntExtra(TrCityScreen.TrCityIDExtraName, 0);
                this.address.CityName = data.GetStringExtra(TrCityScreen.TrCityNameExtraName);
                this.address.CountyID = 0;
                this.address.CountyName = string.Empty;
                this.address.DistrictID = 0;
                this.address.DistrictName = string.Empty;
                this._cityButton.Text = this.address.CityName;
                this._countyButton.Text = Lang.Get(LangKey.SELECT);
                this._districtButton.Text = Lang.Get(LangKey.SELECT);
            }
			
            // The same cascade one level down: a new county clears only the district.
            if ((int)resultCode == TrCountyScreen.TrCountyResultCode)
            {
                this.address.CountyID = data.GetIntExtra(TrCountyScreen.TrCountyIDExtraName, 0);
                this.address.CountyName = data.GetStringExtra(TrCountyScreen.TrCountyNameExtraName);
                this.address.DistrictID = 0;
                this.address.DistrictName = string.Empty;
                this._countyButton.Text = this.address.CountyName;
                this._districtButton.Text = Lang.Get(LangKey.SELECT);
            }

            // The district is the last level, so nothing below it needs resetting.
            if ((int)resultCode == TrDistrictScreen.TrDistrictResultCode)
            {
                this.address.DistrictID = data.GetIntExtra(TrDistrictScreen.TrDistrictIDExtraName, 0);
                this.address.DistrictName = data.GetStringExtra(TrDistrictScreen.TrDistrictNameExtraName);
                this._districtButton.Text = this.address.DistrictName;
            }
        }
    }
}
