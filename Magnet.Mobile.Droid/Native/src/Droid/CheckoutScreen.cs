/*
 * Drives the order confirmation step of checkout on Android: it collects the order date, payment
 * method, coupon, number of people or table, mobile number and note, shows the server-priced
 * totals, and then places the order. Each change that can affect pricing (payment method, reward
 * points toggle, coupon) calls LoadCheckout, which asks ShopService for a fresh CheckoutDTO;
 * HandleGetCheckoutCompleted stores it in _checkout and redraws the totals. Pressing the order
 * button runs FieldsAreValid, then ShopService.Checkout, and HandleCheckoutCompleted either
 * finishes the order or opens a payment screen. Child screens report back through
 * OnActivityResult, which updates the matching selection field and its spinner label. Selections
 * survive activity recreation through OnSaveInstanceState and the savedInstanceState branch of
 * OnCreate.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Cocosw.BottomSheetActions;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// The Activity attribute lets Xamarin.Android register this screen in the generated Android
    /// manifest so it can be started by Intent.
    /// </summary>
    [Activity]
    public class CheckoutScreen : BaseScreen
    {
        /// <summary>
        /// User choices that are sent with the order. They are written to the instance state bundle
        /// so that a recreated activity keeps them.
        /// </summary>
        private PaymentMethodDTO _paymentMethod;
        /// <summary>
        /// Zero means no address was passed in. LoadCheckout and Checkout turn zero into a null
        /// address ID before calling the service.
        /// </summary>
        private int _addressID;
        /// <summary>
        /// Null until the user picks a value on NumberOfPeopleScreen. Only EatIn orders require it.
        /// </summary>
        private byte? _numberOfPeople;
        private RestaurantTableDTO _table;

        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private IUserService _userService;
        private IJsonHelper _jsonHelper;

        private LinearLayout _mainLinearLayout;

        private TextView _orderDateTextView;
        private Spinner _orderDateSpinner;

        private LinearLayout _paymentMethodLinearLayout;
        private TextView _paymentMethodTextView;
        private Spinner _paymentMethodSpinner;

        private TextView _couponCodeTextView;
        private Spinner _couponCodeSpinner;

        private LinearLayout _numberOfPeopleLinearLayout;
        private TextView _numberOfPeopleTextView;
        private Spinner _numberOfPeopleSpinner;

        private LinearLayout _tableLinearLayout;
        private TextView _tableTextView;
        private Spinner _tableSpinner;

        private LinearLayout _rewardPointLinearLayout;
        private TextView _pointsTextView;
        private ToggleButton _usePointsToggleButton;
        private TextView _usePointsTextView;

        private TextView _phoneTextView;
        private TextView _countryPhoneCodeTextView;
        private EditText _phoneEditText;
        private ToggleButton _updateMobileToggleButton;
        private TextView _updateMobileTextView;

        private TextView _noteTextView;
        private EditText _noteEditText;

        private LinearLayout _deliveryFeeLinearLayout;
        private TextView _deliveryFeeTitleTextView;
        private TextView _deliveryFeeTextView;

        private LinearLayout _surchargeLinearLayout;
        private TextView _surchargeTitleTextView;
        private TextView _surchargeTextView;

        private TextView _totalTitleTextView;
        private TextView _totalTextView;

        private Button _checkoutButton;

        /// <summary>
        /// Null means ASAP. Otherwise it holds the chosen date with the chosen time slot added, and
        /// it is passed to both GetCheckout and Checkout.
        /// </summary>
        private DateTime? _futureOrderDate;
        /// <summary>
        /// The latest checkout returned by the server. The touch handlers, the coupon logic and the
        /// credit card hand-off all read from it, so it has to be loaded before the user interacts
        /// with those controls.
        /// </summary>
        private CheckoutDTO _checkout;

        /// <summary>
        /// Resolves services, restores state from the bundle or the launching Intent, then inflates
        /// the layout. ViewDidLoad must run after SetContentView because FindViewById needs the
        /// inflated views.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _messageDialog = Container.Resolve<IMessageDialog>();
            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _shopService = Container.Resolve<ShopService>();
            _userService = Container.Resolve<IUserService>();
            _jsonHelper = Container.Resolve<IJsonHelper>();

            // A recreated activity restores every saved selection. A fresh start only receives the
            // address ID and an optional checkout JSON from the Intent extras.
            if (savedInstanceState != null)
            {
                _addressID = savedInstanceState.GetInt("addressID");

                string paymentMethodJson = savedInstanceState.GetString("paymentMethod");
                if (!string.IsNullOrEmpty(paymentMethodJson))
                {
                    _paymentMethod = _jsonHelper.DeserializeObject<PaymentMethodDTO>(paymentMethodJson);
                }

                // GetByte returns 0 when the key is absent, so 0 is read as no selection. The byte
                // to sbyte to byte casts round-trip the value; for example 200 is stored as -56
                // and read back as 200.
                sbyte numberOfPeopleOrNull = savedInstanceState.GetByte("numberOfPeople");
                if (numberOfPeopleOrNull != default(sbyte))
                {
                    _numberOfPeople = (byte)numberOfPeopleOrNull;
                }

                string tableJson = savedInstanceState.GetString("table");
                if (!string.IsNullOrEmpty(tableJson))
                {
                    _table = _jsonHelper.DeserializeObject<RestaurantTableDTO>(tableJson);
                }

                string checkoutJson = savedInstanceState.GetString("checkout");
                if (!string.IsNullOrEmpty(checkoutJson))
                {
                    _checkout = _jsonHelper.DeserializeObject<CheckoutDTO>(checkoutJson);
                }
            }
            else
            {
                // With no addressID extra the default is 0, which later becomes a null address.
                _addressID = Intent.GetIntExtra("addressID", 0);

                string checkoutJson = Intent.GetStringExtra("checkout");
                if (!string.IsNullOrEmpty(checkoutJson))
                {
                    _checkout = _jsonHelper.DeserializeObject<CheckoutDTO>(checkoutJson);
                }
            }

            // AdjustPan pans the window so the focused field stays visible above the soft
            // keyboard, instead of resizing the layout.
            Window.SetSoftInputMode(SoftInput.AdjustPan);
            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.checkout_screen);
            ViewDidLoad();
        }

        /// <summary>
        /// Only non-null selections are written. OnCreate treats a missing key, or a zero number of
        /// people, as no selection.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutInt("addressID", _addressID);

            if (_paymentMethod != null)
            {
                outState.PutString("paymentMethod", _jsonHelper.SerializeObject(_paymentMethod));
            }

            if (_numberOfPeople.HasValue)
            {
                outState.PutByte("numberOfPeople", (sbyte)_numberOfPeople.Value);
            }

            if (_table != null)
            {
                outState.PutString("table", _jsonHelper.SerializeObject(_table));
            }

            if (_checkout != null)
            {
                outState.PutString("checkout", _jsonHelper.SerializeObject(_checkout));
            }

            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Order matters here. The views are bound first, a restored payment method is shown on its
        /// spinner, and LoadCheckout then requests pricing for the current selections.
        /// </summary>
        public void ViewDidLoad()
        {
            Title = Lang.Get(LangKey.ORDER_CONFIRMATION);

            InitializeViewControls();

            if (_paymentMethod != null)
            {
                UpdatePaymentMethod();
            }

            LoadCheckout();
        }

        /// <summary>
        /// Binds every view, sets the localized labels and wires the handlers. Each spinner shows a
        /// single label, and a finger-up touch opens the real chooser instead of a drop-down list.
        /// </summary>
        private void InitializeViewControls()
        {
            _mainLinearLayout = FindViewById<LinearLayout>(Resource.Id.CheckoutScreenMainLinearLayout);

            _orderDateTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenOrderDateTextView);
            _orderDateTextView.Text = Lang.Get(LangKey.ORDER_DATE);
            _orderDateSpinner = FindViewById<Spinner>(Resource.Id.CheckoutScreenOrderDateSpinner);
            _orderDateSpinner.Touch += delegate (object sender, View.TouchEventArgs e)
            {
                // Acting only on Up keeps a single tap from firing the handler for both the down
                // and the up event.
                if (e.Event.Action == MotionEventActions.Up)
                {
                    // With no future dates from the server, only an information message is shown
                    // and the bottom sheet is skipped.
                    if (_checkout.OrderDate.FutureOrderDates == null || _checkout.OrderDate.FutureOrderDates.Count == 0)
                    {
                        _messageDialog.Show(this, Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.FUTURE_ORDER_NOT_AVAILABLE), Lang.Get(LangKey.OK));
                        return;
                    }

                    BottomSheet bottomSheet = new BottomSheet.Builder(this)
                        .Title(Lang.Get(LangKey.ORDER_DATE))
                        .Listener(new OrderDateMenuItemListener(this))
                        .Build();

                    // The menu item IDs 1, 2 and 0 are what OrderDateMenuItemClicked switches on.
                    // ID 0 (cancel) matches no case, so it does nothing.
                    bottomSheet.Menu.Add(0, 1, 0, Lang.Get(LangKey.ASAP));
                    bottomSheet.Menu.Add(0, 2, 1, Lang.Get(LangKey.FUTURE_ORDER));
                    bottomSheet.Menu.Add(0, 0, 2, Lang.Get(LangKey.CANCEL));

                    bottomSheet.Show();
                }
            };
            UpdateOrderDate();

            _paymentMethodLinearLayout = FindViewById<LinearLayout>(Resource.Id.CheckoutScreenPaymentMethodLinearLayout);
            _paymentMethodTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenPaymentMethodTextView);
            _paymentMethodTextView.Text = Lang.Get(LangKey.PAYMENT_METHOD);
            _paymentMethodSpinner = FindViewById<Spinner>(Resource.Id.CheckoutScreenPaymentMethodSpinner);
            _paymentMethodSpinner.Touch += delegate (object sender, View.TouchEventArgs e)
            {
                if (e.Event.Action == MotionEventActions.Up)
                {
                    // Reward points are left out of the payment method list because they are
                    // controlled separately through the use-points toggle.
                    List<PaymentMethodDTO> checkoutPaymentMethods = _checkout.PaymentMethods
                        .Where(x => x.PaymentMethodType != PaymentMethodType.RewardPoints)
                        .ToList();
                    Intent intent = new Intent(this, typeof(PaymentMethodScreen));
                    intent.PutExtra("paymentMethods", _jsonHelper.SerializeObject(checkoutPaymentMethods));
                    intent.PutExtra("isReadOnly", false);
                    // PaymentMethodScreen returns its choice through OnActivityResult, keyed by
                    // PaymentMethodResultCode.
                    StartActivityForResult(intent, PaymentMethodScreen.PaymentMethodResultCode);
                }
            };
            // Until a method is chosen, the spinner shows the localized REQUIRED label.
            ArrayAdapter pmAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, new[] { Lang.Get(LangKey.REQUIRED) });
            pmAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            _paymentMethodSpinner.Adapter = pmAdapter;

            _rewardPointLinearLayout = FindViewById<LinearLayout>(Resource.Id.CheckoutScreenRewardPointLinearLayout);
            _pointsTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenPointsTextView);
              _usePointsToggleButton = FindViewById<ToggleButton>(Resource.Id.CheckoutScreenUsePointsToggleButton);
            // Toggling points changes the price, so the checkout is reloaded with the new toggle
            // state.
            _usePointsToggleButton.Click += delegate {
                LoadCheckout();
            };
            if (_paymentMethod != null)
            {
                UpdatePaymentMethod();
            }
            _usePointsTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenUsePointsTextView);

            // Payment method and reward points apply only to Delivery and Pickup. This matches
            // FieldsAreValid requiring a method only for those two, and Checkout sending the
            // points flag only for them.
            if (SessionService.LastOrderMethod == OrderMethod.Delivery || SessionService.LastOrderMethod == OrderMethod.Pickup)
            {
                _paymentMethodLinearLayout.Visibility = ViewStates.Visible;
                _rewardPointLinearLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                _paymentMethodLinearLayout.Visibility = ViewStates.Gone;
                _rewardPointLinearLayout.Visibility = ViewStates.Gone;
            }

            _couponCodeTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenCouponCodeTextView);
            _couponCodeTextView.Text = Lang.Get(LangKey.COUPON_CODE);
            _couponCodeSpinner = FindViewById<Spinner>(Resource.Id.CheckoutScreenCouponCodeSpinner);
            _couponCodeSpinner.Touch += delegate (object sender, View.TouchEventArgs e)
            {
                if (e.Event.Action == MotionEventActions.Up)
                {
                    AddRemoveCoupon();
                }
            };
            UpdateCouponCode();

            _numberOfPeopleLinearLayout = FindViewById<LinearLayout>(Resource.Id.CheckoutScreenNumberOfPeopleLinearLayout);
            // The number-of-people row is shown only for EatIn, and the table row only for
            // TableOrder, matching the checks in FieldsAreValid.
            _numberOfPeopleLinearLayout.Visibility = SessionService.LastOrderMethod == OrderMethod.EatIn ? ViewStates.Visible : ViewStates.Gone;
            _numberOfPeopleTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenNumberOfPeopleTextView);
            _numberOfPeopleTextView.Text = Lang.Get(LangKey.NUMBER_OF_PEOPLE);
            _numberOfPeopleSpinner = FindViewById<Spinner>(Resource.Id.CheckoutScreenNumberOfPeopleSpinner);
            _numberOfPeopleSpinner.Touch += delegate (object sender, View.TouchEventArgs e)
            {
                if (e.Event.Action == MotionEventActions.Up)
                {
                    Intent intent = new Intent(this, typeof(NumberOfPeopleScreen));
                    StartActivityForResult(intent, NumberOfPeopleScreen.NumberOfPeopleResultCode);
                }
            };
            ArrayAdapter npAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, new string[] { Lang.Get(LangKey.REQUIRED) });
            npAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            _numberOfPeopleSpinner.Adapter = npAdapter;
            // A restored value replaces the REQUIRED placeholder right away.
            if (_numberOfPeople.HasValue)
            {
                UpdateNumberOfPeople();
            }

            _tableLinearLayout = FindViewById<LinearLayout>(Resource.Id.CheckoutScreenTableLinearLayout);
            _tableLinearLayout.Visibility = SessionService.LastOrderMethod == OrderMethod.TableOrder ? ViewStates.Visible : ViewStates.Gone;
            _tableTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenTableTextView);
            _tableTextView.Text = Lang.Get(LangKey.TABLE);
            _tableSpinner = FindViewById<Spinner>(Resource.Id.CheckoutScreenTableSpinner);
            _tableSpinner.Touch += delegate (object sender, View.TouchEventArgs e)
            {
                if (e.Event.Action == MotionEventActions.Up)
                {
                    Intent intent = new Intent(this, typeof(RestaurantTableScreen));
                    StartActivityForResult(intent, RestaurantTableScreen.RestaurantTableResultCode);
                }
            };
            ArrayAdapter tableAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, new string[] { Lang.Get(LangKey.REQUIRED) });
            tableAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            _tableSpinner.Adapter = tableAdapter;
            if (_table != null)
            {
                UpdateRestaurantTable();
            }

            _phoneTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenPhoneTextView);
            _phoneTextView.Text = Lang.Get(LangKey.MOBILE_NUMBER);
            _countryPhoneCodeTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenCountryPhoneCodeTextView);
            // The country phone code gets a plus sign, so a PhoneCode of 44 displays as +44.
            _countryPhoneCodeTextView.Text = string.Format("+{0}", SessionService.Company.Country.PhoneCode);
            _phoneEditText = FindViewById<EditText>(Resource.Id.CheckoutScreenPhoneEditText);
            _phoneEditText.Text = _userService.Profile.Mobile ?? string.Empty;
            
            _updateMobileToggleButton = FindViewById<ToggleButton>(Resource.Id.CheckoutScreenUpdateMobileToggleButton);
            // The toggle starts checked when the profile has no mobile number, so a number typed
            // here gets stored in the profile. When a number already exists, it starts unchecked.
            if (string.IsNullOrEmpty(_userService.Profile.Mobile))
            {
                _updateMobileToggleButton.Checked = true;
            }
            else
            {
                _updateMobileToggleButton.Checked = false;
            }
            _updateMobileTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenUpdateMobileTextView);
            _updateMobileTextView.Text = Lang.Get(LangKey.UPDATE_MOBILE);

            _noteTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenNoteTextView);
            _noteTextView.Text = Lang.Get(LangKey.YOUR_NOTE);
            _noteEditText = FindViewById<EditText>(Resource.Id.CheckoutScreenNoteEditText);

            _deliveryFeeLinearLayout = FindViewById<LinearLayout>(Resource.Id.CheckoutScreenDeliveryFeeLinearLayout);
            _deliveryFeeTitleTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenDeliveryFeeTitleTextView);
            _deliveryFeeTitleTextView.Text = Lang.Get(LangKey.DELIVERY_FEE);
            _deliveryFeeTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenDeliveryFeeTextView);

            _surchargeLinearLayout = FindViewById<LinearLayout>(Resource.Id.CheckoutScreenSurchargeLinearLayout);
            _surchargeTitleTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenSurchargeTitleTextView);
            _surchargeTitleTextView.Text = Lang.Get(LangKey.CARD_SURCHARGE);
            _surchargeTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenSurchargeTextView);

            _totalTitleTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenTotalTitleTextView);
            _totalTitleTextView.Text = Lang.Get(LangKey.TOTAL);
            _totalTextView = FindViewById<TextView>(Resource.Id.CheckoutScreenTotalTextView);

            _checkoutButton = FindViewById<Button>(Resource.Id.CheckoutScreenCheckOutButton);
            _checkoutButton.Text = Lang.Get(LangKey.ORDER_NOW);
            // Checkout validates the fields first and calls the service only when every check
            // passes.
            _checkoutButton.Click += (a, e) =>
            {
                Checkout();
            };
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which shows a warning naming
        /// the field. For example, an EatIn order with no number of people and an empty phone warns
        /// only about the number of people.
        /// </summary>
        protected bool FieldsAreValid()
        {
            if (SessionService.LastOrderMethod == OrderMethod.Delivery || SessionService.LastOrderMethod == OrderMethod.Pickup)
            {
                if (_paymentMethod == null)
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PAYMENT_METHOD)), Lang.Get(LangKey.OK));
                    return false;
                }
            }

            if (SessionService.LastOrderMethod == OrderMethod.EatIn && _numberOfPeople == null)
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.NUMBER_OF_PEOPLE)), Lang.Get(LangKey.OK));
                return false;
            }

            if (SessionService.LastOrderMethod == OrderMethod.TableOrder && _table == null)
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.TABLE)), Lang.Get(LangKey.OK));
                return false;
            }

            // The phone is required for every order method.
            if (string.IsNullOrEmpty(_phoneEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.MOBILE_NUMBER)), Lang.Get(LangKey.OK));
                return false;
            }

            // Format validation runs only when the company's country supplies a mobile regex.
            // Without one, any non-empty number passes.
            if (SessionService.Company.Country.MobileRegEx != null)
            {
                if (!ValidationHelper.IsValidMobileNumber(SessionService.Company.Country.MobileRegEx, _phoneEditText.Text))
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.PHONE_IS_NOT_VALID), Lang.Get(LangKey.OK));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Service callbacks are marshalled onto the UI thread with RunOnUiThread before any view
        /// or dialog is touched.
        /// </summary>
        private void HandleGetCheckoutCompleted(RestResponse<BaseResponse<CheckoutDTO>> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();

                // Success requires a completed transport, a non-null body and ErrorCode 0.
                // Anything else refreshes the cart state and shows the server's error.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // Stored before the views are updated, so UpdateCouponCode below and later
                    // taps see the new cart.
                    _checkout = response.Data.Data;

                    // update cart text from server
                    Container.Resolve<CartService>().UpdateCartText(response.Data.Data.Cart.CartItemCount.ToString());

                    // The main layout becomes visible only after a successful load, so the form is
                    // not shown before pricing is known.
                    _mainLinearLayout.Visibility = ViewStates.Visible;

                    #region CheckoutDTO

                    // With points enabled, a balance below MinOrderPoint hides the toggle and
                    // shows the target instead. For example, 40 points against a minimum of 50
                    // uses the target format with 40 and 50.
                    if (_checkout.PointEnabled)
                    {
                        if (_checkout.Points >= _checkout.MinOrderPoint)
                        {
                            _pointsTextView.Text = string.Format(Lang.Get(LangKey.POINT_TOTAL_FORMAT), _checkout.Points);
                            _usePointsTextView.Text = Lang.Get(LangKey.USE_POINTS);
                        }
                        else
                        {
                            _pointsTextView.Text = string.Format(Lang.Get(LangKey.POINT_TOTAL_TARGET_FORMAT), _checkout.Points, _checkout.MinOrderPoint);
                            _usePointsToggleButton.Visibility = ViewStates.Gone;
                            _usePointsTextView.Visibility = ViewStates.Gone;
                        }
                    }
                    else
                    {
                        _rewardPointLinearLayout.Visibility = ViewStates.Gone;
                    }

                    // When the update-mobile toggle is on, the typed number is also written to the
                    // local profile after each successful load. Assigning the profile back lets
                    // the service store the change.
                    if (_updateMobileToggleButton.Checked)
                    {
                        ProfileDTO profile = _userService.Profile;
                        profile.Mobile = _phoneEditText.Text;
                        _userService.Profile = profile;
                    }

                    UpdateCouponCode();

                    // The fee and surcharge rows appear only for non-zero amounts. The total is
                    // always shown in the company currency.
                    if (response.Data.Data.Cart.DeliveryFee != decimal.Zero)
                    {
                        _deliveryFeeLinearLayout.Visibility = ViewStates.Visible;
                        _deliveryFeeTextView.Text = CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, response.Data.Data.Cart.DeliveryFee);
                    }
                    else
                    {
                        _deliveryFeeLinearLayout.Visibility = ViewStates.Gone;
                    }

                    if (response.Data.Data.Cart.CardSurcharge != decimal.Zero)
                    {
                        _surchargeLinearLayout.Visibility = ViewStates.Visible;
                        _surchargeTextView.Text = CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, response.Data.Data.Cart.CardSurcharge);
                    }
                    else
                    {
                        _surchargeLinearLayout.Visibility = ViewStates.Gone;
                    }

                    _totalTextView.Text = CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, response.Data.Data.Cart.Total);
                    #endregion
                }
                else
                {
                    Container.Resolve<CartService>().CheckCart();
                    // A null body gives a null error code and a null message, and ShowErrorMessage
                    // receives both as null.
                    _shopService.ShowErrorMessage(this, (ErrorCode?)response.Data?.ErrorCode, response.Data != null ? response.Data.Message : null);
                }
            });
        }

        /// <summary>
        /// Handles the order submission result. A paid order completes immediately. An unpaid one
        /// continues on the external-redirect or credit-card screen, depending on the chosen method
        /// type.
        /// </summary>
        private void HandleCheckoutCompleted(RestResponse<CheckoutResponse> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    if (_updateMobileToggleButton.Checked)
                    {
                        ProfileDTO profile = _userService.Profile;
                        profile.Mobile = _phoneEditText.Text;
                        _userService.Profile = profile;
                    }

                    if (!response.Data.IsPaid)
                    {
                        // Reaching this point without a payment method is possible for eat-in and
                        // table orders. Validation requires a method only for delivery and pickup,
                        // so such an order that comes back unpaid is treated as an error below.
                        if (_paymentMethod?.PaymentMethodType == PaymentMethodType.External)
                        {
                            Intent intent = new Intent(this, typeof(RedirectPaymentScreen));
                            intent.PutExtra("checkoutResponse", _jsonHelper.SerializeObject(response.Data));
                            StartActivityForResult(intent, RedirectPaymentScreen.RedirectPaymentResultCode);
                        }
                        else if (_paymentMethod?.PaymentMethodType == PaymentMethodType.CreditCard)
                        {
                            Intent intent = new Intent(this, typeof(CreditCardScreen));
                            // The total is formatted with the invariant culture, so 12.5 is always
                            // sent as "12.5" whatever the device locale is.
                            intent.PutExtra("total", _checkout.Cart.Total.ToString(CultureInfo.InvariantCulture));
                            intent.PutExtra("checkoutResponse", _jsonHelper.SerializeObject(response.Data));
                            intent.PutExtra("paymentMethod", _jsonHelper.SerializeObject(_paymentMethod));
                            // The credit card screen gets the total, the server response, the
                            // method and the saved cards from the last loaded checkout. Its result
                            // comes back through CreditCardResultCode.
                            intent.PutExtra("creditCards", _jsonHelper.SerializeObject(_checkout.CreditCards));
                            StartActivityForResult(intent, CreditCardScreen.CreditCardResultCode);
                        }
                        else
                        {
                            _shopService.ShowErrorMessage(this, ErrorCode.Generic, null);
                        }
                    }
                    else
                    {
                        CheckoutCompleted(response.Data);
                    }
                }
                else
                {
                    Container.Resolve<CartService>().CheckCart();
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        /// <summary>
        /// Clears the cart badge and the cart token before opening the completed screen, so the
        /// finished order's cart is no longer referenced.
        /// </summary>
        private void CheckoutCompleted(CheckoutResponse checkoutResponse)
        {
            Container.Resolve<CartService>().UpdateCartText(null);
            _userService.CartToken = null;
            Intent intent = new Intent(this, typeof(CheckoutCompletedScreen));
            intent.PutExtra("checkoutResponse", _jsonHelper.SerializeObject(checkoutResponse));
            StartActivity(intent);
        }

        /// <summary>
        /// Shows the waiting dialog and requests pricing for the current method, points toggle,
        /// address and order date. HandleGetCheckoutCompleted hides the dialog.
        /// </summary>
        private void LoadCheckout()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

            _shopService.GetCheckout(_paymentMethod?.ID,
                             _usePointsToggleButton.Checked, _addressID == 0 ? (int?)null : _addressID, null, _futureOrderDate, null, HandleGetCheckoutCompleted);
        }

        private void Checkout()
        {
            if (FieldsAreValid())
            {
                // Without a session token no order is sent. The user is sent to the account
                // landing screen instead.
                if (!string.IsNullOrWhiteSpace(_userService.SessionToken))
                {
                    _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                    // The points flag is forced to false unless the order is Delivery or Pickup,
                    // because the toggle is hidden for other methods and its state would not mean
                    // anything there.
                    _shopService.Checkout(SessionService.LastOrderMethod, _futureOrderDate, _paymentMethod?.ID,
                        _numberOfPeople, _table?.ID, SessionService.LastOrderMethod == OrderMethod.Delivery || SessionService.LastOrderMethod == OrderMethod.Pickup ? _usePointsToggleButton.Checked : false,
                        _phoneEditText.Text, _updateMobileToggleButton.Checked, _addressID == 0 ? (int?)null : _addressID, _noteEditText.Text, null, null, HandleCheckoutCompleted);
                }
                else
                {
                    Intent intent = new Intent(this, typeof(AccountLandingScreen));
                    StartActivity(intent);
                }
            }
        }

        /// <summary>
        /// Replaces the spinner label with the chosen method's name, then reloads the checkout,
        /// since the method can change fees such as the card surcharge.
        /// </summary>
        private void UpdatePaymentMethod()
        {
            ArrayAdapter paymentMethodAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, new[] { _paymentMethod.Name });
            _paymentMethodSpinner.Adapter = paymentMethodAdapter;
            paymentMethodAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            paymentMethodAdapter.NotifyDataSetChanged();

            LoadCheckout();
        }

        /// <summary>
        /// With no coupon on the cart, this prompts for a code to apply. With one present, it asks
        /// for confirmation before removing it. Both paths finish in
        /// HandleAddRemoveCouponCompleted.
        /// </summary>
        private void AddRemoveCoupon()
        {
            if (string.IsNullOrEmpty(_checkout.Cart.CouponCode))
            {
                EditText couponCodeEditText = new EditText(this);

                AlertDialog dialog = new AlertDialog.Builder(this)
                    .SetTitle(Lang.Get(LangKey.COUPON_CODE))
                    .SetMessage(Lang.Get(LangKey.ENTER_COUPON_CODE))
                    .SetView(couponCodeEditText)
                    .SetCancelable(false)
                    .SetPositiveButton(Lang.Get(LangKey.OK), (s, e) =>
                    {
                        _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                        _shopService.ApplyCoupon(couponCodeEditText.Text, HandleAddRemoveCouponCompleted);
                    })
                    .SetNegativeButton(Lang.Get(LangKey.CANCEL), (s, e) => { })
                    .Create();
                // Setting the view on the created dialog adds 20dp of horizontal padding around
                // the input field.
                dialog.SetView(couponCodeEditText, DimensionHelper.DpToPixel(20), 0, DimensionHelper.DpToPixel(20), 0);
                dialog.Show();
            }
            else
            {
                _messageDialog.Confirm(
                    this,
                    Lang.Get(LangKey.COUPON_CODE),
                    Lang.Get(LangKey.CONFIRM_REMOVE_COUPON_CODE),
                    Lang.Get(LangKey.YES),
                    Lang.Get(LangKey.NO),
                    () =>
                    {
                        _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                        _shopService.RemoveCoupon(HandleAddRemoveCouponCompleted);
                    },
                    null);
            }
        }

        /// <summary>
        /// After a successful coupon change the cart badge is updated and the checkout is reloaded.
        /// The reload redraws the totals and, through UpdateCouponCode, the coupon label.
        /// </summary>
        private void HandleAddRemoveCouponCompleted(RestResponse<CartResponse> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // update cart text from server
                    Container.Resolve<CartService>().UpdateCartText(response.Data.CartItemCount.ToString());

                    LoadCheckout();
                }
                else
                {
                    Container.Resolve<CartService>().CheckCart();
                    _shopService.ShowErrorMessage(this, (ErrorCode?)response.Data?.ErrorCode, response.Data != null ? response.Data.Message : null);
                }
            });
        }

        /// <summary>
        /// Shows the waiting dialog and asks the service to remove the cart's coupon. The result
        /// goes to HandleRemoveCouponCompleted.
        /// </summary>
        private void RemoveCoupon(string couponCode)
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

            _shopService.RemoveCoupon(HandleRemoveCouponCompleted);
        }

        /// <summary>
        /// Follows the same success and error path as HandleAddRemoveCouponCompleted: update the
        /// badge and reload, or check the cart and show the error.
        /// </summary>
        private void HandleRemoveCouponCompleted(RestResponse<CartResponse> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // update cart text from server
                    Container.Resolve<CartService>().UpdateCartText(response.Data.CartItemCount.ToString());

                    LoadCheckout();
                }
                else
                {
                    Container.Resolve<CartService>().CheckCart();
                    _shopService.ShowErrorMessage(this, (ErrorCode?)response.Data?.ErrorCode, response.Data != null ? response.Data.Message : null);
                }
            });
        }

        #region Methods for UIs
        /// <summary>
        /// Shows ASAP when no date is set. Otherwise it shows the date and time in the current
        /// culture's short formats.
        /// </summary>
        private void UpdateOrderDate()
        {
            string orderDateText = Lang.Get(LangKey.ASAP);
            if (_futureOrderDate.HasValue)
            {
                orderDateText = string.Format("{0} {1}", _futureOrderDate.Value.ToShortDateString(), _futureOrderDate.Value.ToShortTimeString());
            }
            ArrayAdapter pmAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, new[] { orderDateText });
            _orderDateSpinner.Adapter = pmAdapter;
            pmAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            pmAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Shows the cart's coupon code when there is one, and the APPLY label otherwise, including
        /// before _checkout has loaded.
        /// </summary>
        private void UpdateCouponCode()
        {
            string couponCode = Lang.Get(LangKey.APPLY);
            if (_checkout != null && !string.IsNullOrEmpty(_checkout.Cart.CouponCode))
            {
                couponCode = _checkout.Cart.CouponCode;
            }
            ArrayAdapter cpAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, new[] { couponCode });
            _couponCodeSpinner.Adapter = cpAdapter;
            cpAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            cpAdapter.NotifyDataSetChanged();
        }

        private void UpdateNumberOfPeople()
        {
            ArrayAdapter npAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, new[] { string.Format(Lang.Get(LangKey.NUMBER_OF_PEOPLE_FORMAT), _numberOfPeople.Value) });
            _numberOfPeopleSpinner.Adapter = npAdapter;
            npAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            npAdapter.NotifyDataSetChanged();
        }

        private void UpdateRestaurantTable()
        {
            ArrayAdapter tableAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, new[] { _table.Name });
            _tableSpinner.Adapter = tableAdapter;
            tableAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            tableAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Called by OrderDateMenuItemListener with the bottom-sheet item ID. Choosing ASAP clears
        /// the date. Choosing future opens a date picker and then a time picker for that date.
        /// </summary>
        public void OrderDateMenuItemClicked(int itemId)
        {
            switch (itemId)
            {
                // ASAP

                case 1:
                    _futureOrderDate = null;
                    UpdateOrderDate();
                    break;

                // Future

                case 2:
                    // Captured by the selection callback and read by the OK handler. It starts at
                    // 0 to match the preselected first item.
                    int orderDateIndex = 0;
                    AlertDialog.Builder alert = new AlertDialog.Builder(this)
                    .SetTitle(Lang.Get(LangKey.DATE))
                    .SetSingleChoiceItems(_checkout.OrderDate.FutureOrderDates.Select(x =>
                    {
                        // A date on the current UTC day is labelled TODAY. Other dates show as
                        // local short dates.
                        if ((x.Date - DateTime.UtcNow.Date).Days == 0)
                        {
                            return Lang.Get(LangKey.TODAY);
                        }

                        return x.Date.Date.ToLocalTime().ToShortDateString();

                    }).ToArray(), 0, delegate (object sender, DialogClickEventArgs e)
                    {
                        orderDateIndex = e.Which;
                    })
                    .SetPositiveButton(Lang.Get(LangKey.OK), (s, e) =>
                     {
                         int orderTimeIndex = 0;
                         var futureOrderDate = _checkout.OrderDate.FutureOrderDates[orderDateIndex];
                         AlertDialog.Builder timeAlert = new AlertDialog.Builder(this)
                            .SetTitle(Lang.Get(LangKey.DATE))
                            .SetSingleChoiceItems(futureOrderDate.Times.Select(x => futureOrderDate.Date.Date.Add(x).ToShortTimeString()).ToArray(), 0, delegate (object timeAlertSender, DialogClickEventArgs timeAlertE)
                            {
                                orderTimeIndex = timeAlertE.Which;
                            })
                            .SetPositiveButton(Lang.Get(LangKey.OK), (timeAlertSender, timeAlertE) =>
                            {
                                // The chosen day's midnight plus the selected time slot, so a slot
                                // of 18:30 gives that day at 18:30.
                                _futureOrderDate = futureOrderDate.Date.Date.Add(futureOrderDate.Times[orderTimeIndex]);
                                UpdateOrderDate();
                            })
                             .SetNegativeButton(Lang.Get(LangKey.CANCEL), (timeAlertSender, timeAlertE) =>
                             {
                             });
                         timeAlert.Create().Show();

                     })
                    .SetNegativeButton(Lang.Get(LangKey.CANCEL), (s, e) => { });
                    alert.Create().Show();
                    break;
            }
        }
        #endregion

        #region Implementation of ActivityResult
        /// <summary>
        /// Child screens are told apart by the result code they return, not by requestCode. Each
        /// branch updates its field and label, or completes the order after a payment screen.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == (Result)PaymentMethodScreen.PaymentMethodResultCode)
            {
                _paymentMethod = _jsonHelper.DeserializeObject<PaymentMethodDTO>(data.GetStringExtra(PaymentMethodScreen.PaymentMethodExtraName));
                UpdatePaymentMethod();
            }
            if (resultCode == (Result)NumberOfPeopleScreen.NumberOfPeopleResultCode)
            {
                // A missing extra yields 0, which is stored as-is.
                _numberOfPeople = (byte)data.GetByteExtra(NumberOfPeopleScreen.NumberOfPeopleExtraName, default(sbyte));
                UpdateNumberOfPeople();
            }
            if (resultCode == (Result)RestaurantTableScreen.RestaurantTableResultCode)
            {
                _table = _jsonHelper.DeserializeObject<RestaurantTableDTO>(data.GetStringExtra(RestaurantTableScreen.RestaurantTableExtraName));
                UpdateRestaurantTable();
            }
            if (resultCode == (Result)RedirectPaymentScreen.RedirectPaymentResultCode)
            {
                // A missing success flag counts as a failure, so the cancellation warning is
                // shown.
                if (data.GetBooleanExtra(RedirectPaymentScreen.RedirectPaymentExtraIsSuccessName, false))
                {
                    CheckoutResponse checkoutResponse = _jsonHelper.DeserializeObject<CheckoutResponse>(data.GetStringExtra(RedirectPaymentScreen.RedirectPaymentExtraResponseName));
                    CheckoutCompleted(checkoutResponse);
                }
                else
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.REDIRECT_PAYMENT_CANCELLED), Lang.Get(LangKey.OK));
                }
            }
            if (resultCode == (Result)CreditCardScreen.CreditCardResultCode)
            {
                if (data.GetBooleanExtra(CreditCardScreen.CreditCardExtraIsSuccessName, false))
                {
                    CheckoutResponse checkoutResponse = _jsonHelper.DeserializeObject<CheckoutResponse>(data.GetStringExtra(CreditCardScreen.CreditCardExtraResponseName));
                    CheckoutCompleted(checkoutResponse);
                }
                else
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CREDIT_CARD_CANCELLED), Lang.Get(LangKey.OK));
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Bridges the bottom sheet's Java menu-click callback to the activity. Extending
        /// Java.Lang.Object is what allows a managed class to implement the Java listener
        /// interface.
        /// </summary>
        private class OrderDateMenuItemListener : Java.Lang.Object, IMenuItemOnMenuItemClickListener
        {
            private CheckoutScreen _checkoutScreen;

            public OrderDateMenuItemListener(CheckoutScreen checkoutScreen)
            {
                _checkoutScreen = checkoutScreen;
            }

            /// <summary>
            /// Returning true marks the click as handled.
            /// </summary>
            public bool OnMenuItemClick(IMenuItem item)
            {
                _checkoutScreen.OrderDateMenuItemClicked(item.ItemId);
                return true;
            }
        }
        #endregion
    }
}
