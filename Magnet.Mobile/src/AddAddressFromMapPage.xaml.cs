/*
 * Shows a form for saving a new address, with the first street line filled in from the address
 * string passed to the constructor. The constructor stores the injected services and then sets up
 * labels, a three-item address-type picker and the save handler. Pressing save runs
 * FieldsAreValid, which stops at the first failing check and shows a warning. If every check
 * passes, a waiting dialog opens and ShopService.AddAddress is called with
 * HandleAddAddressCompleted as its callback. That callback closes the dialog on the main thread
 * and, on success, moves back past this page and the two pages below it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Magnet.Mobile.UI.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddAddressFromMapPage : ContentPage
    {
        private IMessageDialog _messageDialog;
        private IWaitingDialog _waitingDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;

        /// <summary>
        /// Stays null until the user picks from the picker, which is how FieldsAreValid tells that
        /// no type has been chosen yet.
        /// </summary>
        private byte? _addressType;
        private string _address;

        public AddAddressFromMapPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService, string address)
        {
            InitializeComponent();
            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;
            _address = address;

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.ADD_NEW_ADDRESS);

            AddressTypeLabel.Text = Lang.Get(LangKey.ADDRESS_TYPE);
            AddressTypeButton.Text = Lang.Get(LangKey.PLEASE_SELECT);
            // The button is the visible face of the picker: focusing the picker opens its
            // selection list, and the picker's handler later writes the chosen type back onto this
            // button.
            AddressTypeButton.Clicked += (sender, e) => AddressTypePicker.Focus();

            // The order of these entries matters, because the selected index plus one is stored as
            // the address type value.
            AddressTypePicker.ItemsSource = new List<object>()
            {
                new { Title = Lang.Get(LangKey.HOME) },
                new { Title = Lang.Get(LangKey.WORK) },
                new { Title = Lang.Get(LangKey.CAMPUS) }
            };
            AddressTypePicker.SelectedIndexChanged += (s, e) =>
            {
                // For example, choosing Work (index 1) stores 2, and that value is cast to
                // AddressType to produce the button text; a SelectedIndex of -1 would store 0.
                _addressType = (byte)(AddressTypePicker.SelectedIndex + 1);
                AddressTypeButton.Text = EnumHelper.AddressTypeToString((AddressType)_addressType.Value);
            };

            Street1Label.Text = Lang.Get(LangKey.ADDRESS_STREET1);
            // The passed-in address is only a starting value, so the user can still edit it before
            // saving.
            Street1Entry.Text = _address;

            BuildingNoLabel.Text = Lang.Get(LangKey.BUILDING_NUMBER);
            FloorLabel.Text = Lang.Get(LangKey.FLOOR);
            ApartmentNoLabel.Text = Lang.Get(LangKey.APARTMENT_NUMBER);

            // Single throws if the country configuration has no Directions entry, or has
            // more than one.
            DirectionsFrame.IsVisible = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Directions).IsVisible;
            DirectionsLabel.Text = Lang.Get(LangKey.ADDRESS_DIRECTIONS);

            // The country code is shown only as a prefix, for example "+20" for code 20, and is
            // not added to the phone text sent by SaveAddress.
            CountryPhoneCodeLabel.Text = string.Format("+{0}", _sessionService.Company.Country.PhoneCode);
            PhoneLabel.Text = Lang.Get(LangKey.PHONE);

            SaveButton.Text = Lang.Get(LangKey.SAVE);
            SaveButton.Clicked += (d, e) => SaveAddress();
        }

        /// <summary>
        /// When validation fails, FieldsAreValid has already shown the warning and no request is
        /// sent. The waiting dialog opened here is closed only in HandleAddAddressCompleted.
        /// </summary>
        private void SaveAddress()
        {
            if (FieldsAreValid())
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                
                // The building number goes as the second street line, floor and apartment as the
                // third. _addressType.Value is safe here because validation has already rejected a
                // missing type.
                _shopService.AddAddress(_addressType.Value
                          , Street1Entry.Text
                          , string.Format("{0} {1}", Lang.Get(LangKey.BUILDING_NUMBER), BuildingNoEntry.Text)
                          , string.Format("{0} {1}, {2} {3}", Lang.Get(LangKey.FLOOR), FloorEntry.Text, Lang.Get(LangKey.APARTMENT_NUMBER), ApartmentNoEntry.Text)
                          , null, null
                          , null, null, null, null, null
                          , DirectionsEntry.Text, PhoneEntry.Text, HandleAddAddressCompleted);
            }
        }

        /// <summary>
        /// Checks run in a fixed order: type, building, floor, apartment, directions, phone
        /// presence, then phone pattern. Only the first failure is reported.
        /// </summary>
        protected bool FieldsAreValid()
        {
            if (!_addressType.HasValue)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_TYPE)), Lang.Get(LangKey.OK));
                return false;
            }
            else if (string.IsNullOrWhiteSpace(BuildingNoEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.BUILDING_NUMBER)), Lang.Get(LangKey.OK));
                return false;
            }
            else if (string.IsNullOrWhiteSpace(FloorEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.FLOOR)), Lang.Get(LangKey.OK));
                return false;
            }
            else if (string.IsNullOrWhiteSpace(ApartmentNoEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.APARTMENT_NUMBER)), Lang.Get(LangKey.OK));
                return false;
            }

            // Directions block saving only when the country marks the field both visible and
            // required, so a hidden field never stops a save.
            var directionConfiguration = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Directions);
            if (directionConfiguration.IsVisible && directionConfiguration.IsRequired && string.IsNullOrWhiteSpace(DirectionsEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_DIRECTIONS)), Lang.Get(LangKey.OK));
                return false;
            }

            // A null or empty phone is rejected. The pattern check below runs only when the
            // country defines a non-empty PhoneRegEx, so without one any non-empty text is
            // accepted.
            if (string.IsNullOrEmpty(PhoneEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PHONE)), Lang.Get(LangKey.OK));
                return false;
            }
            else if (!string.IsNullOrEmpty(_sessionService.Company.Country.PhoneRegEx) && !ValidationHelper.IsValidPhoneNumber(_sessionService.Company.Country.PhoneRegEx, PhoneEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.PHONE_IS_NOT_VALID), Lang.Get(LangKey.OK));
                return false;
            }

            return true;
        }

        #region Receivers

        /// <summary>
        /// Called by AddAddress when the request ends, so all UI work is moved onto the main thread
        /// before the dialogs or navigation are touched.
        /// </summary>
        private void HandleAddAddressCompleted(RestResponse<BaseResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // Success needs a completed status, non-null data and an ErrorCode of 0. Any other
                // outcome passes response.Data, which may be null, to ShowErrorMessage.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _messageDialog.Show(Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.ADD_NEW_ADDRESS_COMPLETED), Lang.Get(LangKey.OK), () =>
                    {
                        // The loop runs twice, and each pass removes the page just below this one;
                        // PopAsync then removes this page. For example, the stack [A,B,C,D,this]
                        // becomes [A,B,this] and then [A,B]. At least two pages must sit below
                        // this one for the indexing to work.
                        for (int i = 1; i < 3; i++)
                        {
                            Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                        }
                        Navigation.PopAsync();
                    });
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        #endregion
    }
}
