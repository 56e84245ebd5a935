/*
 * Lets the user pick the app's display language from a fixed list and apply it. The constructor
 * stores the user and session services, builds the list, marks the current language and wires the
 * list view and OK button. Tapping a row moves the single selection mark. OK saves the marked code
 * to the user service, sets the thread cultures, broadcasts a language-changed message and returns
 * to the root page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile.Screens.More
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguagePage : ContentPage
    {
        private List<LanguageMenuDTO> _languageList;
        private IUserService _userService;
        private ISessionService _sessionService;

        public LanguagePage(IUserService userService, ISessionService sessionService)
        {
            InitializeComponent();
            _userService = userService;
            _sessionService = sessionService;

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.LANGUAGE);
            _languageList = new List<LanguageMenuDTO>
            {
                new LanguageMenuDTO {Name = "English", Code = "en", IsSelected = false},
                new LanguageMenuDTO {Name = "Turkish", Code = "tr", IsSelected = false},
                new LanguageMenuDTO {Name = "German", Code = "de", IsSelected = false},
                new LanguageMenuDTO {Name = "German (Austria)", Code = "de-at", IsSelected = false},
                new LanguageMenuDTO {Name = "Dutch", Code = "nl", IsSelected = false},
                new LanguageMenuDTO {Name = "Romanian", Code = "ro", IsSelected = false},
                new LanguageMenuDTO {Name = "Arabic", Code = "ar", IsSelected = false},
                new LanguageMenuDTO {Name = "Italian", Code = "it", IsSelected = false},
                new LanguageMenuDTO {Name = "French", Code = "fr", IsSelected = false},
                new LanguageMenuDTO {Name = "Spanish", Code = "es", IsSelected = false }
            };

            // The user's stored code wins, and a null or empty one falls back to the session
            // company's language. Codes are compared ignoring case, so "DE-AT" matches "de-at".
            // Single throws unless exactly one of the ten entries matches.
            if (!string.IsNullOrEmpty(_userService.LanguageCode))
            {
                _languageList.Single(x => x.Code.ToLowerInvariant() == _userService.LanguageCode.ToLowerInvariant()).IsSelected = true;
            }
            else
            {
                _languageList.Single(x =>
                        x.Code.ToLowerInvariant() == _sessionService.Company.Language.Code.ToLowerInvariant())
                    .IsSelected = true;
            }

            LanguageListView.ItemsSource = _languageList;
            LanguageListView.ItemSelected += LanguageListView_ItemSelected;

            OkButton.Text = Lang.Get(LangKey.OK);
            OkButton.Clicked += (s, e) =>
            {
                // Single needs exactly one entry marked, which the setup above and the
                // item-selected handler keep.
                var selectedLocaleCode = _languageList.Single(x => x.IsSelected).Code;
                _userService.LanguageCode = selectedLocaleCode;

                Thread.CurrentThread.CurrentCulture = new CultureInfo(selectedLocaleCode);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(selectedLocaleCode);

                MessagingCenter.Send<ContentPage>(this, CompanyService.MESSAGE_COMPANY_LANGUAGE_CHANGED);

                Navigation.PopToRootAsync();
            };
        }

        private void LanguageListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                // Clears every flag so only the tapped language stays marked. Resetting
                // SelectedItem to null lets the same row be tapped again, and the event raised by
                // that reset carries null, which the guard above ignores.
                foreach (var item in _languageList)
                    item.IsSelected = false;
                
                ((LanguageMenuDTO)e.SelectedItem).IsSelected = true;
                ((ListView)sender).SelectedItem = null;
            }            
        }
    }
}
