using FFImageLoading.Forms;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using Rg.Plugins.Popup.Services;
using System;
using System.ComponentModel;
using System.Linq;
using Unity;
using Unity.Resolution;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    public partial class CheckoutPage : ContentPage
    {
        private void DeliveryOptionButton_Tapped(object s, EventArgs e)
        {
            // Unity matches ParameterOverride by constructor parameter name, so these strings must
            // keep matching the page's constructor.
            DeliveryOptionPage page = Container.Resolve<DeliveryOptionPage>(new ParameterOverride("deliveryOptionList", _checkout.DeliveryOptions));
            page.DeliveryOptionSelected += DeliveryOptionPage_DeliveryOptionSelected;

            Navigation.PushAsync(page);
        }

        private void PaymentMethodButton_Tapped(object s, EventArgs e)
        {
            PaymentMethodsPage page = Container.Resolve<PaymentMethodsPage>(new ParameterOverride("paymentMethods", _checkout.PaymentMethods), new ParameterOverride("isReadOnly", false));
            page.PaymentMethodSelected += PaymentMethodPage_PaymentMethodSelected;

            Navigation.PushAsync(page);
        }

#if FOREIGN_CODE // async rewrite: calls _cart, ShopService.GetTableByIDAsync and ErrorCode.None, which exist nowhere; nothing calls it
        private async void LoadTable()
        {
            _waitingDialog.Show();
            RestResponse<BaseResponse<RestaurantTableDTO>> response = await _shopService.GetTableByIDAsync(_cart.TableID);
            _waitingDialog.Hide();

            // Success needs all three: a completed request, a body, and ErrorCode.None. Otherwise
            // the error is shown, and the code and message may be null.
            if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == ErrorCode.None)
            {
                _table = response.Data.Data;

                TableButton.Text = _table.Name;
            }
            else
            {
                _shopService.ShowErrorMessage(this, response.Data?.ErrorCode, response.Data?.Message);
            }
        }
#endif

#if FOREIGN_CODE // repeats LoadCheckout in CheckoutPage.Order.cs (its one addition, showing MainFlexLayout, is in HandleGetCheckoutCompleted there); calls ShopService.LoadCheckoutAsync, which exists nowhere
        private async void LoadCheckout()
        {
            _waitingDialog.Show();
            RestResponse<BaseResponse<CheckoutDTO>> response = await _shopService.LoadCheckoutAsync();
            _waitingDialog.Hide();

            if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == ErrorCode.None)
            {
                _checkout = response.Data.Data;

                MainFlexLayout.IsVisible = true;
                UpdateViewControls();
            }
            else
            {
                // The main layout is hidden on failure, so the form is not shown without checkout
                // data.
                MainFlexLayout.IsVisible = false;

                _shopService.ShowErrorMessage(this, response.Data?.ErrorCode, response.Data?.Message);
            }
        }
#endif

#if FOREIGN_CODE // repeats DeliveryOptionPage_DeliveryOptionSelected in CheckoutPage.xaml.cs for a Guid-based API: calls _cart and ShopService.AddOrUpdateCurrentCartAsync, which exist nowhere
        private async void DeliveryOptionPage_DeliveryOptionSelected(object sender, Guid deliveryOptionID)
        {
            _waitingDialog.Show();

            // The choice is written into the cart before saving. The checkout is then reloaded so
            // the screen shows what the server now holds.
            _cart.DeliveryOptionID = deliveryOptionID;

            RestResponse<CartResponse> response = await _shopService.AddOrUpdateCurrentCartAsync(_cart);
            _waitingDialog.Hide();

            if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == ErrorCode.None)
            {
                LoadCheckout();
            }
            else
            {
                _shopService.ShowErrorMessage(this, response.Data?.ErrorCode, response.Data?.Message);
            }
        }
#endif

