/*
 * Each time the page appears, it asks the shop service for a code string and shows it as a 600x600
 * image from the barcode service, plus the same text in a label. The constructor stores the
 * injected services, sets localized title and hint text, and hides the content layout. The request
 * runs with a waiting dialog up, and its callback either reveals the filled layout or keeps it
 * hidden and shows an error.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GenerateCodePage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;
        private IBarcodeService _barcodeService;

        public GenerateCodePage
        (
            IWaitingDialog waitingDialog,
            IMessageDialog messageDialog,
            ShopService shopService,
            CompanyService companyService,
            IUserService userService,
            ISessionService sessionService,
            IBarcodeService barcodeService
        )
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;
            _barcodeService = barcodeService;
            
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.QR_CODE);
            CodeHintLabel.Text = Lang.Get(LangKey.LOYALTY_QRCODE_HINT);
            // The layout stays hidden until a successful response fills the image and label, so no
            // empty placeholders show.
            MainFlexLayout.IsVisible = false;
        }
        
        protected override void OnAppearing()
        {
            // This runs on every appearance, so returning to the page requests a fresh code.
            GenerateCode();
            
            base.OnAppearing();
        }

        private void GenerateCode()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            _shopService.GenerateCode(HandleGenerateCodeCompleted);
        }

        private void HandleGenerateCodeCompleted(RestResponse<BaseResponse<string>> response)
        {
            // View updates and hiding the dialog are marshalled onto the UI thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // Success needs a completed transport, a non-null body and error code zero; any
                // other outcome keeps the layout hidden.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null &&
                    response.Data.ErrorCode == 0)
                {
                    MainFlexLayout.IsVisible = true;
                    var stream = _barcodeService.ConvertImageStream(response.Data.Data, 600, 600);
                    CodeImage.Source = ImageSource.FromStream(() => stream);
                    CodeLabel.Text = response.Data.Data;
                }
                else
                {
                    MainFlexLayout.IsVisible = false;
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}
