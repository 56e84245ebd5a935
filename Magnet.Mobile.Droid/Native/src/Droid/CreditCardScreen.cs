/*
 * Collects card details for an order that has already been checked out, sends the payment through
 * the shop service and reports the outcome to the calling screen. OnCreate restores the total,
 * checkout response, payment method and saved cards from the intent or from saved state, then
 * InitializeViewControls builds the tabs and fields from them. The pay button runs FieldsAreValid
 * and then MakePayment, and both use the same tab test to choose between a new-card and a
 * saved-card payment. The completion handler either finishes, opens the redirect screen or shows
 * an error. Success, the back press and the redirect outcome all leave through FinishWithResult.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// Implements View.IOnFocusChangeListener so the activity itself can act as a focus listener;
    /// OnFocusChange opens the expiry picker.
    /// </summary>
    [Activity]
    public class CreditCardScreen : BaseScreen, View.IOnFocusChangeListener
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private IUserService _userService;
        private IJsonHelper _jsonHelper;
        /// <summary>
        /// Expiry chosen in the picker dialog. These stay null until its OK button is pressed, and
        /// FieldsAreValid treats null as a missing expiry.
        /// </summary>
        private int? _expireMonth;
        private int? _expireYear;
        /// <summary>
        /// Order total, carried as an invariant-culture string in both the intent and the saved
        /// state, so a value like 12.5 round-trips as "12.5" even where the device locale uses a
        /// comma.
        /// </summary>
        private decimal _total;
        /// <summary>
        /// Returned to the caller in FinishWithResult, and given RedirectPayment before the
        /// redirect screen opens.
        /// </summary>
        private CheckoutResponse _checkoutResponse;
        private PaymentMethodDTO _paymentMethod;
        /// <summary>
        /// Saved cards. Whether this list is empty decides the tab layout, and so which tab index
        /// means a new card.
        /// </summary>
        private List<CustomerCreditCardDTO> _creditCards;

        private LinearLayout _mainLinearLayout;
        private Android.Support.Design.Widget.TabLayout _cardTabLayout;
        private Android.Support.Design.Widget.TabLayout.Tab _newCardTab;
        private Android.Support.Design.Widget.TabLayout.Tab _savedCardsTab;
        private LinearLayout _newCardLinearLayout;
        private LinearLayout _cardHolderLinearLayout;
        private EditText _cardHolderEditText;
        private EditText _cardNumberEditText;
        private EditText _expireDateEditText;
        private EditText _cvc2EditText;
        private LinearLayout _postalCodeLinearLayout;
        private EditText _postalCodeEditText;
        private LinearLayout _saveCardLinearLayout;
        private Switch _saveCardSwitch;
        private ListView _savedCardsListView;
        private Button _payButton;

        private CreditCardAdapter _creditCardAdapter;
        /// <summary>
        /// Set only by HandleCreditCardSelected. A saved-card payment needs it to be non-null, and
        /// FieldsAreValid enforces that.
        /// </summary>
        private CustomerCreditCardDTO _selectedCreditCard;

        /// <summary>
        /// Passed as the result code rather than a request code: FinishWithResult always sets it,
        /// and the caller reads success from the boolean extra.
        /// </summary>
        public static int CreditCardResultCode = 5002;
        public static string CreditCardExtraIsSuccessName = "CreditCardIsSuccess";
        public static string CreditCardExtraResponseName = "CreditCardResponse";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Services are resolved first because restoring state needs _jsonHelper.
            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _messageDialog = Container.Resolve<IMessageDialog>();
            _shopService = Container.Resolve<ShopService>();
            _userService = Container.Resolve<IUserService>();
            _jsonHelper = Container.Resolve<IJsonHelper>();

            // After a restart the saved bundle is used instead of the intent extras; it holds the
            // keys written by OnSaveInstanceState.
            if (savedInstanceState != null)
            {
                _total = decimal.Parse(savedInstanceState.GetString("total"), CultureInfo.InvariantCulture);
                _checkoutResponse = _jsonHelper.DeserializeObject<CheckoutResponse>(savedInstanceState.GetString("checkoutResponse"));
                _paymentMethod = _jsonHelper.DeserializeObject<PaymentMethodDTO>(savedInstanceState.GetString("paymentMethod"));
                _creditCards = _jsonHelper.DeserializeObject<List<CustomerCreditCardDTO>>(savedInstanceState.GetString("creditCards"));

                // The expiry keys exist only if a date had been chosen, so a missing key leaves
                // the field null.
                if (savedInstanceState.ContainsKey("expireYear"))
                {
                    _expireYear = savedInstanceState.GetInt("expireYear");
                }
                if (savedInstanceState.ContainsKey("expireMonth"))
                {
                    _expireMonth = savedInstanceState.GetInt("expireMonth");
                }
            }
            else
            {
                _total = decimal.Parse(Intent.GetStringExtra("total"), CultureInfo.InvariantCulture);
                _checkoutResponse = _jsonHelper.DeserializeObject<CheckoutResponse>(Intent.GetStringExtra("checkoutResponse"));
                _paymentMethod = _jsonHelper.DeserializeObject<PaymentMethodDTO>(Intent.GetStringExtra("paymentMethod"));
                _creditCards = _jsonHelper.DeserializeObject<List<CustomerCreditCardDTO>>(Intent.GetStringExtra("creditCards"));
            }

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            // The layout must be set before ViewDidLoad, because its FindViewById calls look up
            // views in this layout.
            SetContentView(Resource.Layout.creditcard_screen);
            ViewDidLoad();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Invariant culture here matches the parse in OnCreate.
            outState.PutString("total", _total.ToString(CultureInfo.InvariantCulture));
            outState.PutString("checkoutResponse", _jsonHelper.SerializeObject(_checkoutResponse));
            outState.PutString("paymentMethod", _jsonHelper.SerializeObject(_paymentMethod));
            outState.PutString("creditCards", _jsonHelper.SerializeObject(_creditCards));

            // A bundle cannot hold a null int, so an unset expiry is saved by leaving its key out.
            if (_expireYear.HasValue)
            {
                outState.PutInt("expireYear", _expireYear.Value);
            }
            if (_expireMonth.HasValue)
            {
                outState.PutInt("expireMonth", _expireMonth.Value);
            }
            base.OnSaveInstanceState(outState);
        }

        public void ViewDidLoad()
        {
            Title = Lang.Get(LangKey.CREDIT_CARD);
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            _mainLinearLayout = FindViewById<LinearLayout>(Resource.Id.CreditCardMainLinearLayout);
            _newCardLinearLayout = FindViewById<LinearLayout>(Resource.Id.CreditCardNewCardLinearLayout);
            _savedCardsListView = FindViewById<ListView>(Resource.Id.CreditCardSavedCardsListView);
            _savedCardsListView.ChoiceMode = ChoiceMode.Single;
            _creditCardAdapter = new CreditCardAdapter(this, _creditCards);
            // The screen learns of a saved-card choice only through this event, which sets
            // _selectedCreditCard. The list's ItemClick just forwards the position to the adapter.
            _creditCardAdapter.TableRowSelected += HandleCreditCardSelected;
            _savedCardsListView.ItemClick += (sender, e) => _creditCardAdapter.RowButtonClick(e.Position);
            _savedCardsListView.Adapter = _creditCardAdapter;

            _cardTabLayout = FindViewById<Android.Support.Design.Widget.TabLayout>(Resource.Id.CreditCardCardTabLayout);
            // Registered before any tab is added. Adding the first tab to an empty TabLayout
            // selects it and raises TabSelected, so this handler also sets the starting visibility
            // of the form and the list.
            _cardTabLayout.TabSelected += (sender, e) =>
            {
                // With no saved cards, the only tab is the new-card tab at position 0. Otherwise
                // position 0 is saved cards and position 1 is new card. MakePayment and
                // FieldsAreValid repeat this test.
                if (_creditCards.Count == 0 || e.Tab.Position == 1)
                {
                    _newCardLinearLayout.Visibility = ViewStates.Visible;
                    _savedCardsListView.Visibility = ViewStates.Gone;
                }
                else
                {
                    _newCardLinearLayout.Visibility = ViewStates.Gone;
                    _savedCardsListView.Visibility = ViewStates.Visible;
                }
            };

            if (_creditCards.Count == 0)
            {
                _newCardTab = _cardTabLayout.NewTab();
                _newCardTab.SetText(Lang.Get(LangKey.NEW_CREDIT_CARD));
                _cardTabLayout.AddTab(_newCardTab);
            }
            else
            {
                // saved cards
                _savedCardsTab = _cardTabLayout.NewTab();
                _savedCardsTab.SetText(Lang.Get(LangKey.SAVED_CREDIT_CARDS));
                _cardTabLayout.AddTab(_savedCardsTab);

                // new
                _newCardTab = _cardTabLayout.NewTab();
                _newCardTab.SetText(Lang.Get(LangKey.NEW_CREDIT_CARD));
                _cardTabLayout.AddTab(_newCardTab);
            }

            _cardHolderLinearLayout = FindViewById<LinearLayout>(Resource.Id.CreditCardCardHolderLinearLayout);
            // Each optional block is shown only when the payment method's configuration asks for
            // it. FieldsAreValid checks the holder and postal code against the same flags, so a
            // hidden field is never required.
            _cardHolderLinearLayout.Visibility = _paymentMethod.Configuration.IsCreditCardHolderRequired ? ViewStates.Visible : ViewStates.Gone;
            _cardHolderEditText = FindViewById<EditText>(Resource.Id.CreditCardCardHolderEditText);
            _cardHolderEditText.Hint = Lang.Get(LangKey.CREDIT_CARD_HOLDER);

            _cardNumberEditText = FindViewById<EditText>(Resource.Id.CreditCardCardNumberEditText);
            _cardNumberEditText.Hint = Lang.Get(LangKey.CREDIT_CARD_NUMBER);

            _expireDateEditText = FindViewById<EditText>(Resource.Id.CreditCardExpireDateEditText);
            _expireDateEditText.Hint = Lang.Get(LangKey.CREDIT_CARD_EXPIRE_DATE);
            // Only this field gets the focus listener, so the picker dialog appears for the expiry
            // alone.
            _expireDateEditText.OnFocusChangeListener = this;

            _cvc2EditText = FindViewById<EditText>(Resource.Id.CreditCardCVC2EditText);
            _cvc2EditText.Hint = Lang.Get(LangKey.CREDIT_CARD_CVC);

            _postalCodeLinearLayout = FindViewById<LinearLayout>(Resource.Id.CreditCardPostalCodeLinearLayout);
            _postalCodeLinearLayout.Visibility = _paymentMethod.Configuration.IsCreditCardPostalCodeRequired ? ViewStates.Visible : ViewStates.Gone;
            _postalCodeEditText = FindViewById<EditText>(Resource.Id.CreditCardPostalCodeEditText);
            _postalCodeEditText.Hint = Lang.Get(LangKey.CREDIT_CARD_POSTAL_CODE);

            _saveCardLinearLayout = FindViewById<LinearLayout>(Resource.Id.CreditCardSaveCardLinearLayout);
            _saveCardLinearLayout.Visibility = _paymentMethod.Configuration.IsSaveCreditCardEnabled ? ViewStates.Visible : ViewStates.Gone;
            _saveCardSwitch = FindViewById<Switch>(Resource.Id.CreditCardSaveCardSwitch);
            // Saving is on by default, but MakePayment sends true only while the save block is
            // visible. When IsSaveCreditCardEnabled is false, the payment always sends false.
            _saveCardSwitch.Checked = true;
            _saveCardSwitch.Text = Lang.Get(LangKey.SAVE_CREDIT_CARD);

            _payButton = FindViewById<Button>(Resource.Id.CreditCardPayButton);
            // Shows the localized pay text followed by the total, formatted in the session
            // company's currency. _total is set only in OnCreate, so this label is fixed for the
            // screen's life.
            _payButton.Text = string.Format("{0} {1}", Lang.Get(LangKey.PAY), CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, _total));
            _payButton.Click += (a, c) =>
            {
                MakePayment();
            };
        }

        private void MakePayment()
        {
            // When validation fails nothing is sent; FieldsAreValid has already shown the reason.
            if (FieldsAreValid())
            {
                // The waiting dialog stays up until HandleCreditCardPaymentCompleted hides it on
                // the UI thread.
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                // The branch must match FieldsAreValid. The .Value reads depend on that method
                // having checked the expiry first.
                if (_creditCards.Count == 0 || _cardTabLayout.SelectedTabPosition == 1)
                {
                    _shopService.CreditCardPayment(_checkoutResponse.OrderID,
                                                   _cardHolderEditText.Text,
                                                   _cardNumberEditText.Text,
                                                   _expireMonth.Value,
                                                   _expireYear.Value,
                                                   _cvc2EditText.Text,
                                                   _postalCodeEditText.Text,
                                                   _saveCardLinearLayout.Visibility == ViewStates.Visible && _saveCardSwitch.Checked,
                                                   HandleCreditCardPaymentCompleted);
                }
                else
                {
                    // _selectedCreditCard is non-null here because FieldsAreValid rejects a
                    // saved-card payment with no selection.
                    _shopService.SavedCreditCardPayment(_checkoutResponse.OrderID,
                                                        _selectedCreditCard.ID,
                                                        HandleCreditCardPaymentCompleted);
                }
            }
        }

        protected bool FieldsAreValid()
        {
            // Checks run in screen order and stop at the first failure, so the user sees one
            // warning at a time. For example, an empty number with no expiry reports only the
            // number.
            if (_creditCards.Count == 0 || _cardTabLayout.SelectedTabPosition == 1)
            {
                if (_paymentMethod.Configuration.IsCreditCardHolderRequired && String.IsNullOrWhiteSpace(_cardHolderEditText.Text))
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CREDIT_CARD_HOLDER)), Lang.Get(LangKey.OK));
                    return false;
                }
                // The card number is checked here only for presence.
                if (String.IsNullOrWhiteSpace(_cardNumberEditText.Text))
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CARD_NUMBER)), Lang.Get(LangKey.OK));
                    return false;
                }
                // The expiry is checked through the two fields rather than the text box, because
                // only the picker's OK button sets them.
                if (_expireYear == null || _expireMonth == null)
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.EXPIRE_DATE)), Lang.Get(LangKey.OK));
                    return false;
                }
                if (String.IsNullOrWhiteSpace(_cvc2EditText.Text))
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CVC2)), Lang.Get(LangKey.OK));
                    return false;
                }
                int tmpInt;
                // The CVC must parse as an Int32. MakePayment sends it as typed, so a leading zero
                // stays, for example "012".
                if (!Int32.TryParse(_cvc2EditText.Text, out tmpInt))
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CVC2_IS_NOT_VALID), Lang.Get(LangKey.OK));
                    return false;
                }
                if (_paymentMethod.Configuration.IsCreditCardPostalCodeRequired && String.IsNullOrWhiteSpace(_postalCodeEditText.Text))
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CREDIT_CARD_POSTAL_CODE)), Lang.Get(LangKey.OK));
                    return false;
                }
            }
            else
            {
                // Reached only when saved cards exist and the new-card tab is not selected.
                if (_cardTabLayout.SelectedTabPosition == 0 && _selectedCreditCard == null)
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.SELECT_SAVED_CREDIT_CARD_WARNING), Lang.Get(LangKey.OK));
                    return false;
                } 
            }
            return true;
        }

        private void HandleCreditCardSelected(object sender, int rowIndex, object data)
        {
            // Keeps the tapped card; a later tap replaces it.
            _selectedCreditCard = (CustomerCreditCardDTO)data;
        }

        private void HandleCreditCardPaymentCompleted(RestResponse<BaseResponse<OrderPaymentResultDTO>> response)
        {
            // The handler is a callback passed to the shop service, so its dialog and view work is
            // posted to the UI thread, where Android requires it.
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();
                // Success requires a completed transport, a non-null body and ErrorCode 0.
                // A card that needs the bank's check goes to its page; anything else shows an error
                // and leaves the screen open for another try.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    FinishWithResult(true);
                }
                else if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == (ushort)ErrorCode.CreditCardPaymentRequiresRedirect)
                {
                    // The result of the bank's page (3-D Secure) is this screen's result.
                    _checkoutResponse.RedirectPayment = response.Data.Data.RedirectPayment;
                    // _checkoutResponse, now carrying the redirect data, goes to
                    // RedirectPaymentScreen as JSON. That screen's answer arrives in
                    // OnActivityResult.
                    Intent intent = new Intent(this, typeof(RedirectPaymentScreen));
                    intent.PutExtra("checkoutResponse", _jsonHelper.SerializeObject(_checkoutResponse));
                    StartActivityForResult(intent, RedirectPaymentScreen.RedirectPaymentResultCode);
                }
                else
                {
                    // This branch covers transport failures, an empty body and every other error
                    // code, and passes whatever response.Data holds to the shop service's message.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Matches on the result code that the redirect screen sets, not on the request code. A
            // missing success extra counts as failure.
            if (resultCode == (Result)RedirectPaymentScreen.RedirectPaymentResultCode)
            {
                FinishWithResult(data.GetBooleanExtra(RedirectPaymentScreen.RedirectPaymentExtraIsSuccessName, false));
            }
        }

        protected void FinishWithResult(bool isSuccess)
        {
            // The checkout response goes back as JSON in both outcomes, including any redirect
            // data added along the way.
            var result = new Intent();
            result.PutExtra(CreditCardExtraIsSuccessName, isSuccess);
            result.PutExtra(CreditCardExtraResponseName, _jsonHelper.SerializeObject(_checkoutResponse));
            SetResult((Result)CreditCardResultCode, result);
            Finish();
        }

        public override void OnBackPressed()
        {
            // Back does not call the base handler. It finishes through FinishWithResult, so the
            // caller still gets a result, marked unsuccessful.
            FinishWithResult(false);
        }

        public void OnFocusChange(View v, bool hasFocus)
        {
            // Acts only when focus is gained, so the picker opens again each time the expiry field
            // is entered.
            if (hasFocus)
            {
                View dialog = LayoutInflater.Inflate(Resource.Layout.creditcard_date_picker, null);
                var monthNumberPicker = dialog.FindViewById<NumberPicker>(Resource.Id.CreditCard_DatePickerMonthNumberPicker);
                // The pickers are not preset from an earlier choice; they start at their minimum
                // values, month 1 and the current year.
                monthNumberPicker.MinValue = 1;
                monthNumberPicker.MaxValue = 12;
                var yearNumberPicker = dialog.FindViewById<NumberPicker>(Resource.Id.CreditCard_DatePickerYearNumberPicker);
                // Offers eleven years, from the current year through ten years ahead.
                yearNumberPicker.MinValue = DateTime.Now.Year;
                yearNumberPicker.MaxValue = DateTime.Now.Year + 10;

                var builder = new AlertDialog.Builder(this);
                builder.SetView(dialog);
                builder.SetTitle(Lang.Get(LangKey.EXPIRE_DATE));
                builder.SetPositiveButton(Lang.Get(LangKey.OK), (senderAlert, args) =>
                 {
                    _expireMonth = monthNumberPicker.Value;
                    _expireYear = yearNumberPicker.Value;
                    // D2 pads the month, so month 3 shows as "03" followed by " / " and the year.
                    _expireDateEditText.Text = string.Format("{0:D2} / {1}", _expireMonth, _expireYear);
                     // Moving focus off the expiry field, after OK or Cancel, means the next tap
                     // on it raises OnFocusChange again.
                     _cvc2EditText.RequestFocus();
                 });
                builder.SetNegativeButton(Lang.Get(LangKey.CANCEL), (senderAlert, args) =>
                {
                    // Cancel keeps any expiry chosen earlier.
                    _cvc2EditText.RequestFocus();
                });
                Dialog d = builder.Create();
                d.Show();
            }
        }
    }
}
