using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Linq;

#if FOREIGN_CODE // pasted from another app with SaveButton_Tapped below: Magnet.Mobile.API.PortalOData exists nowhere
using Magnet.Mobile.API.PortalOData;
#endif
using Magnet.Mobile.Helpers;
using Magnet.Mobile.UI.Effects;

using Rg.Plugins.Popup.Extensions;

namespace Magnet.Mobile
{
    public partial class AddAddressPage : ContentPage
    {
        #region Controls

        private static readonly Color FrameBorderColor = Color.FromHex("#F0F0F0");
        private static readonly Color LabelTextColor = Color.FromHex("#979797");
        private static readonly Color ValueTextColor = Color.FromHex("#212121");

        private Label AddressTypeLabel;
        private Button AddressTypeButton;
        private Picker AddressTypePicker;
        private Frame Street1Frame;
        private Label Street1Label;
        private Entry Street1Entry;
        private Frame Street2Frame;
        private Label Street2Label;
        private Entry Street2Entry;
        private Frame Street3Frame;
        private Label Street3Label;
        private Entry Street3Entry;
        private Frame StateFrame;
        private Label StateLabel;
        private Entry StateEntry;
        private Frame StateIDFrame;
        private Label StateIDLabel;
        private Button StateIDButton;
        private Frame CityFrame;
        private Label CityLabel;
        private Entry CityEntry;
        private Frame CityIDFrame;
        private Label CityIDLabel;
        private Button CityIDButton;
        private Frame DistrictIDFrame;
        private Label DistrictIDLabel;
        private Button DistrictIDButton;
        private Frame DistrictFrame;
        private Label DistrictLabel;
        private Entry DistrictEntry;
        private Frame PostCodeFrame;
        private Label PostCodeLabel;
        private Entry PostCodeEntry;
        private Frame PhoneFrame;
        private Label PhoneLabel;
        private Label CountryPhoneCodeLabel;
        private Entry PhoneEntry;
        private Frame DirectionsFrame;
        private Label DirectionsLabel;
        private Entry DirectionsEntry;
        private Button SaveButton;

        #endregion

        #region Constructor

#if FOREIGN_CODE // repeats the constructor in AddAddressPage.xaml.cs, without the services the page needs to save; nothing calls it
        public AddAddressPage()
        {
            InitializeComponent();
        }
#endif

        #endregion

        #region Layout

