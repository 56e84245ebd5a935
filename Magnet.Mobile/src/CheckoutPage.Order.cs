using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    public partial class CheckoutPage : ContentPage
    {
        /// <summary>
        /// Refreshes every control from _checkout and runs after each server reply. Default payment
        /// method and delivery option are applied only while none is chosen, so the guest's own
        /// choice survives a reload.
        /// </summary>
        private void UpdateViewControls()
        {
            // With no future date, the label reads ASAP only when ASAP is both enabled and has
            // capacity.
            if (!_futureOrderDate.HasValue)
            {
                if (_checkout.OrderDate.IsAsapEnabled && _checkout.OrderDate.IsAsapHasCapacity)
                {
                    OrderDateButton.Text = Lang.Get(LangKey.ASAP);
                }
                else
                {
                    OrderDateButton.Text = Lang.Get(LangKey.PLEASE_SELECT);
                }
            }
            else
            {
                // Today and tomorrow are judged against the device's local date. Later dates show
                // the company's short date format instead.
                if (_futureOrderDate.Value.Date == DateTime.Now.Date)
                {
                    OrderDateButton.Text = string.Format("{0} {1}", Lang.Get(LangKey.TODAY), _futureOrderDate.Value.ToString(_sessionService.Company.DateTimeFormat.ShortTimeFormat));
                }
                else if (_futureOrderDate.Value.Date == DateTime.Now.Date.AddDays(1))
                {
                    OrderDateButton.Text = string.Format("{0} {1}", Lang.Get(LangKey.TOMORROW), _futureOrderDate.Value.ToString(_sessionService.Company.DateTimeFormat.ShortTimeFormat));
                }
                else
                {
                    OrderDateButton.Text = string.Format("{0} {1}", _futureOrderDate.Value.ToString(_sessionService.Company.DateTimeFormat.ShortDateFormat), _futureOrderDate.Value.ToString(_sessionService.Company.DateTimeFormat.ShortTimeFormat));
                }
            }

            // With no default method, the button keeps its current text.
            if (_paymentMethod == null)
            {
                if (_checkout.PaymentMethods.Any(x => x.IsDefault))
                {
                    _paymentMethod = _checkout.PaymentMethods.Where(x => x.IsDefault).First();
                    PaymentMethodButton.Text = _paymentMethod.Name;
                }
            }

            TipOption1Button.Text = string.Format(Lang.Get(LangKey.PERCENTAGE_FORMAT), _checkout.Tip.Option1);
            TipOption2Button.Text = string.Format(Lang.Get(LangKey.PERCENTAGE_FORMAT), _checkout.Tip.Option2);
            TipOption3Button.Text = string.Format(Lang.Get(LangKey.PERCENTAGE_FORMAT), _checkout.Tip.Option3);

            if (_checkout.DeliveryOptions.Count > 0)
            {
                // The button text is set only when the default is applied. A choice made elsewhere
                // keeps its own text.
                if (_checkout.DeliveryOptions.Any(x => x.IsDefault) && _deliveryOption == null)
                {
                    _deliveryOption = _checkout.DeliveryOptions.Where(x => x.IsDefault).First();

                    // The price is added only when above 0, for example "Delivery - 2.50" against
                    // plain "Pickup".
                    if (_deliveryOption.Price > 0)
                    {
                        DeliveryOptionButton.Text = EnumHelper.DeliveryOptionTypeToName(_deliveryOption.DeliveryOptionType) + " - " + CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _deliveryOption.Price);
                    }
                    else
                    {
                        DeliveryOptionButton.Text = EnumHelper.DeliveryOptionTypeToName(_deliveryOption.DeliveryOptionType);
                    }
                }

                DeliveryOptionFrame.IsVisible = true;
            }
            else
            {
                DeliveryOptionFrame.IsVisible = false;
            }

            if (_checkout.PaymentMethods.Count > 0)
            {
                PaymentMethodFrame.IsVisible = true;
            }
            else
            {
                PaymentMethodFrame.IsVisible = false;
            }

            // Tips are shown only when payment methods exist and tipping is enabled.
            if (_checkout.PaymentMethods.Count > 0 && _checkout.Tip.IsEnabled)
            {
                TipFrame.IsVisible = true;
            }
            else
            {
                TipFrame.IsVisible = false;
            }

            if (_checkout.PointEnabled)
            {
                PointFrame.IsVisible = true;

                // At or above the minimum, the switch lets points be used. Below it, the label
                // shows both the balance and the target, for example 40 of 100.
                if (_checkout.Points >= _checkout.MinOrderPoint)
                {
                    PointStatusLabel.Text = string.Format(Lang.Get(LangKey.POINT_TOTAL_FORMAT), _checkout.Points);

                    UsePointLabel.Text = Lang.Get(LangKey.USE_POINTS);
                    UsePointLabel.IsVisible = true;

                    UsePointSwitch.IsVisible = true;
                }
                else
                {
                    PointStatusLabel.Text = string.Format(Lang.Get(LangKey.POINT_TOTAL_TARGET_FORMAT), _checkout.Points, _checkout.MinOrderPoint);

                    UsePointLabel.IsVisible = false;
                    UsePointSwitch.IsVisible = false;
                }
            }
            else
            {
                PointFrame.IsVisible = false;
            }

            // Once a coupon is applied, the entry is locked and only removing it is offered.
            if (string.IsNullOrEmpty(_checkout.Cart.CouponCode))
            {
                CouponCodeEntry.Text = string.Empty;
                CouponCodeEntry.IsEnabled = true;
                UseCouponButton.IsVisible = true;
                RemoveCouponButton.IsVisible = false;
            }
            else
            {
                CouponCodeEntry.Text = _checkout.Cart.CouponCode;
                CouponCodeEntry.IsEnabled = false;
                UseCouponButton.IsVisible = false;
                RemoveCouponButton.IsVisible = true;
            }

            // The subtotal row appears only when something makes it differ from the total.
            if (_checkout.Cart.SubTotal != _checkout.Cart.Total)
            {
                SubTotalFlexLayout.IsVisible = true;
                SubTotalLabel.Text = CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _checkout.Cart.SubTotal);
            }
            else
            {
                SubTotalFlexLayout.IsVisible = false;
            }

            // Breakdown rows are shown for any nonzero amount, negative ones included. The tip
            // below is shown only when above 0.
            if (_checkout.Cart.Discount != 0)
            {
                DiscountFlexLayout.IsVisible = true;
                DiscountLabel.Text = CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _checkout.Cart.Discount);
            }
            else
            {
                DiscountFlexLayout.IsVisible = false;
            }

            if (_checkout.Cart.UsedPoints != 0)
            {
                UsedPointsFlexLayout.IsVisible = true;
                UsedPointsLabel.Text = CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _checkout.Cart.UsedPoints);
            }
            else
            {
                UsedPointsFlexLayout.IsVisible = false;
            }

            if (_checkout.Cart.DeliveryFee != 0)
            {
                DeliveryFeeFlexLayout.IsVisible = true;
                DeliveryFeeLabel.Text = CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _checkout.Cart.DeliveryFee);
            }
            else
            {
                DeliveryFeeFlexLayout.IsVisible = false;
            }

            if (_checkout.Cart.CardSurcharge != 0)
            {
                CardSurchargeFlexLayout.IsVisible = true;
                CardSurchargeLabel.Text = CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _checkout.Cart.CardSurcharge);
            }
            else
            {
                CardSurchargeFlexLayout.IsVisible = false;
            }

            if (_checkout.Cart.ServiceCharge != 0)
            {
                ServiceChargeFlexLayout.IsVisible = true;
                ServiceChargeLabel.Text = CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _checkout.Cart.ServiceCharge);
            }
            else
            {
                ServiceChargeFlexLayout.IsVisible = false;
            }

            if (_checkout.Cart.Tax.Tax != 0)
            {
                TaxFlexLayout.IsVisible = true;
                TaxLabel.Text = CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _checkout.Cart.Tax.Tax);
            }
            else
            {
                TaxFlexLayout.IsVisible = false;
            }

            if (_checkout.Cart.Tip > 0)
            {
                TipFlexLayout.IsVisible = true;
                TipLabel.Text = CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _checkout.Cart.Tip);
            }
            else
            {
                TipFlexLayout.IsVisible = false;
            }

            TotalLabel.Text = CurrencyHelper.GetFormatted(_sessionService.Company.Currency, _checkout.Cart.Total);
        }

        protected bool FieldsAreValid()
        {
            // Checks run in order and stop at the first failure, so the guest sees one warning at
            // a time. Reordering them changes which field is reported first.
            if (_sessionService.LastOrderMethod == OrderMethod.EatIn && !_numberOfPeople.HasValue)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.NUMBER_OF_PEOPLE)), Lang.Get(LangKey.OK));

                return false;
            }

            // ASAP is on but full, and future orders are off. No order time can be chosen at all,
            // so this gets its own warning before the missing-date check below.
            if (_checkout.OrderDate.IsAsapEnabled && !_checkout.OrderDate.IsAsapHasCapacity && !_checkout.OrderDate.IsFutureOrderEnabled)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.ERROR_RESTAURANT_CAPACITY), Lang.Get(LangKey.OK));

                return false;
            }

            // A future date is required whenever ASAP cannot be used: either it is switched off or
            // it has no capacity. This matches the "please select" label that UpdateViewControls
            // shows in the same case.
            if (!_checkout.OrderDate.IsAsapEnabled || !_checkout.OrderDate.IsAsapHasCapacity)
            {
                if (!_futureOrderDate.HasValue)
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.ORDER_DATE)), Lang.Get(LangKey.OK));

                    return false;
                }
            }

            if (_sessionService.LastOrderMethod == OrderMethod.TableOrder && _table == null)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.TABLE)), Lang.Get(LangKey.OK));

                return false;
            }

            if (_checkout.DeliveryOptions.Count > 0 && _deliveryOption == null)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.DELIVERY_OPTION)), Lang.Get(LangKey.OK));

                return false;
            }

            if (_paymentMethod == null && _checkout.PaymentMethods.Count > 0)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PAYMENT_METHOD)), Lang.Get(LangKey.OK));

                return false;
            }

            // Table orders are the only method that needs no phone number.
            if (_sessionService.LastOrderMethod != OrderMethod.TableOrder && string.IsNullOrEmpty(PhoneEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.MOBILE_NUMBER)), Lang.Get(LangKey.OK));

                return false;
            }

            // The pattern check runs only when the country supplies one. An empty phone has
            // already been rejected above, so the helper never gets empty text here.
            if (_sessionService.LastOrderMethod != OrderMethod.TableOrder &&
                !string.IsNullOrEmpty(_sessionService.Company.Country.MobileRegEx) && !ValidationHelper.IsValidMobileNumber(_sessionService.Company.Country.MobileRegEx, PhoneEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.PHONE_IS_NOT_VALID), Lang.Get(LangKey.OK));

                return false;
            }

            return true;
        }

        protected override void OnAppearing()
        {
            // The checkout is fetched only on the first appearance. Coming back from sign-in or a
            // popup keeps the loaded data and the choices made.
            if (_checkout == null)
            {
                LoadCheckout();
            }

            base.OnAppearing();
        }

        private void LoadCheckout()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

            // An address ID of 0 is sent as null. The delivery option is sent as its type cast to
            // a byte, or null when none is chosen.
            _shopService.GetCheckout(_paymentMethod?.ID, UsePointSwitch.IsToggled, _addressID == 0 ? new int? () : _addressID, _tip, _futureOrderDate, _deliveryOption == null ? new byte? () : (byte)_deliveryOption.DeliveryOptionType, HandleGetCheckoutCompleted);
        }

        private void ApplyCouponCode()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

            _shopService.ApplyCoupon(CouponCodeEntry.Text, HandleAddCouponCompleted);
        }

        private void RemoveCouponCode()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

            _shopService.RemoveCoupon(HandleRemoveCouponCompleted);
        }

        private void HandleAddCouponCompleted(RestResponse<CartResponse> response)
        {
            // Replies are handled on the main thread because the dialogs and controls may only be
            // touched there.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // The coupon changes the totals, so the checkout is loaded again (as CheckoutPage.Handlers.cs does).
                    _checkout.Cart.CouponCode = response.Data.Data.CouponCode;
                    LoadCheckout();
                }
                else
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.ERROR_COUPON_CODE_IS_NOT_VALID), Lang.Get(LangKey.OK));
                }

                // This also runs when the coupon is rejected. With no coupon on the cart, the
                // entry is reset to empty, which clears the code that was typed.
                UpdateViewControls();
            });
        }

        private void HandleRemoveCouponCompleted(RestResponse<CartResponse> response)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _checkout.Cart.CouponCode = response.Data.Data.CouponCode;
                    LoadCheckout();
                }
                else
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.ERROR_UNEXPECTED), Lang.Get(LangKey.OK));
                }

                UpdateViewControls();
            });
        }

        private void HandleGetCheckoutCompleted(RestResponse<BaseResponse<CheckoutDTO>> response)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // The whole checkout is replaced on success. On failure the previous one is
                    // kept, which is still null after a failed first load.
                    _checkout = response.Data.Data;

                    // from LoadCheckout in CheckoutPage.Handlers.cs: the form is shown once checkout data is loaded
                    MainFlexLayout.IsVisible = true;
                    UpdateViewControls();
                }
                else
                {
                    _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.ERROR_CHECKOUT), Lang.Get(LangKey.OK));
                }
            });
        }

        private void HandleCheckoutCompleted(RestResponse<CheckoutResponse> response)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // CheckoutResponse is itself the reply's body (as CheckoutPage.Handlers.cs reads it)
                    _checkoutResponse = response.Data;

                    // paid orders complete, unpaid ones go on to their payment page (CheckoutPage.Handlers.cs)
                    ContinueToPayment(response);
                }
                else
                {
#if FOREIGN_CODE // RestResponse has no ErrorException, and SoapException (System.Web.Services) is not in netstandard2.0
                    // A SOAP exception is treated as a cart problem. The page is taken off the
                    // stack after the warning, while other failures leave the guest here to retry.
                    if (response.ErrorException is System.Web.Services.Protocols.SoapException)
                    {
                        _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.ERROR_CART_INFORMATION), Lang.Get(LangKey.OK));

                        Navigation.RemovePage(this);
                    }
                    else
