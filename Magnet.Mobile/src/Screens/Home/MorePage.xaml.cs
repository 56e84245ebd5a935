/*
 * Builds the "More" menu page: one list of menu entries, with each tap opening the matching
 * screen. The constructor stores the user, session and company services and then builds the list,
 * because the build reads the session's company and the kiosk flag. Entries are filtered by the
 * company's restaurants, its policy list and kiosk mode. A selection handler maps each entry's
 * type to a screen resolved from the container. Kiosk mode also shows a separate settings layout
 * whose tap handler opens kiosk settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Unity.Resolution;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Screens.More;

namespace Magnet.Mobile.Screens.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MorePage : ContentPage
    {
        private Services.IUserService _userService;
        private Services.ISessionService _sessionService;
        private Services.CompanyService _companyService;

        public MorePage(Services.IUserService userService, Services.ISessionService sessionService, Services.CompanyService companyService)
        {
            // This must run first because it creates MainListView and KioskSettingsLayout, which
            // the menu build below uses.
            InitializeComponent();

            _userService = userService;
            _sessionService = sessionService;
            _companyService = companyService;
            // This runs after the fields are assigned because the menu build dereferences
            // _sessionService and _companyService.
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.MORE);

            // These four entries are the base menu in display order. The checks below remove some
            // of them or append policy entries at the end.
            List<MenuItemDTO> listViewMenuItems = new List<MenuItemDTO>()
            {
                new MenuItemDTO()
                {
                    Type = MenuItemType.MyAccount,
                    Title = Lang.Get(LangKey.MY_ACCOUNT_INFORMATION),
                    Icon = "\uF406"
                },
                new MenuItemDTO()
                {
                    Type = MenuItemType.ContactUs,
                    Title = Lang.Get(LangKey.CONTACT_US),
                    Icon = "\uF3C5"
                },
                new MenuItemDTO()
                {
                    Type = MenuItemType.Feedback,
                    Title = Lang.Get(LangKey.FEEDBACK),
                    Icon = "\uF5A2"
                },
                new MenuItemDTO()
                {
                    Type = MenuItemType.Language,
                    Title = Lang.Get(LangKey.LANGUAGE),
                    Icon = "\uF024"
                }
            };

            // Any returns false for an empty restaurant list, so a company with no restaurants
            // loses the Feedback entry.
            if (!_sessionService.Company.Restaurants.Any(x => x.IsFeedbackEnabled))
            {
                listViewMenuItems.RemoveAll(x => x.Type == MenuItemType.Feedback);
            }

            // A null policy list adds neither policy entry.
            if (_sessionService.Company.Policies != null)
            {
                if (_sessionService.Company.Policies.Contains(PolicyType.TermsAndConditions))
                {
                    var selectedTerm = _sessionService.Company.Policies.Single(x => x == PolicyType.TermsAndConditions);
                    listViewMenuItems.Add(new MenuItemDTO()
                    {
                        Type = MenuItemType.TermsPolicy,
                        Title = Lang.Get(LangKey.POLICY_TERMS),
                        Icon = "\uF15C"
                    });
                }

                if (_sessionService.Company.Policies.Contains(PolicyType.Privacy))
                {
                    var selectedPrivacyPolicy = _sessionService.Company.Policies.Single(x => x == PolicyType.Privacy);
                    listViewMenuItems.Add(new MenuItemDTO()
                    {
                        Type = MenuItemType.PrivacyPolicy,
                        Title = Lang.Get(LangKey.POLICY_PRIVACY),
                        Icon = "\uF15C"
                    });
                }
            }

            // This filter runs last, so it also drops Feedback even if it survived the check
            // above. For example, a kiosk company with both policies shows Language, Terms and
            // Privacy, in that order.
            if (_companyService.IsKiosk)
            {
                listViewMenuItems.RemoveAll(x => x.Type == MenuItemType.ContactUs ||
                                                 x.Type == MenuItemType.Feedback ||
                                                 x.Type == MenuItemType.MyAccount);
                KioskSettingsLayout.IsVisible = true;
            }

           // The list is assigned once. Later changes to it do not notify the ListView, because a
           // List does not raise change events.
           MainListView.ItemsSource = listViewMenuItems;

            // The handler is attached here, so it is subscribed only once per page instance.
            MainListView.ItemSelected += MainListView_ItemSelected;
        }

        private void MainListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem at the end raises this event again with null, and this check
            // ignores that second call.
            if(e.SelectedItem != null)
            {
                var selectedItem = (MenuItemDTO)e.SelectedItem;
                if(selectedItem.Type == MenuItemType.MyAccount)
                {
                    // With no session token, the account landing page opens modally. Otherwise the
                    // account summary is pushed onto the stack.
                    if (string.IsNullOrEmpty(_userService.SessionToken))
                    {
                        Navigation.PushModalAsync(ScreenHelper.GetAccountLandingPage(), true);
                    }
                    else
                    {
                        Navigation.PushAsync(Container.Resolve<AccountSummaryPage>(), true);
                    }
                }
                else if (selectedItem.Type == MenuItemType.ContactUs)
                {
                    // The ParameterOverride fills the constructor parameter named
                    // "navigateScreen", so the same location search page leads on to contact
                    // details.
                    Navigation.PushAsync(Container.Resolve<LocationSearchPage>(new ParameterOverride("navigateScreen", NavigateScreen.Contact)), true);
                }
                else if (selectedItem.Type == MenuItemType.Feedback)
                {
                    // With exactly one restaurant, the feedback page opens directly. With any
                    // other count, the user first picks a location.
                    if (_sessionService.Company.Restaurants.Count == 1)
                    {
                        Navigation.PushAsync(Container.Resolve<FeedbackPage>());
                    }
                    else
                    {
                        Navigation.PushAsync(Container.Resolve<LocationSearchPage>(new ParameterOverride("navigateScreen", NavigateScreen.Feedback)), true);
                    }
                }
                else if (selectedItem.Type == MenuItemType.Language)
                {
                    Navigation.PushAsync(Container.Resolve<LanguagePage>(), true);
                }
                else if (selectedItem.Type == MenuItemType.TermsPolicy)
                {
                    Navigation.PushAsync(Container.Resolve<PolicyPage>(new ParameterOverride("policyType", PolicyType.TermsAndConditions)), true);
                }
                else if (selectedItem.Type == MenuItemType.PrivacyPolicy)
                {
                    Navigation.PushAsync(Container.Resolve<PolicyPage>(new ParameterOverride("policyType", PolicyType.Privacy)), true);
                }

                // Resetting the selection lets the user tap the same entry again later.
                MainListView.SelectedItem = null;
            }
        }

        private void KioskSettinsTapped(object sender, EventArgs e) 
        {
            // Kiosk settings open modally without animation, and "updateSettings" is set to true.
            Navigation.PushModalAsync(Container.Resolve<KioskSettingsPage>(new ParameterOverride("updateSettings", true)), false);
        }
    }
}