        private void InitializeComponent()
        {
            Thickness frameMargin = new Thickness(20, 10, 20, 0);
            Thickness labelMargin = new Thickness(10, 6, 10, 0);

            AddressTypeLabel = CreateFieldLabel("AddressTypeLabel", "Adres Tipi", labelMargin);
            AddressTypeButton = new Button
            {
                StyleId = "AddressTypeButton",
                Margin = new Thickness(0, 0, 6, 0),
                BackgroundColor = Color.White,
                FontFamily = GetFontFamily("AvenirMedium"),
                FontSize = 14,
                Text = "Lütfen seçin...",
                TextColor = Color.Black
            };
            AddressTypePicker = new Picker
            {
                StyleId = "AddressTypePicker",
                Margin = new Thickness(10, 0, 10, 0),
                BackgroundColor = Color.White,
                FontFamily = GetFontFamily("AvenirMedium"),
                FontSize = 14,
                HeightRequest = 1,
                ItemDisplayBinding = new Binding("Name"),
                Opacity = 0,
                TextColor = ValueTextColor,
                WidthRequest = 1
            };
            Frame addressTypeFrame = CreateFrame(null, frameMargin, null, CreateFieldStack(AddressTypeLabel, AddressTypeButton, AddressTypePicker));

            Street1Label = CreateFieldLabel("Street1Label", "Adres", labelMargin);
            Street1Label.StyleClass = new List<string> { "Fontfamily" };
            Street1Entry = CreateFieldEntry("Street1Entry", null);
            Street1Entry.BackgroundColor = Color.White;
            Street1Frame = CreateFrame("Street1Frame", frameMargin, null, CreateFieldStack(Street1Label, Street1Entry));

            Street2Label = CreateFieldLabel("Street2Label", "Sokak 2", labelMargin);
            Street2Entry = CreateFieldEntry("Street2Entry", 40);
            Street2Frame = CreateFrame("Street2Frame", frameMargin, 65, CreateFieldStack(Street2Label, Street2Entry));

            Street3Label = CreateFieldLabel("Street3Label", "Sokak 3", labelMargin);
            Street3Entry = CreateFieldEntry("Street3Entry", 40);
            Street3Frame = CreateFrame("Street3Frame", frameMargin, 65, CreateFieldStack(Street3Label, Street3Entry));

            StateLabel = CreateFieldLabel("StateLabel", "Eyalet", labelMargin);
            StateEntry = CreateFieldEntry("StateEntry", 40);
            StateFrame = CreateFrame("StateFrame", frameMargin, 65, CreateFieldStack(StateLabel, StateEntry));

            StateIDLabel = CreateFieldLabel("StateIDLabel", "EYALET/İL", labelMargin);
            StateIDButton = CreateFieldButton("StateIDButton", null);
            StateIDFrame = CreateFrame("StateIDFrame", frameMargin, 65, CreateFieldStack(StateIDLabel, StateIDButton));

            CityLabel = CreateFieldLabel("CityLabel", "İlçe/Kasaba", labelMargin);
            CityEntry = CreateFieldEntry("CityEntry", 40);
            CityFrame = CreateFrame("CityFrame", frameMargin, 65, CreateFieldStack(CityLabel, CityEntry));

            CityIDLabel = CreateFieldLabel("CityIDLabel", "İlçe/Kasaba", labelMargin);
            CityIDButton = CreateFieldButton("CityIDButton", new Thickness(10, 0, 10, 0));
            CityIDFrame = CreateFrame("CityIDFrame", frameMargin, 65, CreateFieldStack(CityIDLabel, CityIDButton));

            DistrictIDLabel = CreateFieldLabel("DistrictIDLabel", "Semt/Mahalle", labelMargin);
            DistrictIDButton = CreateFieldButton("DistrictIDButton", new Thickness(10, 0, 10, 0));
            DistrictIDFrame = CreateFrame("DistrictIDFrame", frameMargin, 65, CreateFieldStack(DistrictIDLabel, DistrictIDButton));

            DistrictLabel = CreateFieldLabel("DistrictLabel", "Semt/Mahalle", labelMargin);
            DistrictEntry = CreateFieldEntry("DistrictEntry", 40);
            DistrictFrame = CreateFrame("DistrictFrame", frameMargin, 65, CreateFieldStack(DistrictLabel, DistrictEntry));

            PostCodeLabel = CreateFieldLabel("PostCodeLabel", "Posta Kodu", labelMargin);
            PostCodeEntry = CreateFieldEntry("PostCodeEntry", 40);
            PostCodeFrame = CreateFrame("PostCodeFrame", frameMargin, 65, CreateFieldStack(PostCodeLabel, PostCodeEntry));

            PhoneLabel = CreateFieldLabel("PhoneLabel", "Telefon Numarası", new Thickness(6, 5, 6, 0));
            CountryPhoneCodeLabel = new Label
            {
                StyleId = "CountryPhoneCodeLabel",
                Margin = new Thickness(6, 0, 6, 0),
                FontFamily = GetFontFamily("AvenirMedium"),
                FontSize = 16,
                Text = "+90",
                VerticalTextAlignment = TextAlignment.Center
            };
            FlexLayout.SetShrink(CountryPhoneCodeLabel, 0f);
            PhoneEntry = new Entry
            {
                StyleId = "PhoneEntry",
                Margin = new Thickness(0, 0, 6, 0),
                FontFamily = GetFontFamily("AvenirMedium"),
                FontSize = 16,
                Keyboard = Keyboard.Numeric
            };
            FlexLayout.SetGrow(PhoneEntry, 1f);
            PhoneEntry.Effects.Add(new DoneButtonEffect());
            FlexLayout phoneNumberLayout = new FlexLayout
            {
                AlignContent = FlexAlignContent.Stretch,
                AlignItems = FlexAlignItems.Stretch
            };
            phoneNumberLayout.Children.Add(CountryPhoneCodeLabel);
            phoneNumberLayout.Children.Add(PhoneEntry);
            PhoneFrame = CreateFrame("PhoneFrame", new Thickness(20, 10, 20, 10), null, CreateFieldStack(PhoneLabel, phoneNumberLayout));

            DirectionsLabel = CreateFieldLabel("DirectionsLabel", "Adres Açıklaması", labelMargin);
            DirectionsEntry = CreateFieldEntry("DirectionsEntry", null);
            DirectionsFrame = CreateFrame("DirectionsFrame", new Thickness(20, 10, 20, 10), null, CreateFieldStack(DirectionsLabel, DirectionsEntry));

            StackLayout fieldsLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            fieldsLayout.Children.Add(addressTypeFrame);
            fieldsLayout.Children.Add(Street1Frame);
            fieldsLayout.Children.Add(Street2Frame);
            fieldsLayout.Children.Add(Street3Frame);
            fieldsLayout.Children.Add(StateFrame);
            fieldsLayout.Children.Add(StateIDFrame);
            fieldsLayout.Children.Add(CityFrame);
            fieldsLayout.Children.Add(CityIDFrame);
            fieldsLayout.Children.Add(DistrictIDFrame);
            fieldsLayout.Children.Add(DistrictFrame);
            fieldsLayout.Children.Add(PostCodeFrame);
            fieldsLayout.Children.Add(PhoneFrame);
            fieldsLayout.Children.Add(DirectionsFrame);

            ScrollView scrollView = new ScrollView { Content = fieldsLayout };

            FlexLayout formLayout = new FlexLayout
            {
                AlignItems = FlexAlignItems.Stretch,
                Direction = FlexDirection.Column
            };
            FlexLayout.SetGrow(formLayout, 1f);
            formLayout.Children.Add(scrollView);

            SaveButton = new Button
            {
                StyleId = "SaveButton",
                StyleClass = new List<string> { "primaryColor" },
                Margin = new Thickness(20, 20, 20, 20),
                FontFamily = GetFontFamily("AvenirHeavy"),
                FontSize = 16,
                HeightRequest = 50,
                Text = "Adresimi Kaydet",
                VerticalOptions = LayoutOptions.End
            };

            FlexLayout buttonLayout = new FlexLayout
            {
                AlignItems = FlexAlignItems.Stretch,
                Direction = FlexDirection.Column,
                HeightRequest = 90
            };
            buttonLayout.Children.Add(SaveButton);

            FlexLayout rootLayout = new FlexLayout
            {
                AlignItems = FlexAlignItems.Stretch,
                Direction = FlexDirection.Column
            };
            rootLayout.Children.Add(formLayout);
            rootLayout.Children.Add(buttonLayout);

            Content = rootLayout;
        }