#if FOREIGN_CODE // repeats PaymentMethodPage_PaymentMethodSelected in CheckoutPage.xaml.cs for a Guid-based API: calls _cart and ShopService.AddOrUpdateCurrentCartAsync, which exist nowhere
        private async void PaymentMethodPage_PaymentMethodSelected(object sender, Guid paymentMethodID)
        {
            _waitingDialog.Show();

            // The choice is written into the cart before saving. The checkout is then reloaded so
            // the screen shows what the server now holds.
            _cart.PaymentMethodID = paymentMethodID;

            RestResponse<CartResponse> response = await _shopService.AddOrUpdateCurrentCartAsync(_cart);
            _waitingDialog.Hide();

            if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == ErrorCode.None)
            {
                LoadCheckout();
            }
            else
            {
                _shopService.ShowErrorMessage(this, response.Data?.ErrorCode, response.Data?.Message);
            }
        }
#endif

#if FOREIGN_CODE // async rewrite: calls _cart, Translator, ShowMessage, SetSenderEnabled, ShopService.CheckoutCartAsync and ErrorCode.None, which exist nowhere; Checkout in CheckoutPage.Order.cs places the order and hands the reply to its payment step, built below as ContinueToPayment
        private async void CheckoutButton_Tapped(object s, EventArgs e)
        {
            // A payment method is required only when there is something to pay; a cart whose total
            // is zero can be checked out without one.
            if (_cart.PaymentMethodID == Guid.Empty && _cart.TotalPrice > 0)
            {
                PaymentMethodButton.TextColor = Color.Red;
                PaymentMethodLabel.TextColor = Color.Red;

                await _shopService.ShowMessage(this, Translator.Instance["PleaseChoosePaymentMethod"]);                
            }
            else
            {
                SetSenderEnabled(s, false);

                _waitingDialog.Show();
                RestResponse<CheckoutResponse> response = await _shopService.CheckoutCartAsync(_cart, true);
                _waitingDialog.Hide();
                
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == ErrorCode.None)
                {                
                    _checkoutResponse = response.Data;
#else
        // The payment step of CheckoutButton_Tapped, run by HandleCheckoutCompleted (CheckoutPage.Order.cs) once the order is placed.
        private async void ContinueToPayment(RestResponse<CheckoutResponse> response)
        {
#endif

                    // When the server reports the order as already paid, no payment screen is
                    // needed and checkout finishes here.
                    if (response.Data.IsPaid)
                    {
                        CheckoutCompleted();
                        return;
                    }
                    else if (_paymentMethod.PaymentMethodType == PaymentMethodType.External) // Transfer is the redirect (web) payment, External in 003's PaymentMethodType
                    {
                        RedirectPaymentPage redirectPaymentPage = Container.Resolve<RedirectPaymentPage>(new ParameterOverride("checkoutResponse", _checkoutResponse));
                        redirectPaymentPage.RedirectPaymentCompleted += RedirectPaymentCompleted;
                        await Navigation.PushAsync(redirectPaymentPage);
                    }
                    else
                    {
                        // Only the saved cards belonging to the chosen payment method are passed
                        // on, together with the cart total.
                        CreditCardPage creditCardPage = Container.Resolve<CreditCardPage>(new ParameterOverride("checkoutResponse", _checkoutResponse), new ParameterOverride("paymentMethod", _paymentMethod), new ParameterOverride("creditCards", _checkout.CreditCards.Where(x => x.PaymentMethodID == _paymentMethod.ID).ToList()), new ParameterOverride("total", _checkout.Cart.Total));
                        creditCardPage.CreditCardCompleted += CreditCardCompleted;
                        await Navigation.PushAsync(creditCardPage);
                    }
#if FOREIGN_CODE
                }
                else
                {
                    SetSenderEnabled(s, true);

                    // When the table is no longer available, the checkout is reloaded after the
                    // message. The screen then shows the server's current state rather than the
                    // rejected one.
                    if (response.Data != null && response.Data.ErrorCode == ErrorCode.TableNotAvailable)
                    {
                        _shopService.ShowErrorMessage(this, response.Data);
                        LoadCheckout();
                    }
                    else
                    {                        
                        _shopService.ShowErrorMessage(this, response.Data);
                    }
                }
            }
#endif
        }

        private void OrderDateButton_Tapped(object s, EventArgs e)
        {
            // Both override names must match OrderDatePage's constructor parameters for Unity to
            // apply them.
            OrderDatePage page = Container.Resolve<OrderDatePage>(new ParameterOverride("orderDate", _checkout.OrderDate), new ParameterOverride("futureOrderDate", _futureOrderDate));
            page.OrderDateSelected += OrderDatePage_OrderDateSelected;
            Navigation.PushAsync(page);
        }

