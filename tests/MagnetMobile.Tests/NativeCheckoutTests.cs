/*
 * Drives the native app through checkout scenarios by queuing text commands in a Script, then
 * replaying them in one run against a fresh Backend and checking the screens the phone printed.
 * Each helper or Do call returns an int that the test keeps and later uses as an index into the
 * transcript's Screens, so a step's result is read after the whole run rather than while commands
 * are queued. Commands only reach the phone inside Run, so every Do call must come before it. When
 * a restaurant decision is given, Run posts it to the backend mid-run and polls until the phone
 * shows the answer.
 */
using System.Collections.Generic;
using System.Net.Http;
using Xunit;

namespace Magnet.Mobile.Tests
{
    /// <summary>The native version's jobs from the cart to the order: checkout, payment and the completed order.</summary>
    public class NativeCheckoutTests
    {
        sealed class Script : PhoneScript
        {
            /// <summary>Pepperoni pizzas of Corner Kitchen Midtown for the method, in the cart; Jane logs in on the way to checkout.</summary>
            public int Cart(string method, int pizzas = 1, bool login = true)
            {
                // The quantity spinner is picked by position, so pizzas - 1 selects the count: for
                // 2 pizzas position 1 is picked, and then the text "2" is tapped.
                Do("wait", "tap \"ORDER NOW\"", "wait", "tap \"Corner Kitchen Midtown\"", "wait", $"tap \"{method}\"", "wait", "tap Pizza", "wait",
                    "tap \"Pepperoni Pizza\"", "wait", $"pick OrderScreenQuantitySpinner {pizzas - 1}", "tap \"Add to Cart\"", "wait", $"tap {pizzas}", "wait",
                    "tap CartScreenCheckOutButton", "wait");
                // With login false no commands are added and Commands.Count is returned, so a
                // second cart in a run whose session is already signed in still yields an index;
                // after logging in, checkout is tapped again because the first tap led to the Log
                // in choice.
                return login ? Do("tap \"Log in\"", "wait", "type LoginEmailEditText jane@example.com", "type LoginPasswordEditText secret1",
                    "tap LoginLoginButton", "wait", "tap CartScreenCheckOutButton", "wait") : Commands.Count;
            }

            /// <summary>From the completed order back home, then to the account's summary.</summary>
            public int Account() => Do("tap CheckoutCompletedScreenOkButton", "tap Yes", "wait", "tap More", "wait", "tap \"My Account\"", "wait");

            /// <summary>
            /// The returned index is the screen that follows checkout, which depends on the method:
            /// the completed order for cash, the card form for a card, the redirect page for online
            /// payment.
            /// </summary>
            public int Pay(string method) => Do("tap CheckoutScreenPaymentMethodSpinner", "wait", $"tap \"{method}\"", "wait", "tap CheckoutScreenCheckOutButton", "wait");

            /// <summary>
            /// Fills the form with a fixed holder, the year at picker position 3 and a postal code,
            /// then pays; cvc is a string, so a leading zero reaches the field exactly as typed.
            /// </summary>
            public int NewCard(string number, string cvc = "123") => Do("tap \"New Card\"", "type CreditCardCardHolderEditText Jane Doe", $"type CreditCardCardNumberEditText {number}",
                "tap CreditCardExpireDateEditText", "pick CreditCard_DatePickerYearNumberPicker 3", "tap OK", $"type CreditCardCVC2EditText {cvc}",
                "type CreditCardPostalCodeEditText 10036", "tap CreditCardPayButton", "wait");

            /// <summary>
            /// Plain replay: the three nulls make the other overload skip posting a decision and
            /// polling.
            /// </summary>
            public Transcript Run(Backend backend) => Run(backend, null, null, null);

