/*
 * Collects a credit card payment for an order that has already been checked out, using either a
 * card the customer saved earlier or newly typed card details. When the page first appears it
 * fetches the saved cards. It then shows the saved-card tab if there are any and the new-card form
 * if there are none. The tap handlers switch between the two, and the _isSavedCard flag decides
 * which validation and which service call the Pay button uses. Each service call shows the waiting
 * dialog, and its callback hides the dialog on the main thread. A successful payment pops the page
 * and raises CreditCardCompleted, while error code 45 pushes a RedirectPaymentPage instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;

using Unity.Resolution;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreditCardPage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ISessionService _sessionService;
        private ShopService _shopService;
        /// <summary>
        /// Order amount, used here only to build the Pay button's label.
        /// </summary>
        private decimal _total;
        /// <summary>
        /// Supplies the OrderID for every payment, delete and status call, and carries
        /// RedirectPayment into the redirect page.
        /// </summary>
        private CheckoutResponse _checkoutResponse;
        private PaymentMethodDTO _paymentMethod;
        /// <summary>
        /// Stays null until the first successful load, which is what lets OnAppearing load the
        /// cards exactly once.
        /// </summary>
        private List<CustomerCreditCardDTO> _creditCards;
        private bool _isNavigatingFor3d;
        private bool _isCancelled;
        /// <summary>
        /// True means Pay charges the selected saved card; false means it sends the typed card
        /// fields. UpdateViewControls and the tab tap handlers set it.
        /// </summary>
        private bool _isSavedCard;
        /// <summary>
        /// The check box of the currently chosen saved card, kept so it can be unchecked when
        /// another card is tapped.
        /// </summary>
        private CheckBox _savedCardCheckBox;
        /// <summary>
        /// The saved card chosen for payment; null means no card is chosen yet, and FieldsAreValid
        /// then refuses a saved-card payment.
        /// </summary>
        private CustomerCreditCardDTO _customerCreditCard;
        /// <summary>
        /// The card most recently sent for deletion, compared with _customerCreditCard once the
        /// delete succeeds.
        /// </summary>
        private CustomerCreditCardDTO _deleteCustomerCreditCard;

        /// <summary>
        /// Raised with true after a successful payment and with false only when an order status
        /// query reports Failed.
        /// </summary>
        public event CreditCardCompletedHandler CreditCardCompleted;

        public CreditCardPage(IMessageDialog messageDialog, IWaitingDialog waitingDialog, ISessionService sessionService,
            ShopService shopService, decimal total, CheckoutResponse checkoutResponse, PaymentMethodDTO paymentMethod, List<CustomerCreditCardDTO> creditCards)
        {
            // Must run first, because InitializeViewControls below reads the named XAML controls.
            InitializeComponent();

            _messageDialog = messageDialog;
            _waitingDialog = waitingDialog;
            _sessionService = sessionService;
            _shopService = shopService;

            _total = total;
            _checkoutResponse = checkoutResponse;
            // _paymentMethod has to be set before InitializeViewControls, which reads its
            // Configuration flags.
            _paymentMethod = paymentMethod;

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.CREDIT_CARD);

            // The system back button is hidden and replaced by a Cancel toolbar item, so leaving
            // the page goes through Cancelled and sets _isCancelled.
            NavigationPage.SetHasBackButton(this, false);
            var cancelToolbarItem = new ToolbarItem { Text = Lang.Get(LangKey.CANCEL) };
            cancelToolbarItem.Clicked += (sender, e) =>
            {
                Cancelled();
            };

            ToolbarItems.Add(cancelToolbarItem);

            SavedCardListLabel.Text = Lang.Get(LangKey.SAVED_CREDIT_CARDS);
            NewCardLabel.Text = Lang.Get(LangKey.NEW_CREDIT_CARD);

            // The payment method's configuration decides which optional fields appear;
            // FieldsAreValid checks the same flags so that hidden fields are never required.
            CardHolderFrame.IsVisible = _paymentMethod.Configuration.IsCreditCardHolderRequired;
            CardHolderEntry.Placeholder = Lang.Get(LangKey.CREDIT_CARD_HOLDER);
            CardNumberEntry.Placeholder = Lang.Get(LangKey.CREDIT_CARD_NUMBER);
            ExpireMonthEntry.Placeholder = "MM";

            // Moves focus to the year field as soon as two characters are typed, so an entry such
            // as "07" jumps straight on to YY.
            ExpireMonthEntry.TextChanged += (sender, e) =>
            {
                if (ExpireMonthEntry.Text.Length == 2)
                {
                    ExpireYearEntry.Focus();
                }
            };

            ExpireYearEntry.Placeholder = "YY";

            // Likewise, two year characters move focus on to the CVC field.
            ExpireYearEntry.TextChanged += (sender, e) =>
            {
                if (ExpireYearEntry.Text.Length == 2)
                {
                    CardCvcEntry.Focus();
                }
            };

            CardCvcEntry.Placeholder = Lang.Get(LangKey.CREDIT_CARD_CVC);

            PostalCodeFrame.IsVisible = _paymentMethod.Configuration.IsCreditCardPostalCodeRequired;
            PostalCodeEntry.Placeholder = Lang.Get(LangKey.CREDIT_CARD_POSTAL_CODE);

            SaveCardFrame.IsVisible = _paymentMethod.Configuration.IsSaveCreditCardEnabled;
            // Saving a new card is on by default; the switch value is passed to CreditCardPayment.
            SaveCardSwitch.IsToggled = true;
            SaveCardLabel.Text = Lang.Get(LangKey.SAVE_CREDIT_CARD);

            // Produces a label such as "Pay - " followed by the total formatted in the company's
            // currency.
            PayButton.Text = string.Format("{0} - {1}", Lang.Get(LangKey.PAY), CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _total));

            PayButton.Clicked += (d, e) =>
            {
                MakePayment();
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Loads only while no list is held yet, so coming back to this page from a pushed page
            // does not fetch the cards again.
            if (_creditCards == null)
            {
                LoadCreditCards();
            }
        }

        /// <summary>
        /// Picks the starting tab from the loaded list. Any saved card selects the saved-card tab,
        /// shown in black with the new-card label greyed out. An empty or missing list hides the
        /// saved-card tab and opens the new-card form.
        /// </summary>
        private void UpdateViewControls()
        {
            if (_creditCards != null && _creditCards.Count > 0)
            {
                _isSavedCard = true;

                SavedCardListLabel.TextColor = Color.FromHex("000000");
                CardListLineBoxView.BackgroundColor = Color.FromHex("000000");
                NewCardLabel.TextColor = Color.FromHex("989898");
                NewCardLineBoxView.BackgroundColor = Color.FromHex("989898");
                CardListTapFrame.IsVisible = true;
                NewCardTapFrame.IsVisible = true;
                CardListLayout.IsVisible = true;
                NewCardLayout.IsVisible = false;
            }
            else
            {
                _isSavedCard = false;

                SavedCardListLabel.TextColor = Color.FromHex("989898");
                CardListLineBoxView.BackgroundColor = Color.FromHex("989898");
                NewCardLabel.TextColor = Color.FromHex("000000");
                NewCardLineBoxView.BackgroundColor = Color.FromHex("000000");
                CardListTapFrame.IsVisible = false;
                NewCardTapFrame.IsVisible = true;
                CardListLayout.IsVisible = false;
                NewCardLayout.IsVisible = true;
            }

            // Binds a copy of the list to the card layout, so each saved card is rendered from the
            // item template.
            BindableLayout.SetItemsSource(CardListViewLayout, _creditCards.ToList());

            // The main layout is made visible here, so the form shows only after a successful card
            // load.
            MainLayout.IsVisible = true;
        }

        protected override bool OnBackButtonPressed()
        {
            // Marks the page as cancelled before the default back handling runs.
            _isCancelled = true;

            return base.OnBackButtonPressed();
        }

        private void MakePayment()
        {
            // Nothing is sent and no waiting dialog is shown unless validation passes, because
            // FieldsAreValid has already shown its own warning.
            if (FieldsAreValid())
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                if (_isSavedCard)
                {
                    _shopService.SavedCreditCardPayment(_checkoutResponse.OrderID, _customerCreditCard.ID, HandleSavedCreditCardCompleted);
                }
                else
                {
                    // Convert.ToInt32 is safe here only because FieldsAreValid has already checked
                    // that both expiry fields parse as integers.
                    _shopService.CreditCardPayment(
                        _checkoutResponse.OrderID,
                        CardHolderEntry.Text,
                        CardNumberEntry.Text,
                        Convert.ToInt32(ExpireMonthEntry.Text),
                        Convert.ToInt32(ExpireYearEntry.Text),
                        CardCvcEntry.Text,
                        PostalCodeEntry.Text,
                        SaveCardSwitch.IsToggled,
                        HandleCreditCardPaymentCompleted);
                }
            }
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure, showing one warning
        /// for it. In saved-card mode only a chosen card is required. In new-card mode the holder
        /// and postal code are required only when configuration asks for them.
        /// </summary>
        protected bool FieldsAreValid()
        {
            if (_isSavedCard)
            {
                if (_customerCreditCard == null)
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.SELECT_SAVED_CREDIT_CARD_WARNING), Lang.Get(LangKey.OK));
                    return false;
                }
            }
            else
            {
                if (_paymentMethod.Configuration.IsCreditCardHolderRequired && string.IsNullOrWhiteSpace(CardHolderEntry.Text))
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CREDIT_CARD_HOLDER)), Lang.Get(LangKey.OK));
                    return false;
                }

                if (string.IsNullOrWhiteSpace(CardNumberEntry.Text))
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CARD_NUMBER)), Lang.Get(LangKey.OK));
                    return false;
                }

                // Only checks that the text is a parsable integer; no month or year range is
                // checked here.
                if (!int.TryParse(ExpireMonthEntry.Text, out _) || !int.TryParse(ExpireYearEntry.Text, out _))
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.EXPIRE_DATE)), Lang.Get(LangKey.OK));
                    return false;
                }

                if (string.IsNullOrWhiteSpace(CardCvcEntry.Text))
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CVC2)), Lang.Get(LangKey.OK));
                    return false;
                }

                int cvc = 0;

                // The parsed value is not used; this check only rejects a CVC that is not numeric,
                // such as "12a".
                if (!int.TryParse(CardCvcEntry.Text, out cvc))
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CVC2_IS_NOT_VALID), Lang.Get(LangKey.OK));
                    return false;
                }

                if (_paymentMethod.Configuration.IsCreditCardPostalCodeRequired && string.IsNullOrWhiteSpace(PostalCodeEntry.Text))
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CREDIT_CARD_POSTAL_CODE)), Lang.Get(LangKey.OK));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Handles the new-card payment result on the main thread, whatever thread the service
        /// calls back on. Error code 0 pops the page and reports success. Code 45 stores the
        /// returned RedirectPayment and pushes the redirect page. Any other code, or a failed
        /// request, shows the service's error message and keeps the page open so the user can
        /// retry.
        /// </summary>
        private void HandleCreditCardPaymentCompleted(RestResponse<BaseResponse<OrderPaymentResultDTO>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null)
                {
                    if (response.Data.ErrorCode == 0)
                    {
                        _isCancelled = false;
                        Navigation.PopAsync();
                        OnCreditCardCompleted(true);
                    }
                    else if (response.Data.ErrorCode == 45)
                    {
                        _checkoutResponse.RedirectPayment = response.Data.Data.RedirectPayment;

                        // The checkout response is passed in as a constructor override, so the
                        // redirect page receives the RedirectPayment just copied into it.
                        var redirectPaymentPage = Container.Resolve<RedirectPaymentPage>(new ParameterOverride("checkoutResponse", _checkoutResponse));
                        redirectPaymentPage.RedirectPaymentCompleted += RedirectPaymentCompleted;

                        _isNavigatingFor3d = true;

                        Navigation.PushAsync(redirectPaymentPage);
                    }
                    else
                    {
                        _shopService.ShowErrorMessage(this, response.Data);
                    }
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        /// <summary>
        /// Same outcome handling as HandleCreditCardPaymentCompleted, used for payments made with a
        /// saved card.
        /// </summary>
        private void HandleSavedCreditCardCompleted(RestResponse<BaseResponse<OrderPaymentResultDTO>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null)
                {
                    if (response.Data.ErrorCode == 0)
                    {
                        _isCancelled = false;
                        Navigation.PopAsync();
                        OnCreditCardCompleted(true);
                    }
                    else if (response.Data.ErrorCode == 45)
                    {
                        _checkoutResponse.RedirectPayment = response.Data.Data.RedirectPayment;

                        var redirectPaymentPage = Container.Resolve<RedirectPaymentPage>(new ParameterOverride("checkoutResponse", _checkoutResponse));
                        redirectPaymentPage.RedirectPaymentCompleted += RedirectPaymentCompleted;

                        _isNavigatingFor3d = true;

                        Navigation.PushAsync(redirectPaymentPage);
                    }
                    else
                    {
                        _shopService.ShowErrorMessage(this, response.Data);
                    }
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        public void OnCreditCardCompleted(bool isSuccess)
        {
            CreditCardCompleted?.Invoke(this, isSuccess);
        }

        /// <summary>
        /// Called by the redirect page when it finishes. On success it pops this page and reports
        /// success, just as a direct payment does.
        /// </summary>
        protected void RedirectPaymentCompleted(object sender, bool isSuccess)
        {
            _isNavigatingFor3d = false;

            if (isSuccess)
            {
                _isCancelled = false;
                Navigation.PopAsync();
                OnCreditCardCompleted(true);
            }
            else
            {
                // When the redirect fails, the order status decides the outcome. Authorized or
                // Paid counts as paid and Failed as not paid.
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                _shopService.GetOrderStatus(_sessionService.Company.ID, _checkoutResponse.OrderID, HandleGetOrderStatus);
            }
        }

        /// <summary>
        /// Settles a failed redirect from the order's payment status. For a request error, a
        /// non-zero error code or any other status, it only hides the dialog, so the page stays
        /// open and the event is not raised.
        /// </summary>
        private void HandleGetOrderStatus(RestResponse<BaseResponse<OrderStatusDTO>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    OrderStatusDTO order = response.Data.Data;

                    if (order.PaymentStatus == PaymentStatus.Authorized || order.PaymentStatus == PaymentStatus.Paid)
                    {
                        Navigation.PopAsync();
                        OnCreditCardCompleted(true);
                    }
                    else if (order.PaymentStatus == PaymentStatus.Failed)
                    {
                        Navigation.PopAsync();
                        OnCreditCardCompleted(false);
                    }
                }
            });
        }

        /// <summary>
        /// Cancelling pops the page with animation but does not raise CreditCardCompleted.
        /// </summary>
        private void Cancelled()
        {
            _isCancelled = true;
            Navigation.PopAsync(true);
        }

        #region SavedCardListTap

        /// <summary>
        /// Switches to the saved-card tab without changing the selected card, so an earlier
        /// selection still counts when Pay is pressed.
        /// </summary>
        public void CardListTapped(object sender, EventArgs e)
        {
            _isSavedCard = true;

            SavedCardListLabel.TextColor = Color.FromHex("000000");
            CardListLineBoxView.BackgroundColor = Color.FromHex("000000");
            NewCardLabel.TextColor = Color.FromHex("989898");
            NewCardLineBoxView.BackgroundColor = Color.FromHex("989898");
            CardListLayout.IsVisible = true;
            NewCardLayout.IsVisible = false;
        }

        #endregion

        #region NewCardTap

        /// <summary>
        /// Switches to the new-card form; any selected saved card is kept but ignored while
        /// _isSavedCard is false.
        /// </summary>
        public void NewCardTapped(object sender, EventArgs e)
        {
            _isSavedCard = false;

            SavedCardListLabel.TextColor = Color.FromHex("989898");
            CardListLineBoxView.BackgroundColor = Color.FromHex("989898");
            NewCardLabel.TextColor = Color.FromHex("000000");
            NewCardLineBoxView.BackgroundColor = Color.FromHex("000000");
            CardListLayout.IsVisible = false;
            NewCardLayout.IsVisible = true;
        }

        #endregion

        #region SavedCardTap

        /// <summary>
        /// Expects the tapped element to be a StackLayout whose first child is the card's CheckBox,
        /// and the tap parameter to be the card DTO. It unchecks the previous box so only one card
        /// appears selected at a time.
        /// </summary>
        public void SavedCardTapped(object sender, EventArgs e)
        {
            _isSavedCard = true;

            if (_savedCardCheckBox != null)
            {
                _savedCardCheckBox.IsChecked = false;
            }

            CheckBox newSavedCardCheckBox = ((CheckBox)((StackLayout)sender).Children[0]);
            newSavedCardCheckBox.IsChecked = true;
            _savedCardCheckBox = newSavedCardCheckBox;
            _customerCreditCard = (CustomerCreditCardDTO)((TappedEventArgs)e).Parameter;
        }

        #endregion

        #region DeleteCardTap

        /// <summary>
        /// The card to delete is read from the tap parameter only after the user confirms;
        /// declining does nothing.
        /// </summary>
        public void DeleteCardTapped(object sender, EventArgs e)
        {
            _messageDialog.Confirm(
                Lang.Get(LangKey.CONFIRMATION),
                Lang.Get(LangKey.CONFIRMATION_DELETE_SAVED_CARD),
                Lang.Get(LangKey.YES),
                Lang.Get(LangKey.NO),
                () =>
                {
                    _deleteCustomerCreditCard = (CustomerCreditCardDTO)((TappedEventArgs)e).Parameter;

                    _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                    _shopService.DeleteSavedCreditCard(_checkoutResponse.OrderID, _deleteCustomerCreditCard.ID, HandleDeleteSavedCreditCardCompleted);
                },
                null);
        }

        /// <summary>
        /// After a successful delete, the selection is cleared if the deleted card was the chosen
        /// one, so a stale card ID cannot be charged. Then the list is reloaded, and
        /// UpdateViewControls picks the tab again from the new card count.
        /// </summary>
        private void HandleDeleteSavedCreditCardCompleted(RestResponse<BaseResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null)
                {
                    if (response.Data.ErrorCode == 0)
                    {
                        if (_customerCreditCard != null && _deleteCustomerCreditCard != null && _customerCreditCard.ID == _deleteCustomerCreditCard.ID)
                        {
                            _customerCreditCard = null;
                            _savedCardCheckBox = null;
                        }
                        LoadCreditCards();
                    }
                    else
                    {
                        _shopService.ShowErrorMessage(this, response.Data);
                    }
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        #endregion

        /// <summary>
        /// Saved cards are looked up for the session's last cart restaurant and this payment
        /// method.
        /// </summary>
        public void LoadCreditCards()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
            _shopService.GetSavedCreditCards(_sessionService.LastCartRestaurant.ID, _paymentMethod.ID, HandleGetCreditCardsCompleted);
        }

        /// <summary>
        /// A successful response stores the list and rebuilds the view. Any error leaves
        /// _creditCards unchanged, so on the first load it stays null and the next appearance tries
        /// again.
        /// </summary>
        private void HandleGetCreditCardsCompleted(RestResponse<BaseResponse<List<CustomerCreditCardDTO>>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null)
                {
                    if (response.Data.ErrorCode == 0)
                    {
                        _creditCards = response.Data.Data;

                        UpdateViewControls();
                    }
                    else
                    {
                        _shopService.ShowErrorMessage(this, response.Data);
                    }
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}