#if FOREIGN_CODE // repeats UsePointSwitch.Toggled in CheckoutPage.xaml.cs (LoadCheckout sends usePoints); calls _cart, CheckoutDTO.IsOrderTotalPaidWithPoint and ShopService.UsePointOrRemovePointAsync, which exist nowhere
        private async void UsePointSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            // Returns without a request when the new value already matches the loaded checkout. A
            // toggle that changes nothing is never sent to the server.
            if (e.Value == _checkout.IsOrderTotalPaidWithPoint)
            {
                return;
            }                

            // The switch stays disabled while the request is in flight, so it cannot be flipped
            // again before the server answers.
            UsePointSwitch.IsEnabled = false;

            _waitingDialog.Show();
            RestResponse<CartResponse> response = await _shopService.UsePointOrRemovePointAsync(_cart, e.Value);
            _waitingDialog.Hide();
            
            if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == ErrorCode.None)
            {                
                LoadCheckout();

                UsePointSwitch.IsEnabled = true;
            }
            else
            {
                UsePointSwitch.IsToggled = _checkout.IsOrderTotalPaidWithPoint;
                UsePointSwitch.IsEnabled = true;
                _shopService.ShowErrorMessage(this, response.Data?.ErrorCode, response.Data?.Message);
            }
        }
#endif

#if FOREIGN_CODE // repeats ApplyCouponCode in CheckoutPage.Order.cs; calls SetSenderEnabled, _cart and ShopService.ApplyCouponAsync, which exist nowhere
        private async void UseCouponButton_Tapped(object s, EventArgs e)
        {
            // An empty or whitespace-only code is ignored without calling the server.
            if (string.IsNullOrWhiteSpace(CouponCodeEntry.Text))
            {
                return;
            }

            // The button is disabled during the request to prevent applying the coupon twice.
            SetSenderEnabled(s, false);
            _waitingDialog.Show();
            RestResponse<CartResponse> response = await _shopService.ApplyCouponAsync(_cart, CouponCodeEntry.Text);
            _waitingDialog.Hide();
            SetSenderEnabled(s, true);

            if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == ErrorCode.None)
            {
                LoadCheckout();
            }
            else
            {
                _shopService.ShowErrorMessage(this, response.Data?.ErrorCode, response.Data?.Message);
            }
        }
#endif

#if FOREIGN_CODE // repeats RemoveCouponCode in CheckoutPage.Order.cs; calls SetSenderEnabled, _cart and ShopService.RemoveCouponAsync, which exist nowhere
        private async void RemoveCouponButton_Tapped(object s, EventArgs e)
        {
            // The button is disabled during the request to prevent a second removal call.
            SetSenderEnabled(s, false);
            _waitingDialog.Show();
            RestResponse<CartResponse> response = await _shopService.RemoveCouponAsync(_cart);
            _waitingDialog.Hide();
            SetSenderEnabled(s, true);

            if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == ErrorCode.None)
            {
                LoadCheckout();
            }
            else
            {
                _shopService.ShowErrorMessage(this, response.Data?.ErrorCode, response.Data?.Message);
            }
        }
#endif
    }
}