            /// <summary>Runs the commands; once the order is placed (the phone printed that text) the restaurant's staff answer it, and the
            /// screen polls until it shows their answer; then its OK.</summary>
            public Transcript Run(Backend backend, string placed, string decision, string answer)
            {
                // Each run opens its own phone against the given backend and disposes it when the
                // method ends.
                using var phone = NativeTests.OpenNative(backend);
                // All queued commands are sent first, in order; the decision branch only appends
                // its own commands after them.
                Commands.ForEach(phone.Send);
                if (decision != null)
                {
                    // A decision can only be posted once the order exists, so the phone must first
                    // print the placed text; the test fails here if it never appears.
                    Assert.True(phone.WaitFor(placed));
                    // Posts the decision for restaurant 1 with a fixed reason; blocking on Result
                    // keeps the post ahead of the polling, and a non-success status throws.
                    using (var http = new HttpClient())
                        http.PostAsync($"http://127.0.0.1:{backend.Port}/restaurant/1/{decision}",
                            new FormUrlEncodedContent(new Dictionary<string, string> { ["reason"] = "Out of dough" })).Result.EnsureSuccessStatusCode();
                    // At most 20 tries: each WaitFor with 1000 that misses sends another wait so
                    // the screen can refresh; if the answer never shows, the loop just ends and
                    // the later assertions on the answer screen fail.
                    for (var i = 0; i < 20 && !phone.WaitFor(answer, 1000); i++)
                        phone.Send("wait");
                    // The OK tap and the wait are the last two steps, which is why the tests read
                    // the answered screen three from the end of Screens.
                    phone.Send("tap CheckoutCompletedScreenOkButton");
                    phone.Send("wait");
                }
                return phone.Quit();
            }
        }

        /// <summary>
        /// The asserted totals are linked: two delivered pizzas cost $29.50 with a $2.50 fee;
        /// SAVE10 takes $2.70, a tenth of the $27.00 before the fee, giving $26.80; points take
        /// $15.00 more, giving $11.80; removing the coupon adds the $2.70 back, giving $14.50.
        /// </summary>
        [Fact]
        public void A_delivery_checks_out_at_a_future_time_with_a_coupon_on_and_off_points_phone_and_note_and_needs_a_payment_method()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Cart("Delivery", pizzas: 2);
            var checkout = s.Do("tap Home", "wait");
            // Checking out before a payment method is chosen must raise the required message; the
            // next step's first OK closes it.
            var noPayment = s.Do("tap CheckoutScreenCheckOutButton");
            var future = s.Do("tap OK", "tap CheckoutScreenOrderDateSpinner", "wait", "tap \"Future Order\"", "tap OK", "tap OK", "wait");
            // An unknown code shows an error that the next step's first OK closes; the valid code,
            // typed in lower case, is shown as SAVE10.
            var unknown = s.Do("tap CheckoutScreenCouponCodeSpinner", "type EditText NOPE", "tap OK", "wait");
            var coupon = s.Do("tap OK", "tap CheckoutScreenCouponCodeSpinner", "type EditText save10", "tap OK", "wait");
            var points = s.Do("tap CheckoutScreenUsePointsToggleButton", "wait");
            var removed = s.Do("tap CheckoutScreenCouponCodeSpinner", "tap Yes", "wait");
            s.Do("type CheckoutScreenPhoneEditText 2125550100", "type CheckoutScreenNoteEditText Ring twice");
            var placed = s.Pay("Cash");
            var run = s.Run(backend);

            Assert.Contains("CheckoutScreenDeliveryFeeTextView \"$2.50\"", run.Screens[checkout]);
            Assert.Contains("CheckoutScreenTotalTextView \"$29.50\"", run.Screens[checkout]);
            Assert.Contains("\"Payment Method is required.\"", run.Screens[noPayment]);
            Assert.Matches(@"CheckoutScreenOrderDateSpinner of \[\d+/\d+/\d{4} \d+:\d\d [AP]M\]", run.Screens[future]);
            Assert.Contains("\"The coupon code is not valid.\"", run.Screens[unknown]);
            Assert.Contains("CheckoutScreenCouponCodeSpinner of [SAVE10]", run.Screens[coupon]);
            Assert.Contains("CheckoutScreenTotalTextView \"$26.80\"", run.Screens[coupon]);
            Assert.Contains("CheckoutScreenUsePointsToggleButton on", run.Screens[points]);
            Assert.Contains("CheckoutScreenTotalTextView \"$11.80\"", run.Screens[points]);
            Assert.Contains("CheckoutScreenCouponCodeSpinner of [Apply]", run.Screens[removed]);
            Assert.Contains("CheckoutScreenTotalTextView \"$14.50\"", run.Screens[removed]);
            // One step before the completed screen the checkout form still holds the note, so it
            // survived until payment.
            Assert.Contains("CheckoutScreenNoteEditText \"Ring twice\"", run.Screens[placed - 1]);
            Assert.Contains("== CheckoutCompletedScreen ==", run.Screens[placed]);
        }

