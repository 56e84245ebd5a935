using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CheckoutPage : ContentPage
	{
		private DateTime? _futureOrderDate = null;

		// member variables of selected choices
		private DeliveryOptionDTO _deliveryOption;
		private PaymentMethodDTO _paymentMethod;
		private string _tip = null;
		private int _addressID = 0;
		private byte? _numberOfPeople = null;
		private RestaurantTableDTO _table = null;

		private IWaitingDialog _waitingDialog;
		private IMessageDialog _messageDialog;
		private ShopService _shopService;
		private IUserService _userService;
		private ISessionService _sessionService;
		private CompanyService _companyService;

		// CheckoutDTO and CheckoutResponse
		CheckoutDTO _checkout;
		CheckoutResponse _checkoutResponse;

		public CheckoutPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, IUserService userService, ISessionService sessionService, CompanyService companyService, int? addressID)
		{
			InitializeComponent();

			_waitingDialog = waitingDialog;
			_messageDialog = messageDialog;
			_shopService = shopService;
			_userService = userService;
			_sessionService = sessionService;
			_companyService = companyService;
			// A missing address is passed on as 0.
			_addressID = addressID.GetValueOrDefault();

			InitializeViewControls();
		}

		/// <summary>
		/// Called once from the constructor. A second call would subscribe every handler again and
		/// fire each action twice per click.
		/// </summary>
		private void InitializeViewControls()
		{
			Title = Lang.Get(LangKey.ORDER_CONFIRMATION);

			// first, hide MainFlexLayout until we checkout
			MainFlexLayout.IsVisible = false;

			// Party size is asked only for eat-in orders.
			if (_sessionService.LastOrderMethod == OrderMethod.EatIn)
			{
				NumberOfPeopleFrame.IsVisible = true;
				NumberOfPeopleLabel.Text = Lang.Get(LangKey.NUMBER_OF_PEOPLE);
				NumberOfPeopleButton.Text = Lang.Get(LangKey.PLEASE_SELECT);
				NumberOfPeopleButton.Clicked += delegate
				{
					NumberOfPeoplePicker.Focus();
				};
				NumberOfPeoplePicker.ItemsSource = new List<object>
				{
					new { Value = 1 }, new { Value = 2 }, new { Value = 3 }, new { Value = 4 }, new { Value = 5 }
				};
				NumberOfPeoplePicker.SelectedIndexChanged += (s, e) =>
				{
					// Index 0 maps to 1 person and index 4 to 5, so the item list must stay 1..5
					// in order.
					_numberOfPeople = (byte)(NumberOfPeoplePicker.SelectedIndex + 1);
					NumberOfPeopleButton.Text = _numberOfPeople.ToString();
				};
			}

			// Table orders need no order date.
			if (_sessionService.LastOrderMethod == OrderMethod.TableOrder)
			{
				OrderDateFrame.IsVisible = false;
			}
			OrderDateLabel.Text = Lang.Get(LangKey.ORDER_DATE);
			OrderDateButton.Text = Lang.Get(LangKey.PLEASE_SELECT);
#if FOREIGN_CODE // OrderDatePage has no FutureOrderDate and takes the order dates through its constructor: OrderDateButton_Tapped (CheckoutPage.Handlers.cs) opens it with them
			OrderDateButton.Clicked += (s, e) =>
			{
				var orderDatePage = Container.Resolve<OrderDatePage>();
				// Passes the current choice so the picker opens on it. Null means no future date
				// has been chosen.
				orderDatePage.FutureOrderDate = _futureOrderDate;
				orderDatePage.OrderDateSelected += OrderDatePage_OrderDateSelected;
				Navigation.PushAsync(orderDatePage, true);
			};
#else
			OrderDateButton.Clicked += OrderDateButton_Tapped;
#endif

			DeliveryOptionLabel.Text = Lang.Get(LangKey.DELIVERY_OPTIONS);
			DeliveryOptionButton.Text = Lang.Get(LangKey.SELECT_DELIVERY_OPTION_TYPE);
#if FOREIGN_CODE // DeliveryOptionTypePage is the existing DeliveryOptionPage, which has no AddressID and takes the options through its constructor: DeliveryOptionButton_Tapped (CheckoutPage.Handlers.cs) opens it with them
			DeliveryOptionButton.Clicked += (s, e) =>
			{
				var deliveryOptionPage = Container.Resolve<DeliveryOptionTypePage>();
				deliveryOptionPage.AddressID = _addressID;
				deliveryOptionPage.DeliveryOptionSelected += DeliveryOptionPage_DeliveryOptionSelected;
				Navigation.PushAsync(deliveryOptionPage, true);
			};
#else
			DeliveryOptionButton.Clicked += DeliveryOptionButton_Tapped;
#endif

			PaymentMethodLabel.Text = Lang.Get(LangKey.PAYMENT_METHOD);
			PaymentMethodButton.Text = Lang.Get(LangKey.PLEASE_SELECT);
#if FOREIGN_CODE // PaymentMethodPage is the existing PaymentMethodsPage, which takes the methods through its constructor: PaymentMethodButton_Tapped (CheckoutPage.Handlers.cs) opens it with them
			PaymentMethodButton.Clicked += (s, e) =>
			{
				var paymentMethodPage = Container.Resolve<PaymentMethodPage>();
				paymentMethodPage.PaymentMethodSelected += PaymentMethodPage_PaymentMethodSelected;
				Navigation.PushAsync(paymentMethodPage, true);
			};
#else
			PaymentMethodButton.Clicked += PaymentMethodButton_Tapped;
#endif

			SelectTipTitleLabel.Text = Lang.Get(LangKey.TIP);
			TipOption1Button.Clicked += (s, e) =>
			{
				// Builds a percentage string from the loaded checkout, e.g. Option1 = 10 gives
				// "10%". It reads _checkout, so the checkout must be loaded before a tip button is
				// pressed.
				_tip = string.Format("{0}%", _checkout.Tip.Option1);

				TipOption1Button.BackgroundColor = Color.Gray;
				TipOption1Button.TextColor = Color.White;
				TipOption2Button.BackgroundColor = Color.White;
				TipOption2Button.TextColor = Color.Black;
				TipOption3Button.BackgroundColor = Color.White;
				TipOption3Button.TextColor = Color.Black;
				TipCustomButton.BackgroundColor = Color.White;
				TipCustomButton.TextColor = Color.Black;

				LoadCheckout();
			};
			TipOption2Button.Clicked += (s, e) =>
			{
				_tip = string.Format("{0}%", _checkout.Tip.Option2);

				TipOption1Button.BackgroundColor = Color.White;
				TipOption1Button.TextColor = Color.Black;
				TipOption2Button.BackgroundColor = Color.Gray;
				TipOption2Button.TextColor = Color.White;
				TipOption3Button.BackgroundColor = Color.White;
				TipOption3Button.TextColor = Color.Black;
				TipCustomButton.BackgroundColor = Color.White;
				TipCustomButton.TextColor = Color.Black;

				LoadCheckout();
			};
			TipOption3Button.Clicked += (s, e) =>
			{
				_tip = string.Format("{0}%", _checkout.Tip.Option3);

				TipOption1Button.BackgroundColor = Color.White;
				TipOption1Button.TextColor = Color.Black;
				TipOption2Button.BackgroundColor = Color.White;
				TipOption2Button.TextColor = Color.Black;
				TipOption3Button.BackgroundColor = Color.Gray;
				TipOption3Button.TextColor = Color.White;
				TipCustomButton.BackgroundColor = Color.White;
				TipCustomButton.TextColor = Color.Black;

				LoadCheckout();
			};
			TipCustomButton.Text = Lang.Get(LangKey.CUSTOM);
			TipCustomButton.Clicked += async (s, e) =>
			{
				string result = await DisplayPromptAsync(Lang.Get(LangKey.TIP), null, Lang.Get(LangKey.OK), Lang.Get(LangKey.CANCEL), null, -1, Keyboard.Numeric, String.Empty);
				// A null result means the prompt was cancelled, so the tip and the button colours
				// stay as they were.
				if (result == null)
				{
					return;
				}

				// Accepts a comma as the decimal separator, so "2,5" parses as 2.5 under the
				// invariant culture.
				result = result.Replace(",", ".");
				decimal nValue;
				// Only a decimal point is allowed: a sign, thousands separator or surrounding
				// spaces make parsing fail. Empty or unparseable input becomes a tip of "0".
				if (Decimal.TryParse(result, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out nValue))
				{
					// A custom tip is stored as a plain amount with no "%" suffix, unlike the
					// preset options.
					_tip = nValue.ToString(CultureInfo.InvariantCulture);
				}
				else
				{
					_tip = "0";
				}

				TipOption1Button.BackgroundColor = Color.White;
				TipOption1Button.TextColor = Color.Black;
				TipOption2Button.BackgroundColor = Color.White;
				TipOption2Button.TextColor = Color.Black;
				TipOption3Button.BackgroundColor = Color.White;
				TipOption3Button.TextColor = Color.Black;
				TipCustomButton.BackgroundColor = Color.Gray;
				TipCustomButton.TextColor = Color.White;

				LoadCheckout();
			};

			// The table is asked only for table orders.
			if (_sessionService.LastOrderMethod != OrderMethod.TableOrder)
			{
				TableFrame.IsVisible = false;
			}
			TableLabel.Text = Lang.Get(LangKey.TABLE);
			TableButton.Text = Lang.Get(LangKey.PLEASE_SELECT);
			// This is equivalent to "not a kiosk, or a kiosk with no fixed table". Only a kiosk
			// bound to a table gets a locked button.
			if (!_companyService.IsKiosk || (_companyService.IsKiosk && _sessionService.KioskRestaurantTable == null))
			{
				TableButton.IsEnabled = true;
				TableButton.Clicked += (s, e) =>
				{
					if (_companyService.SelectTableManually)
					{
						var tableListPage = Container.Resolve<TableListPage>();
						tableListPage.TableSelected += TableListPage_TableSelected;
						Navigation.PushAsync(tableListPage, true);
					}
					else
					{
						var scanPage = Container.Resolve<ScanPage>();
						scanPage.ScanCompleted += (sender, text) =>
						{
							if (!string.IsNullOrWhiteSpace(text))
							{
								string tableCode = text;
								// The lower-case check matches both http and https. A "t"
								// parameter takes priority over "tableCode", e.g. "...?t=12" gives
								// "12". If neither parameter is present, the whole scanned text is
								// sent as the table code.
								if (text.ToLowerInvariant().StartsWith("http"))
								{
									var uri = new Uri(text);
									NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
									if (query.AllKeys.Contains("t"))
									{
										tableCode = query["t"];
									}
									else if (query.AllKeys.Contains("tableCode"))
									{
										tableCode = query["tableCode"];
									}
								}

								// next, we call GetRestaurantTable
								_waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
								_shopService.GetRestaurantTable(_sessionService.LastCartRestaurant.ID, tableCode, HandleGetRestaurantTableCompleted);
							}
						};
						Navigation.PushAsync(scanPage, true);
					}
				};
			}
			else
			{
				// KioskRestaurantTable is non-null here, because the branch above took every null
				// case.
				_table = _sessionService.KioskRestaurantTable;
				TableButton.IsEnabled = false;
				TableButton.Text = _table.Name;
			}

			// Toggling point usage recalculates the totals.
			UsePointSwitch.Toggled += (s, e) =>
			{
				LoadCheckout();
			};

			if (_companyService.IsKiosk)
			{
				CouponCodeFrame.IsVisible = false;
			}
			UseCouponButton.Text = Lang.Get(LangKey.APPLY);
			RemoveCouponButton.Text = Lang.Get(LangKey.REMOVE);
			UseCouponButton.Clicked += (s, e) =>
			{
				ApplyCouponCode();
			};
			RemoveCouponButton.Clicked += (s, e) =>
			{
				RemoveCouponCode();
			};

			// on phone
			CountryPhoneCodeLabel.Text = "+" + _sessionService.Company.Country.PhoneCode;
			// Table orders skip the phone number.
			if (_sessionService.LastOrderMethod == OrderMethod.TableOrder)
			{
				PhoneNumberFrame.IsVisible = false;
			}
			else
			{
				PhoneLabel.Text = Lang.Get(LangKey.PHONE);
				if (_userService.Profile != null)
				{
					PhoneEntry.Text = _userService.Profile.Mobile ?? string.Empty;
				}
				else
				{
					PhoneEntry.Text = string.Empty;
				}
			}

			// summary
			CouponCodeLabel.Text = Lang.Get(LangKey.COUPON_CODE);
			NoteLabel.Text = Lang.Get(LangKey.YOUR_NOTE);

			SubTotalTitleLabel.Text = Lang.Get(LangKey.SUB_TOTAL);
			DiscountTitleLabel.Text = Lang.Get(LangKey.DISCOUNT);
			UsedPointsTitleLabel.Text = Lang.Get(LangKey.USED_POINTS);
			DeliveryFeeTitleLabel.Text = Lang.Get(LangKey.DELIVERY_FEE);
			CardSurchargeTitleLabel.Text = Lang.Get(LangKey.CARD_SURCHARGE);
			ServiceChargeTitleLabel.Text = Lang.Get(LangKey.SERVICE_CHARGE);
			TaxTitleLabel.Text = Lang.Get(LangKey.TAX);
			TipTitleLabel.Text = Lang.Get(LangKey.TIP);
			TotalTitleLabel.Text = Lang.Get(LangKey.TOTAL);
			CheckoutButton.Text = Lang.Get(LangKey.ORDER_NOW);
			CheckoutButton.Clicked += (sender, e) =>
			{
				Checkout();
			};
		}

		void DeliveryOptionPage_DeliveryOptionSelected(object sender, DeliveryOptionDTO deliveryOption)
		{
			_deliveryOption = deliveryOption;

			// The price is appended only when the option costs something.
			if (_deliveryOption.Price > 0)
			{
				DeliveryOptionButton.Text = $"{EnumHelper.DeliveryOptionTypeToName(_deliveryOption.DeliveryOptionType)} - {CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _deliveryOption.Price)}";
			}
			else
			{
				DeliveryOptionButton.Text = EnumHelper.DeliveryOptionTypeToName(_deliveryOption.DeliveryOptionType);
			}

			LoadCheckout();
		}

		void HandleGetRestaurantTableCompleted(RestResponse<BaseResponse<RestaurantTableDTO>> response)
		{
			// The response can arrive off the UI thread, so dialog and label updates are
			// marshalled to the main thread.
			Device.BeginInvokeOnMainThread(() =>
			{
				// The dialog is dismissed before branching, so it closes on every outcome,
				// including an expired session.
				_waitingDialog.Hide();

				// refresh token expired (RestResponse has no HTTP status: the server reports an expired session as ErrorCode.InvalidSession)
				if (response.Data != null && response.Data.ErrorCode == (ushort)ErrorCode.InvalidSession)
				{
					_messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.YOUR_SESSION_HAS_EXPIRED), Lang.Get(LangKey.OK), () =>
					{
						// Replacing MainPage discards the whole navigation stack, so the user
						// restarts from the home page.
						Application.Current.MainPage = new NavigationPage(Container.Resolve<HomePage>()); // WelcomePage: the app's start page after the splash is HomePage
					});
					return;
				}

				// ResponseCode.SUCCESS: the reply's ErrorCode 0, as in the page's other handlers
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
					_table = response.Data.Data;
					TableButton.Text = _table.Name;
				}
				else
				{
					// failed to get restaurant table
					string message = Lang.Get(LangKey.FAILED_TO_GET_RESTAURANT_TABLE);
#if FOREIGN_CODE // RestResponse has no ResponseCode, and the server's ErrorCode has no table codes to map these onto
					// The generic failure text applies to any code not matched below.
					if (response.ResponseCode == ResponseCode.INVALID_OPERATION)
					{
						message = Lang.Get(LangKey.RESTAURANT_TABLE_INFORMATION_IS_INVALID);
					}
					else if (response.ResponseCode == ResponseCode.INVALID_QR_CODE)
					{
						message = Lang.Get(LangKey.INVALID_QR_CODE);
					}
					else if (response.ResponseCode == ResponseCode.RESTAURANT_TABLE_IS_OCCUPIED)
					{
						message = Lang.Get(LangKey.RESTAURANT_TABLE_IS_ALREADY_TAKEN);
					}
#endif
					_messageDialog.Show(Lang.Get(LangKey.WARNING), message, Lang.Get(LangKey.OK));
				}
			});
		}

		private void OrderDatePage_OrderDateSelected(object sender, DateTime? orderDate)
		{
			_futureOrderDate = orderDate;

			if (orderDate.HasValue)
			{
				// if selected date is today
				if (orderDate.Value.Date == DateTime.Now.Date)
				{
					OrderDateButton.Text = $"{Lang.Get(LangKey.TODAY)} {orderDate.Value.ToString(_sessionService.Company.DateTimeFormat.ShortTimeFormat)}";
				}
				// if selected date is tomorrow
				else if (orderDate.Value.Date == DateTime.Now.Date.AddDays(1))
				{
					OrderDateButton.Text = $"{Lang.Get(LangKey.TOMORROW)} {orderDate.Value.ToString(_sessionService.Company.DateTimeFormat.ShortTimeFormat)}";
				}
				else
				{
					OrderDateButton.Text = $"{orderDate.Value.ToString(_sessionService.Company.DateTimeFormat.ShortDateFormat)} {orderDate.Value.ToString(_sessionService.Company.DateTimeFormat.ShortTimeFormat)}";
				}
			}
			else
			{
				// A null date means the order is placed as soon as possible.
				OrderDateButton.Text = Lang.Get(LangKey.ASAP);
			}

			LoadCheckout();
		}

		private void PaymentMethodPage_PaymentMethodSelected(object sender, PaymentMethodDTO paymentMethod)
		{
			_paymentMethod = paymentMethod;
			PaymentMethodButton.Text = _paymentMethod.Name;

			LoadCheckout();
		}

		void TableListPage_TableSelected(object sender, RestaurantTableDTO restaurantTable)
		{
			_table = restaurantTable;
			TableButton.Text = _table.Name;
		}
	}
}