        private static string GetFontFamily(string key)
        {
            object value = null;

            // Returns null when there is no running application, no resources or no such key, so
            // controls fall back to the platform font.
            if (Application.Current?.Resources == null || !Application.Current.Resources.TryGetValue(key, out value))
            {
                return null;
            }

            // A resource declared per platform is converted through OnPlatform's implicit string
            // conversion to the current platform's value.
            if (value is OnPlatform<string> platformValue)
            {
                return platformValue;
            }

            // Any other value type yields null rather than throwing.
            return value as string;
        }

        /// <summary>
        /// A null heightRequest leaves the frame's height to its content.
        /// </summary>
        private static Frame CreateFrame(string name, Thickness margin, double? heightRequest, View content)
        {
            Frame frame = new Frame
            {
                StyleId = name,
                Margin = margin,
                Padding = new Thickness(5),
                BorderColor = FrameBorderColor,
                HasShadow = true,
                IsClippedToBounds = true,
                Content = content
            };

            if (heightRequest.HasValue)
            {
                frame.HeightRequest = heightRequest.Value;
            }

            return frame;
        }

        private static StackLayout CreateFieldStack(params View[] children)
        {
            StackLayout stack = new StackLayout
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };

            foreach (View child in children)
            {
                stack.Children.Add(child);
            }

            return stack;
        }

        private static Label CreateFieldLabel(string name, string text, Thickness margin)
        {
            return new Label
            {
                StyleId = name,
                Margin = margin,
                FontFamily = GetFontFamily("AvenirMedium"),
                FontSize = 12,
                Text = text,
                TextColor = LabelTextColor
            };
        }

