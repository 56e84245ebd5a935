using System;
using Magnet.Mobile.DTO;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    public partial class AddAddressPage : ContentPage
    {
        #region Event Handlers

#if FOREIGN_CODE // a XAML Loaded handler: XF 5 pages raise no Loaded, and on Appearing it would reopen the list on each return from the state, city and district pages; AddressTypeButton opens the picker
        private void OnPageLoaded(object sender, EventArgs e)
        {
            AddressTypePicker.Focus();
        }
#endif

        private void AddressTypePicker_SelectedIndexChanged(object s, EventArgs e)
        {
            // Picker indices start at 0 but address types are stored from 1, so the first entry
            // maps to 1; an index of -1 when nothing is selected gives 0.
            _addressType = (byte)(AddressTypePicker.SelectedIndex + 1);
            AddressTypeButton.Text = EnumHelper.AddressTypeToString((AddressType)_addressType);
        }

        private void StateIDButton_Clicked(object d, EventArgs e)
        {
            var page = Container.Resolve<StateProvincePage>();
            // Subscribing before pushing ensures the selection made on the lookup page reaches
            // this page.
            page.StateProvinceSelected += StateProvincePage_StateProvinceSelected;
            Navigation.PushAsync(page);
        }

        private async void CityIDButton_Clicked(object d, EventArgs e)
        {
            // Cities are only offered once a state or province is chosen, since the city list is
            // resolved for that state; tapping earlier does nothing.
            if (_stateProvinceID != null)
            {
                var page = Container.Resolve<CityTownPage>(new ParameterOverride("stateProvinceID", _stateProvinceID));
                page.CityTownSelected += CityTownPage_CityTownSelected;
                await Navigation.PushAsync(page);
            }
        }

        private async void DistrictIDButton_Clicked(object d, EventArgs e)
        {

            // The district list is resolved for the chosen city, so no page opens until a city is
            // picked.
            if (_cityTownID != null)
            {
                var page = Container.Resolve<DistrictPage>(new ParameterOverride("cityTownID", _cityTownID));
                page.DistrictSelected += DistrictPage_DistrictSelected;
                await Navigation.PushAsync(page);
            }
        }

#if FOREIGN_CODE // repeats the SaveButton.Clicked lambda in AddAddressPage.xaml.cs
        private void SaveButton_Clicked(object d, EventArgs e)
        {
            SaveAddress();
        }
#endif

        #endregion


    }
}
