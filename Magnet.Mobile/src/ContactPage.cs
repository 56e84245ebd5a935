/*
 * Shows contact details and a map pin for the session's last cart restaurant, and wires taps and
 * buttons to outside actions. The constructor stores the dialog and session services, builds the
 * XAML controls, sets the localized title and then fills those controls. The labels are filled
 * once at construction, but the tap and click handlers read the session's restaurant again when
 * they fire. Calling and opening directions run only after the user confirms through the message
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Magnet.Mobile.Services;
using Rg.Plugins.Popup.Services;
using Unity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactPage : ContentPage
    {
        IMessageDialog _messageDialog;
        ISessionService _sessionService;
        public ContactPage(IMessageDialog messageDialog, ISessionService sessionService)
        {
            _messageDialog = messageDialog;
            _sessionService = sessionService;
            // InitializeComponent has to run before InitializeViewControls, because that method
            // writes to the named controls it creates.
            InitializeComponent();
            Title = Lang.Get(LangKey.CONTACT_US);
            InitializeViewControls();
        }
        void InitializeViewControls()
        {
            // The visible region is centred on the restaurant with a small radius, so the map
            // shows the restaurant's neighbourhood.
            ContactMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position((double)_sessionService.LastCartRestaurant.Latitude, (double)_sessionService.LastCartRestaurant.Longtitude), Distance.FromMiles(1)));
            // The pin uses the same coordinates as the visible region, cast to double for
            // Position, so it sits at the map's centre.
            var position = new Position((double)_sessionService.LastCartRestaurant.Latitude, (double)_sessionService.LastCartRestaurant.Longtitude);
            var pin = new Pin
            {
                Type = PinType.Place,
                Position = position,
                Label = _sessionService.LastCartRestaurant.Name
            };
            ContactMap.Pins.Add(pin);

            NameLabel.Text = _sessionService.LastCartRestaurant.Name;
            AddressLabel.Text = _sessionService.LastCartRestaurant.Address;
            PhoneLabel.Text = _sessionService.LastCartRestaurant.Phone;
            WebsiteLabel.Text = _sessionService.LastCartRestaurant.Website;
            WebsiteLabel.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => {
                    // The stored website text is turned into a Uri only when the label is tapped,
                    // then handed to the platform launcher.
                    Xamarin.Essentials.Launcher.OpenAsync(new Uri(_sessionService.LastCartRestaurant.Website));
                })
            });
            EmailLabel.Text = _sessionService.LastCartRestaurant.Email;
            EmailLabel.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => {
                    // Opens the platform's mail composer with the restaurant's address as its
                    // single recipient and no subject or body.
                    Xamarin.Essentials.Email.ComposeAsync(new EmailMessage { To = new List<string> { _sessionService.LastCartRestaurant.Email } });
                })
            });
            CallButton.Text = Lang.Get(LangKey.CALL_PHONE_ACTION);
            CallButton.Clicked += (d, e) =>
            {
                // The phone number fills the placeholder in the localized format text, and the
                // dialer opens only from the confirm callback.
                _messageDialog.Confirm(Lang.Get(LangKey.CONFIRMATION), string.Format(Lang.Get(LangKey.CALL_PHONE_FORMAT), _sessionService.LastCartRestaurant.Phone), Lang.Get(LangKey.YES), Lang.Get(LangKey.NO), () =>
                {
                    PhoneDialer.Open(_sessionService.LastCartRestaurant.Phone);
                });
            };
            DirectionsButton.Text = Lang.Get(LangKey.GET_DIRECTION_ACTION);
            DirectionsButton.Clicked += (d, e) =>
            {
                _messageDialog.Confirm(Lang.Get(LangKey.CONFIRMATION), Lang.Get(LangKey.OPEN_MAPS_CONFIRM), Lang.Get(LangKey.YES), Lang.Get(LangKey.NO), () =>
                {
                    // iOS gets an Apple Maps link and every other platform gets a Google Maps
                    // link, both holding the same coordinate pair.
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        // Invariant culture keeps the decimal separator a dot, so 51.5 never
                        // becomes "51,5" and merges with the comma between latitude and longitude.
                        Xamarin.Essentials.Launcher.OpenAsync(new Uri(string.Format("http://maps.apple.com/?ll={0},{1}", _sessionService.LastCartRestaurant.Latitude.ToString(CultureInfo.InvariantCulture), _sessionService.LastCartRestaurant.Longtitude.ToString(CultureInfo.InvariantCulture))));
                    }
                    else
                    {
                        Xamarin.Essentials.Launcher.OpenAsync(new Uri(string.Format("http://maps.google.com/maps?q={0},{1}", _sessionService.LastCartRestaurant.Latitude.ToString(CultureInfo.InvariantCulture), _sessionService.LastCartRestaurant.Longtitude.ToString(CultureInfo.InvariantCulture))));
                    }
                });
            };
            FeedbackButton.Text = Lang.Get(LangKey.FEEDBACK_STAR_OR_MESSAGE);
            FeedbackButton.Clicked += (d, e) =>
            {
                // The feedback page is resolved through the Unity container so its constructor
                // dependencies are supplied, then pushed onto this page's navigation stack.
                Navigation.PushAsync(Container.Resolve<FeedbackPage>());
            };
        }
    }
}
