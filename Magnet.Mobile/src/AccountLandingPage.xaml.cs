/*
 * A sign-in landing screen that offers a choice between registering and logging in, with a toolbar
 * button that cancels. The constructor stores the injected services, then labels and wires the
 * XAML controls. Each button resolves its target page from the container and pushes it onto this
 * page's navigation stack.
 */
using System;
using Magnet.Mobile.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountLandingPage : ContentPage
    {
        private IMessageDialog _messageDialog;
        private readonly ShopService _shopService;
        private readonly CompanyService _companyService;
        private readonly IUserService _userService;
        private readonly ISessionService _sessionService;

        public AccountLandingPage(IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService)
        {
            // This must run before InitializeViewControls, because it creates the named XAML
            // controls that the later code assigns to.
            InitializeComponent();

            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.LOGIN);

            var cancelBarButton = new ToolbarItem { Text = Lang.Get(LangKey.CANCEL) };
            // Cancel pops the modal stack, so this page is expected to be shown modally.
            cancelBarButton.Clicked += (sender, e) => Navigation.PopModalAsync();
            ToolbarItems.Add(cancelBarButton);

            LogoImage.Source = ImageSource.FromFile("logo.png");

            RegisterButton.Text = Lang.Get(LangKey.REGISTER);
            RegisterButton.Clicked += OnRegisterButtonClicked;

            LoginHint.Text = Lang.Get(LangKey.LOGIN_IF_REGISTERED);

            LoginButton.Text = Lang.Get(LangKey.LOGIN);
            // A LoginPage is resolved on each tap, so repeated taps push pages supplied by the
            // container.
            LoginButton.Clicked += (s, e) => Navigation.PushAsync(Container.Resolve<LoginPage>());
        }

        private void OnRegisterButtonClicked(object s, EventArgs e)
        {
            // Unity matches these overrides to RegisterPage's constructor parameters by name, so
            // renaming those parameters stops these values from being applied.
            Navigation.PushAsync(Container.Resolve<RegisterPage>(new Unity.Resolution.ParameterOverride("isMobile", false), new Unity.Resolution.ParameterOverride("mobile", string.Empty), new Unity.Resolution.ParameterOverride("code", string.Empty)));
        }
    }
}