        /// <summary>
        /// The second cart reuses the signed-in session, so it skips the login; the run waits for
        /// the earned-points text before posting the rejection, and the rejected screen must not
        /// show the reward layout.
        /// </summary>
        [Fact]
        public void A_table_order_needs_its_table_and_a_phone_an_eat_in_its_number_of_people_and_a_rejected_one_shows_why()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Cart("Table Order");
            var noTable = s.Do("tap CheckoutScreenCheckOutButton");
            var table = s.Do("tap OK", "tap CheckoutScreenTableSpinner", "wait", "tap \"Table 2\"", "wait");
            // A type command with no text leaves the phone field empty, which makes checkout ask
            // for the mobile number.
            var noPhone = s.Do("type CheckoutScreenPhoneEditText", "tap CheckoutScreenCheckOutButton");
            var tableOrder = s.Do("tap OK", "type CheckoutScreenPhoneEditText 2125550100", "tap CheckoutScreenCheckOutButton", "wait");
            var home = s.Do("tap CheckoutCompletedScreenOkButton", "tap Yes", "wait");
            s.Cart("Eat In", pizzas: 2, login: false);
            var noPeople = s.Do("tap CheckoutScreenCheckOutButton");
            var people = s.Do("tap OK", "tap CheckoutScreenNumberOfPeopleSpinner", "wait", "tap 4", "wait");
            s.Do("tap CheckoutScreenCheckOutButton", "wait");
            var run = s.Run(backend, "You earned 27.0 points.", "reject", "\"Out of dough\"");

