/*
 * Checks the add-address form before saving and reacts to the server's reply once the address is
 * submitted. FieldsAreValid walks the fields in a fixed order against the company country's
 * address configuration. At the first failing field it shows a localized warning and returns
 * false, so the user sees one message at a time. HandleAddAddressCompleted moves onto the main
 * thread, hides the waiting dialog, then either confirms success and leaves the page or passes the
 * reply to the shop service's error display.
 */
using System;
using System.Linq;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    public partial class AddAddressPage : ContentPage
    {
        /// <summary>
        /// Returns true only when every check passes. The address type is checked first and the
        /// phone last. Each configuration lookup uses Single, so every checked AddressFieldType
        /// must appear exactly once in the country's configuration; a missing or duplicated entry
        /// throws instead of returning false.
        /// </summary>
        protected bool FieldsAreValid()
        {
            // The address type is required whatever the country configuration says.
            if (!_addressType.HasValue)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_TYPE)), Lang.Get(LangKey.OK));
                return false;
            }

            var streetConfig = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Street1);
            // A field is enforced only when it is both visible and required; a hidden or optional
            // field is skipped. IsNullOrWhiteSpace treats an entry of only spaces as empty.
            if (streetConfig.IsVisible && streetConfig.IsRequired && string.IsNullOrWhiteSpace(Street1Entry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_STREET1)), Lang.Get(LangKey.OK));
                return false;
            }

            var streetConfig2 = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Street2);
            if (streetConfig2.IsVisible && streetConfig2.IsRequired && string.IsNullOrWhiteSpace(Street2Entry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_STREET2)), Lang.Get(LangKey.OK));
                return false;
            }

            var streetConfig3 = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Street3);
            if (streetConfig3.IsVisible && streetConfig3.IsRequired && string.IsNullOrWhiteSpace(Street3Entry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_STREET3)), Lang.Get(LangKey.OK));
                return false;
            }

            //STATE
            var stateConfig = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.StateProvinceID);
            // State has two configuration entries: a picked ID, held in _stateProvinceID, and a
            // typed name from StateEntry. Each is checked on its own, and both use the same field
            // label in the warning.
            if (stateConfig.IsVisible && stateConfig.IsRequired && !_stateProvinceID.HasValue)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_STATE_PROVINCE)), Lang.Get(LangKey.OK));
                return false;
            }

            var stateTextConfig = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.StateProvinceName);
            if (stateTextConfig.IsVisible && stateTextConfig.IsRequired && string.IsNullOrWhiteSpace(StateEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_STATE_PROVINCE)), Lang.Get(LangKey.OK));
                return false;
            }

            //CITY
            var cityConfig = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.CityTownID);
            // City, like state, is validated both as a picked ID and as free text, depending on
            // which entry the configuration makes visible and required.
            if (cityConfig.IsVisible && cityConfig.IsRequired && !_cityTownID.HasValue)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_CITY_TOWN)), Lang.Get(LangKey.OK));
                return false;
            }

            var cityTextConfig = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.CityTownName);
            if (cityTextConfig.IsVisible && cityTextConfig.IsRequired && string.IsNullOrWhiteSpace(CityEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_CITY_TOWN)), Lang.Get(LangKey.OK));
                return false;
            }

            //DISTRICT
            var districtConfig = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.DistrictID);
            // District follows the same ID-or-text pattern as state and city.
            if (districtConfig.IsVisible && districtConfig.IsRequired && !_districtID.HasValue)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_DISTRICT)), Lang.Get(LangKey.OK));
                return false;
            }

            var districtTextConfig = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.DistrictName);
            if (districtTextConfig.IsVisible && districtTextConfig.IsRequired && string.IsNullOrWhiteSpace(DistrictEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_DISTRICT)), Lang.Get(LangKey.OK));
                return false;
            }

            //PostalCode
            var postalCodeConfig = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.PostalCode);
            if (postalCodeConfig.IsVisible && postalCodeConfig.IsRequired && string.IsNullOrWhiteSpace(PostCodeEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_POSTAL_CODE)), Lang.Get(LangKey.OK));
                return false;
            }

            // The format check runs even when the postal code is optional, as long as the field is
            // visible, non-blank and the country has a non-null PostalCodeRegEx. A blank optional
            // postal code therefore skips the regex entirely.
            if (postalCodeConfig.IsVisible && !string.IsNullOrWhiteSpace(PostCodeEntry.Text) && _sessionService.Company.Country.PostalCodeRegEx != null && !ValidationHelper.IsValidPostalCode(_sessionService.Company.Country.PostalCodeRegEx, PostCodeEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.ERROR_INVALID_POSTAL_CODE), Lang.Get(LangKey.OK));
                return false;
            }

            var directionsConfig = _sessionService.Company.Country.AddressConfiguration.Single(x => x.AddressFieldType == AddressFieldType.Directions);
            if (directionsConfig.IsVisible && directionsConfig.IsRequired && string.IsNullOrWhiteSpace(DirectionsEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ADDRESS_DIRECTIONS)), Lang.Get(LangKey.OK));
                return false;
            }

            // The phone is required regardless of address configuration. IsNullOrEmpty only
            // rejects null or ""; a value of spaces passes here and reaches the regex check below.
            if (string.IsNullOrEmpty(PhoneEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PHONE)), Lang.Get(LangKey.OK));
                return false;
            }

            // The phone format is enforced only when the country supplies a non-empty PhoneRegEx;
            // otherwise any non-empty phone text is accepted.
            if (!string.IsNullOrEmpty(_sessionService.Company.Country.PhoneRegEx) && !ValidationHelper.IsValidPhoneNumber(_sessionService.Company.Country.PhoneRegEx, PhoneEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.PHONE_IS_NOT_VALID), Lang.Get(LangKey.OK));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Called with the result of the add-address request. Its UI work is posted to the main
        /// thread because the reply may arrive on another thread.
        /// </summary>
        private void HandleAddAddressCompleted(RestResponse<BaseResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The waiting dialog is hidden first, so it closes on both the success and the
                // failure path.
                _waitingDialog.Hide();

                // Success needs all three conditions: the transport completed, a body was parsed,
                // and the server's ErrorCode is 0. A completed reply with ErrorCode 5 goes to the
                // error branch.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // The page is popped from the callback passed to the dialog, not straight
                    // after Show. The callback is async because PopAsync is awaited inside it.
                    _messageDialog.Show(Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.ADD_NEW_ADDRESS_COMPLETED), Lang.Get(LangKey.OK), async () =>
                    {
                        await Navigation.PopAsync();
                    });
                }
                else
                {
                    // Every failure goes here, including a transport failure or a missing body
                    // where response.Data is null. Choosing the message to show is left to
                    // ShowErrorMessage.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}