#endif
                    {
                        _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.ERROR_CHECKOUT), Lang.Get(LangKey.OK));
                    }
                }
            });
        }

        private void CheckoutCompleted()
        {
            // The cart token is dropped and the item count reset before moving on. Listeners of
            // the count message then show an empty cart.
            _userService.CartToken = null;
            CartService.LAST_CART_ITEM_COUNT = 0;
            MessagingCenter.Send<ContentPage, int>(this, CartService.MESSAGE_CART_ITEM_COUNT_UPDATED, CartService.LAST_CART_ITEM_COUNT);

            // The override name must match the constructor parameter name of
            // CheckoutCompletedPage, or Unity will not pass this response in.
            var checkoutCompletedPage = Container.Resolve<CheckoutCompletedPage>(new Unity.Resolution.ParameterOverride("checkoutResponse", _checkoutResponse));

            Navigation.PushAsync(checkoutCompletedPage, true);
        }

        private void Checkout()
        {
            if (FieldsAreValid())
            {
                // A guest with no session token is sent to sign in instead of placing the order.
                // Table orders go ahead without one.
                if (!string.IsNullOrWhiteSpace(_userService.SessionToken) || _sessionService.LastOrderMethod == OrderMethod.TableOrder)
                {
                    _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                    _shopService.Checkout(_sessionService.LastOrderMethod, _futureOrderDate, _paymentMethod?.ID, _numberOfPeople, _table?.ID, UsePointSwitch.IsToggled, PhoneEntry.Text, null, _addressID == 0 ? new int? () : _addressID, NoteEntry.Text, _tip, _deliveryOption == null ? new byte? () : (byte)_deliveryOption.DeliveryOptionType, HandleCheckoutCompleted);
                }
                else
                {
                    Navigation.PushModalAsync(ScreenHelper.GetAccountLandingPage(), true);
                }
            }
        }

        protected void RedirectPaymentCompleted(object sender, bool isSuccess)
        {
            // A reported failure is not taken as final. The server is asked for the order's real
            // payment status, using the order ID from the earlier checkout reply.
            if (isSuccess)
            {
                CheckoutCompleted();
            }
            else
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                _shopService.GetOrderStatus(_sessionService.Company.ID, _checkoutResponse.OrderID, HandleGetOrderStatus);
            }
        }

        protected void CreditCardCompleted(object sender, bool isSuccess)
        {
            if (isSuccess)
            {
                CheckoutCompleted();
            }
            else
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                _shopService.GetOrderStatus(_sessionService.Company.ID, _checkoutResponse.OrderID, HandleGetOrderStatus);
            }
        }

        private void HandleGetOrderStatus(RestResponse<BaseResponse<OrderStatusDTO>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    var orderStatus = response.Data.Data;

                    // Authorized counts as completed, the same as Paid.
                    if (orderStatus.PaymentStatus == PaymentStatus.Paid || orderStatus.PaymentStatus == PaymentStatus.Authorized)
                    {
                        CheckoutCompleted();
                    }
                    else if (orderStatus.PaymentStatus == PaymentStatus.Failed)
                    {
                        if (_paymentMethod != null)
                        {
                            if (_paymentMethod.PaymentMethodType == PaymentMethodType.CreditCard)
                            {
                                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CREDIT_CARD_CANCELLED), Lang.Get(LangKey.OK));

                                return;
                            }

                            if (_paymentMethod.PaymentMethodType == PaymentMethodType.External) // RedirectPayment is External in 003's PaymentMethodType
                            {
                                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.REDIRECT_PAYMENT_CANCELLED), Lang.Get(LangKey.OK));

                                return;
                            }
                        }
                    }
                }
            });
        }
    }
}