        private static Entry CreateFieldEntry(string name, double? heightRequest)
        {
            Entry entry = new Entry
            {
                StyleId = name,
                Margin = new Thickness(10, 0, 10, 0),
                FontFamily = GetFontFamily("AvenirMedium"),
                TextColor = ValueTextColor
            };

            if (heightRequest.HasValue)
            {
                entry.HeightRequest = heightRequest.Value;
            }

            return entry;
        }

        /// <summary>
        /// A null margin keeps the button's default margin.
        /// </summary>
        private static Button CreateFieldButton(string name, Thickness? margin)
        {
            Button button = new Button
            {
                StyleId = name,
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                FontFamily = GetFontFamily("AvenirMedium"),
                FontSize = 14,
                HeightRequest = 40,
                TextColor = ValueTextColor
            };

            if (margin.HasValue)
            {
                button.Margin = margin.Value;
            }

            return button;
        }

        #endregion

        #region Event Handlers

#if FOREIGN_CODE // pasted from another app: calls Address, AddressType as a class, State, City, District, Province, Neighborhood, User, PortalManager, UserManager and SettingsManager, which exist nowhere; SaveAddress in AddAddressPage.xaml.cs saves the address
        public async void SaveButton_Tapped(object sender, EventArgs e)
        {
            if (!(AddressTypePicker.SelectedItem is AddressType))
            {
                await DisplayAlert("Adres Tipi", "Lütfen adres tipi seçin.", "Tamam");
                return;
            }

            Address Address = new Address();

            // A missing or non-numeric stored "AddressId" gives 0, and 0 is what later marks this
            // save as a new address.
            Address.AddressID = Int32.TryParse(await SettingsManager.RetrieveAsync("AddressId") as string, out int _id) ? _id : 0;
            // The picker is checked above; the state entry and the city entry must each carry a value
            // of the cast type; a null from "as" makes the property read throw, while district, province and
            // neighbourhood fall back to null through "?.".
            Address.AddressTypeID = (AddressTypePicker.SelectedItem as AddressType).AddressTypeID;
            Address.CountryID = 215;
            Address.StateID = (StateEntry.BindingContext as State).StateID;
            Address.CityID = (CityEntry.BindingContext as City).CityID;
            Address.DistrictID = (DistrictEntry.BindingContext as District)?.DistrictID;
            Address.ProvinceID = (StateIDButton.BindingContext as Province)?.ProvinceID;
            Address.NeighborhoodID = (DistrictIDButton.BindingContext as Neighborhood)?.NeighborhoodID;
            Address.Street = Street1Entry.Text;
            Address.StreetTwo = Street2Entry.Text;
            Address.StreetThree = Street3Entry.Text;
            Address.PostCode = PostCodeEntry.Text;
            Address.Phone = PhoneEntry.Text;
            Address.Directions = DirectionsEntry.Text;
            // Saved as non-primary here; a new address becomes primary only through the separate
            // confirmation step below.
            Address.IsPrimary = false;

            Address result = PortalManager.AddOrEditAddress(await UserManager.GetToken(), Address);

            // Checks the request's ID, not the result's, so the primary prompt appears only when
            // no stored ID was found.
            if (Address.AddressID == 0)
            {
                bool isConfirmed = await DisplayAlert("Bunun primary addiniz olduğunu onaylıyor musunuz?", "Bu dugmeye basarak yeni adresinizi primary adress olarak isaretleyeceksiniz onayliyor musunuz?", "Evet", "Hayır");

                if (isConfirmed)
                {
                    // Uses the ID returned by the save, since the request still holds 0 for a new
                    // address.
                    PortalManager.SetPrimaryAddress(await UserManager.GetToken(), result.AddressID);
                }
            }

            // Kullanıcı bilgilerini güncelle
            User user = PortalManager.GetAccount(await UserManager.GetToken()).FirstOrDefault();

            // The page is popped before the message is sent, so the previous screen receives the
            // update as the visible page.
            await Navigation.PopAsync();

            // The account may be empty, in which case FirstOrDefault leaves the "User" value null.
            KeyValuePair<string, object>[] updateBack = new KeyValuePair<string, object>[] {
                new KeyValuePair<string, object>("User", user)
            };

            // Bi önceki sayfa gitsin.
            MessagingCenter.Send<object, Dictionary<string, object>>(this, "UpdateScreen", updateBack.ToDictionary(x => x.Key, x => x.Value));
        }
#endif

        #endregion
    }
}
