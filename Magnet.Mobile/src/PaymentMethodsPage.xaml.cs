/*
 * Shows a caller-supplied list of payment methods and, unless the page was opened read-only,
 * reports the tapped method and closes itself. The constructor stores the dependencies and the
 * list, then hooks the list view's selection handler. `OnAppearing` binds the list to the view. A
 * tap raises `PaymentMethodSelected` with the chosen item, then pops the page from the navigation
 * stack.
 */
using System.Collections.Generic;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentMethodsPage : ContentPage
    {
		private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;
        private List<PaymentMethodDTO> _paymentMethods;
        /// <summary>
        /// When true, taps on the list are ignored, so the page serves only to display the methods.
        /// </summary>
        private bool _isReadOnly;

        public event PaymentMethodSelectedHandler PaymentMethodSelected;

        public PaymentMethodsPage(IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService, List<PaymentMethodDTO> paymentMethods, bool isReadOnly)
		{
			InitializeComponent();

			_messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
			_userService = userService;
            _sessionService = sessionService;
            _paymentMethods = paymentMethods;
            _isReadOnly = isReadOnly;

            InitializeViewControls();
		}

		private void InitializeViewControls()
		{
            Title = Lang.Get(LangKey.PAYMENT_METHOD);

            PaymentMethodsListView.ItemSelected += HandlePaymentMethodSelected;
        }

        protected override void OnAppearing()
        {
            // This runs on every appearance and always binds the same list object given to the
            // constructor.
            PaymentMethodsListView.ItemsSource = _paymentMethods;

			base.OnAppearing();
        }

        private void HandlePaymentMethodSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // In read-only mode a tap neither raises the event nor closes the page.
            if (!_isReadOnly)
            {
                PaymentMethodDTO paymentMethodDTO = (PaymentMethodDTO)e.SelectedItem;
                // The event is raised before the pop starts, so subscribers get the choice while
                // this page is still on the stack.
                OnPaymentMethodSelected(paymentMethodDTO);
                // The pop is not awaited, so this handler returns before the page has closed.
                Navigation.PopAsync();
            }
        }

        public void OnPaymentMethodSelected(PaymentMethodDTO paymentMethod)
        {
            PaymentMethodSelected?.Invoke(this, paymentMethod);
        }
    }
}
