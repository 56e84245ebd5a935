/*
 * Xamarin.Forms page that takes a stored card list and checkout data for a payment, and tells its
 * caller through CreditCardCompleted whether the page was left without cancelling. The constructor
 * stores the services and checkout values, then swaps the system back button for a Cancel toolbar
 * item. Each cancel path (the Cancel item, the hardware back button and Cancelled) sets
 * _isCancelled before the page leaves. OnDisappearing then raises the event once, passing the
 * inverse of that flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class CreditCardListPage : ContentPage
    {
        /// <summary>
        /// Raised from OnDisappearing at most once per page instance; the bool is true unless a
        /// cancel path ran first.
        /// </summary>
        public event CreditCardCompletedHandler CreditCardCompleted;

        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private IUserService _userService;
        private int? _expireMonth;
        private int? _expireYear;
        private decimal _total;
        private CheckoutResponse _checkoutResponse;
        private PaymentMethodDTO _paymentMethod;
        private List<CustomerCreditCardDTO> _creditCards;

        private bool _isCancelled = false;
        /// <summary>
        /// Keeps a later disappearance of the same page from raising CreditCardCompleted a second
        /// time.
        /// </summary>
        private bool _isCompletionReported = false;

        public CreditCardListPage(IMessageDialog messageDialog, IWaitingDialog waitingDialog, IUserService userService, ShopService shopService, decimal total,
            CheckoutResponse checkoutResponse, PaymentMethodDTO paymentMethod, List<CustomerCreditCardDTO> creditCards)
        {
            InitializeComponent();

            _messageDialog = messageDialog;
            _waitingDialog = waitingDialog;
            _userService = userService;
            _shopService = shopService;
            _total = total;
            _checkoutResponse = checkoutResponse;
            _paymentMethod = paymentMethod;
            _creditCards = creditCards;
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.CREDIT_CARD);

            // With the system back button hidden, the Cancel toolbar item is the on-screen way
            // back, and it marks the flow as cancelled.
            NavigationPage.SetHasBackButton(this, false);
            var cancelButton = new ToolbarItem()
            {
                Text = Lang.Get(LangKey.CANCEL)
            };

            cancelButton.Clicked += (object sender, EventArgs e) =>
            {
                // Set before popping so that the OnDisappearing triggered by the pop reports
                // false.
                _isCancelled = true;
                Navigation.PopAsync();
            };

            ToolbarItems.Add(cancelButton);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            _isCancelled = true;
            return base.OnBackButtonPressed();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Fires on every disappearance, not just Cancel. A disappearance while the page stays
            // below another page on the stack is ignored, and the handler is called once per page instance.
            var stack = Navigation.NavigationStack;
            // If another page was pushed over this one, the page is still in the stack but not
            // last, so nothing is reported. When it is absent from the stack or on top, reporting
            // goes ahead.
            if (_isCompletionReported || (stack.Contains(this) && stack[stack.Count - 1] != this))
                return;

            // Set before raising the event, so a handler that navigates again cannot cause a
            // second report.
            _isCompletionReported = true;
            OnCreditCardCompleted(!_isCancelled);
        }

        private void MakePayment()
        {
            FieldsAreValid();
        }

        protected bool FieldsAreValid()
        {
            return true;
        }

      

        private void HandleCreditCardSelected(object sender, int rowIndex, object data)
        {
           
        }

        private void HandleCreditCardPaymentCompleted(RestResponse<BaseResponse> response)
        {
            // Dialog and page work is marshalled to the main thread, since the response callback
            // may arrive on another thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // A failed transport, a missing body or a nonzero ErrorCode each count as failure.
                // On success nothing is shown here.
                if (response.ResponseStatus != RestResponseStatus.Completed ||
                        response.Data == null || response.Data.ErrorCode != 0)
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }


        public void OnCreditCardCompleted(bool isSuccess)
        {
            CreditCardCompleted?.Invoke(this, isSuccess);
        }

        void Cancelled()
        {
            _isCancelled = true;
            Navigation.PopAsync(true);
        }

    }
}