            Assert.Contains("\"Table is required.\"", run.Screens[noTable]);
            Assert.Contains("CheckoutScreenTableSpinner of [Table 2]", run.Screens[table]);
            Assert.Contains("\"Mobile Number is required.\"", run.Screens[noPhone]);
            Assert.Contains("== CheckoutCompletedScreen ==", run.Screens[tableOrder]);
            Assert.Contains("== SliderHomeScreen ==", run.Screens[home]);
            Assert.Contains("\"Number of People is required.\"", run.Screens[noPeople]);
            Assert.Contains("CheckoutScreenNumberOfPeopleSpinner of [4 people]", run.Screens[people]);
            var rejected = run.Screens[run.Screens.Count - 3];
            Assert.Contains("CheckoutCompletedScreenOrderStatusTextView \"Sorry, your order has been rejected.\"", rejected);
            Assert.Contains("CheckoutCompletedScreenOrderStatusDetailTextView \"Out of dough\"", rejected);
            Assert.DoesNotContain("CheckoutCompletedScreenRewardLinearLayout", rejected);
        }

        /// <summary>
        /// One pickup pizza by card shows a $14.00 pay button; paying with no saved card picked is
        /// refused, the backend declines a new card with this number, and the saved Visa then pays.
        /// </summary>
        [Fact]
        public void A_card_pays_saved_and_a_refused_new_one_tells_so()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Cart("Pickup");
            var cards = s.Pay("Credit card");
            var noCard = s.Do("tap CreditCardPayButton");
            s.Do("tap OK");
            var refused = s.NewCard("4000000000000002");
            var paid = s.Do("tap OK", "tap \"Saved Cards\"", "tap \"Visa **** 1111\"", "tap CreditCardPayButton", "wait");
            var run = s.Run(backend);

            Assert.Contains("CreditCardCellTitleTextView \"Visa **** 1111\"", run.Screens[cards]);
            Assert.Contains("CreditCardPayButton \"Pay $14.00\"", run.Screens[cards]);
            Assert.Contains("\"Please select a saved card.\"", run.Screens[noCard]);
            Assert.Contains("\"The credit card payment failed.\"", run.Screens[refused]);
            Assert.Contains("== CheckoutCompletedScreen ==", run.Screens[paid]);
        }

        [Fact]
        public void A_new_card_pays_with_its_security_code_as_typed_a_leading_zero_kept()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Cart("Pickup");
            s.Pay("Credit card");
            var paid = s.NewCard("4111111111111111", "012");
            var run = s.Run(backend);

            // One step before the completed screen the security code field must still read 012.
            Assert.Contains("CreditCardCVC2EditText \"012\"", run.Screens[paid - 1]);
            Assert.Contains("== CheckoutCompletedScreen ==", run.Screens[paid]);
        }

        /// <summary>
        /// The first attempt uses points and is declined; back on checkout the balance must read
        /// 150.0 again, and only the second, paid attempt leaves the account at 12.00.
        /// </summary>
        [Fact]
        public void Points_that_an_order_used_come_back_when_its_card_is_declined_and_are_taken_once_it_is_paid()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Cart("Pickup", pizzas: 2);
            var used = s.Do("tap CheckoutScreenUsePointsToggleButton", "wait");
            s.Pay("Credit card");
            var refused = s.NewCard("4000000000000002");
            // The points text is read after returning from the declined card form, where the used
            // points must be back in the balance.
            var again = s.Do("tap OK", "back", "tap OK", "tap CheckoutScreenUsePointsToggleButton", "wait");
            s.Do("tap CheckoutScreenUsePointsToggleButton", "wait");
            s.Pay("Credit card");
            s.Do("tap \"Visa **** 1111\"", "tap CreditCardPayButton", "wait");
            var account = s.Account();
            var run = s.Run(backend);

            Assert.Contains("CheckoutScreenTotalTextView \"$12.00\"", run.Screens[used]);
            Assert.Contains("\"The credit card payment failed.\"", run.Screens[refused]);
            Assert.Contains("CheckoutScreenPointsTextView \"You have 150.0 points.\"", run.Screens[again]);
            Assert.Contains("AccountSummaryPointTextView \"12.00\"", run.Screens[account]);
        }

        /// <summary>
        /// With the toggle off the account mobile stays 2125550199 though 2125550177 was typed;
        /// only with the toggle tapped does 2125550177 replace it.
        /// </summary>
        [Fact]
        public void The_order_phone_becomes_the_account_mobile_only_with_Update_Mobile_Number_on()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Cart("Pickup");
            s.Do("type CheckoutScreenPhoneEditText 2125550177");
            s.Pay("Cash");
            var kept = s.Account();
            // Two backs leave the account screens before the second cart, which skips login
            // because the session continues.
            s.Do("back", "back");
            s.Cart("Pickup", login: false);
            s.Do("type CheckoutScreenPhoneEditText 2125550177", "tap CheckoutScreenUpdateMobileToggleButton");
            s.Pay("Cash");
            var updated = s.Account();
            var run = s.Run(backend);

            Assert.Contains("AccountSummaryMobileTextView \"2125550199\"", run.Screens[kept]);
            Assert.Contains("AccountSummaryMobileTextView \"2125550177\"", run.Screens[updated]);
        }

        /// <summary>
        /// Cancelling on the redirect page shows a cancelled message; a card with this number is
        /// sent to the redirect page instead of completing, and tapping its pay label completes the
        /// order.
        /// </summary>
        [Fact]
        public void A_redirect_payment_cancelled_tells_so_and_a_new_card_that_needs_the_banks_check_is_paid_on_its_page()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Cart("Pickup");
            var page = s.Pay("Online payment");
            var cancelled = s.Do("tap cancel", "wait");
            s.Do("tap OK");
            s.Pay("Credit card");
            var bank = s.NewCard("4000000000003220");
            var paid = s.Do("tap pay", "wait");
            var run = s.Run(backend);

            Assert.Contains("== RedirectPaymentScreen ==", run.Screens[page]);
            Assert.Contains("Label pay \"Pay\" (tap)", run.Screens[page]);
            Assert.Contains("\"The payment has been cancelled.\"", run.Screens[cancelled]);
            Assert.Contains("== RedirectPaymentScreen ==", run.Screens[bank]);
            Assert.Contains("== CheckoutCompletedScreen ==", run.Screens[paid]);
        }

        /// <summary>
        /// The placed text is the completed screen itself, so acceptance is posted as soon as it
        /// appears; the status reads waiting first, then the accepted text with the pickup time,
        /// and the final OK returns home.
        /// </summary>
        [Fact]
        public void The_completed_order_polls_until_the_restaurant_accepts_shows_the_time_and_goes_back_home()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Cart("Pickup");
            var waiting = s.Pay("Cash");
            var run = s.Run(backend, "== CheckoutCompletedScreen ==", "accept", "has been accepted");

            Assert.Contains("CheckoutCompletedScreenOrderStatusTextView \"Waiting for the restaurant to confirm your order...\"", run.Screens[waiting]);
            var accepted = run.Screens[run.Screens.Count - 3];
            Assert.Contains("CheckoutCompletedScreenOrderStatusTextView \"Your order has been accepted.\"", accepted);
            Assert.Contains("CheckoutCompletedScreenOrderStatusDetailTextView \"Your order will be ready for pickup in about 15 minutes.\"", accepted);
            Assert.Contains("== SliderHomeScreen ==", run.Last);
        }
    }
}
