/*
 * Builds the home screen from session state: a header image, the company's widgets, and a row of
 * tiles for menu, contact, past orders, reservations, more, rewards and feedback. The constructor
 * stores the injected services, wires every control through InitializeViewControls, then
 * broadcasts a push-notification registration message. Tile visibility depends on company settings
 * and is forced off in kiosk mode, and tiles that need an account open the account landing page
 * modally when there is no session token. OnAppearing refreshes the signed-in customer strip on
 * each appearance, and language-change messages re-run SetLocalization.
 */
using System;
using System.Collections.Generic;
using Magnet.Mobile.DTO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Magnet.Mobile.Services;
using Magnet.Mobile.UI.Widgets;
using Magnet.Mobile.Helpers;
using System.Linq;
using Magnet.Mobile.Screens.Home;
using Unity;
using Unity.Injection;
using Unity.Resolution;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        IUserService _userService;
        ISessionService _sessionService;
        CompanyService _companyService;
        IWaitingDialog _waitingDialog;
        ShopService _shopService;
        IMessageDialog _messageDialog;

        public HomePage(IUserService userService, ISessionService sessionService, CompanyService companyservice, IWaitingDialog waitingDialog, ShopService shopService, IMessageDialog messgaeDialog)
        {
            // Must run first because it creates the named XAML elements that
            // InitializeViewControls and SetLocalization write to.
            InitializeComponent();

            _userService = userService;
            _sessionService = sessionService;
            _companyService = companyservice;
            _waitingDialog = waitingDialog;
            _shopService = shopService;
            _messageDialog = messgaeDialog;

            // Runs after the fields are assigned because it reads _sessionService and
            // _companyService; _sessionService.Company must already be set, or the widget and tile
            // setup throws.
            this.InitializeViewControls();

            // Sent once per constructed HomePage with this page as sender; any subscriber to this
            // key receives it.
            MessagingCenter.Send<object>(this, CompanyService.MESSAGE_REGISTER_PUSH_NOTIFICATION);
        }

        void InitializeViewControls()
        {
            if (_sessionService.CompanyPreview != null)
            {
                // Decoding happens inside the factory lambda, so the base64 is read when the image
                // loads, and malformed HeaderImageData throws FormatException at that point rather
                // than here.
                TitleViewImage.Source = ImageSource.FromStream(() =>
                                                                            new System.IO.MemoryStream(Convert.FromBase64String(_sessionService.CompanyPreview.HeaderImageData)));
            }

            // Hides the back arrow so this page acts as the root of the navigation stack.
            NavigationPage.SetHasBackButton(this, false);


            // Only messages sent as Send<ContentPage> with this key reach the handler, which
            // rewrites all labels in the new language.
            MessagingCenter.Subscribe<ContentPage>(this, CompanyService.MESSAGE_COMPANY_LANGUAGE_CHANGED, (sender) =>
            {
                SetLocalization();
            });


            MessagingCenter.Subscribe<ContentPage>(this, CartService.MESSAGE_CART_BUTTON_CLICKED, (sender) =>
            {
                Navigation.PushAsync(Container.Resolve<CartPage>());
            });

            // Pull-to-refresh reloads nothing; the command just clears the spinner straight away.
            MainRefreshView.Command = new Command(() =>
            {
                MainRefreshView.IsRefreshing = false;
            });

            // Widgets are added once, in list order, below whatever MainStackLayout already holds;
            // a null list would throw.
            UpdateHomePageWidgets(_sessionService.Company.HomePageWidgets);

            CustomerFlexLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // Null or empty token means signed out: the account landing page opens modally
                    // instead of the summary.
                    if (string.IsNullOrEmpty(_userService.SessionToken))
                        Navigation.PushModalAsync(ScreenHelper.GetAccountLandingPage());
                    else
                        Navigation.PushAsync(Container.Resolve<AccountSummaryPage>());
                })
            });

            SetLocalization();

            // The button and the Menu tile share MenuAndOrder, so both follow the same kiosk and
            // restaurant-count routing.
            MenuAndOrderButton.Clicked += (sender, e) =>
            {
                MenuAndOrder();
            };

            MenuStackLayout.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    MenuAndOrder();
                })
            });

            ContactUsStackLayout.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    // Override names must match LocationSearchPage's constructor parameter names;
                    // the typed InjectionParameter lets Unity pass null for category and product.
                    Navigation.PushAsync(Container.Resolve<LocationSearchPage>(new ParameterOverride("navigateScreen", NavigateScreen.Contact), new ParameterOverride("category", new InjectionParameter<CategoryDTO>(null)), new ParameterOverride("product", new InjectionParameter<ProductDTO>(null))));
                })
            });

            PastOrdersStackLayout.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    if (string.IsNullOrEmpty(_userService.SessionToken))
                        Navigation.PushModalAsync(ScreenHelper.GetAccountLandingPage());
                    else
                        Navigation.PushAsync(Container.Resolve<PastOrdersPage>());
                })
            });

            // Each optional tile follows this pattern: when shown, its column takes one star
            // share; when hidden, its column drops to zero absolute width, so the remaining star
            // columns split the row between them.
            if (_sessionService.Company.OrderMethods.Count > 0 && !_companyService.IsKiosk)
            {
                PastOrdersStackLayout.IsVisible = true;
                PastOrdersColumnDefination.Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                PastOrdersStackLayout.IsVisible = false;
                PastOrdersColumnDefination.Width = new GridLength(0, GridUnitType.Absolute);
            }


            if (_sessionService.Company.Restaurants.Any(x => x.IsReservationEnabled == true) && !_companyService.IsKiosk)
            {
                ReservationStackLayout.IsVisible = true;
                ReservationColumnDefinition.Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                ReservationStackLayout.IsVisible = false;
                ReservationColumnDefinition.Width = new GridLength(0, GridUnitType.Absolute);
            }
            // The tap handler is attached whether or not the tile is visible; it can only fire
            // while the tile is shown.
            ReservationStackLayout.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    Navigation.PushAsync(Container.Resolve<ReservationPage>());
                })
            });

            MoreStackLayout.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    Navigation.PushAsync(Container.Resolve<MorePage>());
                })
            });

            // The rewards tile depends on the company-level loyalty flag, not on any restaurant
            // setting.
            if (_sessionService.Company.IsLoyaltyEnabled == true && !_companyService.IsKiosk)
            {
                QRCodeStackLayout.IsVisible = true;
                QRCodeColumnDefinition.Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                QRCodeStackLayout.IsVisible = false;
                QRCodeColumnDefinition.Width = new GridLength(0, GridUnitType.Absolute);
            }
            QRCodeStackLayout.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    if (string.IsNullOrEmpty(_userService.SessionToken))
                        Navigation.PushModalAsync(ScreenHelper.GetAccountLandingPage());
                    else
                        Navigation.PushAsync(Container.Resolve<GenerateCodePage>());
                })
            });

            // One restaurant with feedback enabled is enough to show the tile, even when others
            // have it off.
            if (_sessionService.Company.Restaurants.Any(x => x.IsFeedbackEnabled == true) && !_companyService.IsKiosk)
            {
                FeedbackStackLayout.IsVisible = true;
                FeedBackColumnDefination.Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                FeedbackStackLayout.IsVisible = false;
                FeedBackColumnDefination.Width = new GridLength(0, GridUnitType.Absolute);
            }
            FeedbackStackLayout.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    OpenFeedbacks();
                })
            });
        }

        /// <summary>
        /// In kiosk mode this skips every selection screen and orders as TableOrder from the
        /// configured kiosk restaurant. Single() throws unless exactly one restaurant has
        /// KioskRestaurantID.
        /// </summary>
        void MenuAndOrder()
        {
            if (!_companyService.IsKiosk)
            {
                // With one restaurant there is no location choice, so it becomes the cart
                // restaurant directly; with several, the user picks one on LocationSearchPage in
                // Order mode.
                if (_sessionService.Company.Restaurants.Count == 1)
                {
                    _sessionService.LastCartRestaurant = _sessionService.Company.Restaurants[0];
                    // A restaurant whose only method is TableOrder or QROrderRasPos goes straight to
                    // the menu with that method preset. Any other single method still goes through
                    // OrderMethodsPage.
                    if(_sessionService.LastCartRestaurant.OrderMethods.Count == 1)
                    {
                        if(_sessionService.LastCartRestaurant.OrderMethods[0].OrderMethod == OrderMethod.TableOrder
                            || _sessionService.LastCartRestaurant.OrderMethods[0].OrderMethod == OrderMethod.QROrderRasPos)
                        {
                            _sessionService.LastOrderMethod = _sessionService.LastCartRestaurant.OrderMethods[0].OrderMethod;
                            Navigation.PushAsync(ScreenHelper.GetMenuPage());
                            return;
                        }

                    }

                    // With no order methods the menu opens without setting LastOrderMethod, so any
                    // earlier value stays. Example: methods [TableOrder] open the menu preset;
                    // [Delivery] opens OrderMethodsPage; [] opens the menu.
                    if (_sessionService.LastCartRestaurant.OrderMethods.Count == 0)
                        Navigation.PushAsync(ScreenHelper.GetMenuPage());
                    else
                        Navigation.PushAsync(Container.Resolve<OrderMethodsPage>(new ParameterOverride("category", new InjectionParameter<CategoryDTO>(null)), new ParameterOverride("product", new InjectionParameter<ProductDTO>(null))));
                }
                else
                {
                    Navigation.PushAsync(Container.Resolve<LocationSearchPage>(new ParameterOverride("navigateScreen", NavigateScreen.Order), new ParameterOverride("category", new InjectionParameter<CategoryDTO>(null)), new ParameterOverride("product", new InjectionParameter<ProductDTO>(null))));
                }
            }
            else
            {
                _sessionService.LastOrderMethod = OrderMethod.TableOrder;
                // LastOrderMethod is set before the restaurant lookup, so it is already TableOrder
                // if Single() throws.
                _sessionService.LastCartRestaurant = _sessionService.Company.Restaurants.Where(x => x.ID == _sessionService.KioskRestaurantID).Single();
                Navigation.PushAsync(ScreenHelper.GetMenuPage());
            }
        }

        void SetLocalization()
        {
            // Button text depends on whether the company has any order methods; the Menu tile
            // caption below is always plain MENU.
            if (_sessionService.Company.OrderMethods.Count > 0)
            {
                MenuAndOrderButton.Text = Lang.Get(LangKey.MENU_AND_ORDER);
            }
            else
            {
                MenuAndOrderButton.Text = Lang.Get(LangKey.MENU);
            }

            MenuTitleLabel.Text = Lang.Get(LangKey.MENU);
            ContactUsTitleLabel.Text = Lang.Get(LangKey.CONTACT_US);
            PastOrdersTitleLabel.Text = Lang.Get(LangKey.PAST_ORDERS);
            ReservationTitleLabel.Text = Lang.Get(LangKey.RESERVATION);
            MoreTitleLabel.Text = Lang.Get(LangKey.MORE);
            QRCodeTitleLabel.Text = Lang.Get(LangKey.REWARDS);
            FeedbackTitleLabel.Text = Lang.Get(LangKey.FEEDBACK);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

           
            // Runs on every appearance, so the strip follows the token as it stands each time the
            // page comes back into view.
            if(string.IsNullOrEmpty(_userService.SessionToken))
            {
                CustomerFlexLayout.IsVisible = false;
            }
            else
            {
                CustomerFlexLayout.IsVisible = true;
                CustomerImage.Source = ImageSource.FromResource("Magnet.Mobile.Images.icbigcoin.png");
                // Assumes Profile is loaded whenever a token exists; FullName fills the welcome
                // format string.
                CustomerWelcomeLabel.Text = string.Format(Lang.Get(LangKey.WELCOME_CUSTOMER_FORMAT), _userService.Profile.FullName);

                // Points appear if either loyalty or points is enabled, unlike the rewards tile,
                // which needs loyalty alone.
                if (_sessionService.Company.IsLoyaltyEnabled == true || _sessionService.Company.PointEnabled == true )
                {
                    CustomerDescriptionLabel.Text = string.Format(Lang.Get(LangKey.CUSTOMER_REWARD_POINTS_FORMAT), _userService.Profile.Points);
                    CustomerDescriptionLabel.IsVisible = true;
                }
                else
                {
                    CustomerDescriptionLabel.IsVisible = false;
                }
            }
        }


        void UpdateHomePageWidgets(List<WidgetDTO> widgets)
        {
            // Only Slider and Image widgets produce views; any other WidgetType falls through the
            // switch and is silently skipped.
            foreach (var widget in widgets)
            {
                switch (widget.WidgetType)
                {
                    case WidgetType.Slider:
                        {
                            var sliderWidgetContent = new SliderWidgetContent(widget.SliderWidget);
                            MainStackLayout.Children.Add(sliderWidgetContent);
                        }
                        break;
                    case WidgetType.Image:
                        {
                            var imageWidgetContent = new ImageWidgetContent(widget.ImageWidget);
                            MainStackLayout.Children.Add(imageWidgetContent);
                        }
                        break;
                }
            }
        }

        void OpenFeedbacks()
        {

            // Exactly one restaurant opens FeedbackPage directly; any other count, zero included,
            // goes through LocationSearchPage in Feedback mode.
            if (_sessionService.Company.Restaurants.Count == 1)
            {
                Navigation.PushAsync(Container.Resolve<FeedbackPage>());
            }
            else
            {
                Navigation.PushAsync(Container.Resolve<LocationSearchPage>(new ParameterOverride("navigateScreen", NavigateScreen.Feedback), new ParameterOverride("category", new InjectionParameter<CategoryDTO>(null)), new ParameterOverride("product", new InjectionParameter<ProductDTO>(null))));
            }
        }
    }
}
