/*
 * Displays the session company's terms-and-conditions or privacy policy as HTML in a web view. The
 * constructor stores the injected services and policy type, then titles the page from that type.
 * Each time the page appears, it shows a waiting dialog and requests the policy. The callback
 * hides the dialog and loads the returned body only when the request completed with error code
 * zero.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyPage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private IUserService _userService;
        private ISessionService _sessionService;
        private PolicyType _policyType;

        public PolicyPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, IUserService userService, ISessionService sessionService, PolicyType policyType)
        {
            InitializeComponent();
            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _userService = userService;
            _sessionService = sessionService;
            _policyType = policyType;
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            // Any other policy type leaves the title at its default.
            switch(_policyType)
            {
                case PolicyType.TermsAndConditions:
                    Title = Lang.Get(LangKey.POLICY_TERMS);
                    break;
                case PolicyType.Privacy:
                    Title = Lang.Get(LangKey.POLICY_PRIVACY);
                    break;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
            _shopService.GetPolicy(_sessionService.Company.ID, _policyType, HandlePolicyCompleted);
        }

        private void HandlePolicyCompleted(RestResponse<BaseResponse<PolicyDTO>> response)
        {
            // Xamarin.Forms views must be changed on the main thread, so hiding the dialog and
            // setting the web view source are marshalled there.
            Device.BeginInvokeOnMainThread(() => 
            {
                // Hiding comes before the status check, so the dialog closes even when the request
                // fails.
                _waitingDialog.Hide();
                // The null check on Data must precede the ErrorCode read. On failure no message is
                // shown and the web view keeps its previous content.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    HtmlWebViewSource htmlSource = new HtmlWebViewSource();
                    htmlSource.Html = response.Data.Data.Body;
                    PolicyWebView.Source = htmlSource;
                }
            });
        }
    }
}
