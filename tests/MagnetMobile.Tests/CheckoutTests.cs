/*
 * Drives the phone app from login through cart, checkout, payment, the completed-order page and
 * past orders. Each test first records commands in a Script and then replays them against a new
 * Backend. While a test builds its script, every Do hands back a number, and that number later
 * indexes the Screens of the Transcript that Run or Answered returns, so an assertion can look at
 * the screen right after a chosen step. Answered works like a run, but it waits for the completed
 * page, posts the restaurant's decision over HTTP to the backend's port, and lets the page poll
 * once more. Tests that check a later state, such as points or past orders, start a second Script
 * against the same backend.
 */
using System.Collections.Generic;
using System.Net.Http;
using Xunit;

namespace Magnet.Mobile.Tests
{
    /// <summary>The jobs from the cart to the order: checkout, payment, the completed order and past orders, driven from MainActivity.</summary>
    public class CheckoutTests
    {
        /// <summary>
        /// Settings handed to Run by the table test. DEVICE_ASSETS points the device at the preview
        /// assets, whose start takes a company code in CodeEntry instead of the e-mail login that
        /// Login drives.
        /// </summary>
        static readonly Dictionary<string, string> PreviewApp = new() { ["DEVICE_ASSETS"] = "stubs/AndroidDevice/assets/preview" };

        /// <summary>
        /// Adds the step sequences that several tests share on top of PhoneScript's Do and
        /// Commands. Each helper returns the number its Do gives back, so a caller can keep it and
        /// later index the screen reached at the helper's end.
        /// </summary>
        sealed class Script : PhoneScript
        {
            /// <summary>
            /// Reaches the login through the past-orders entry and taps LoginButton twice, once
            /// before the e-mail and password are typed and once after. Cart, Reorder and the
            /// checkout steps in these tests all assume this signed-in state.
            /// </summary>
            public int Login() => Do("wait", "tap PastOrdersStackLayout", "wait", "tap LoginButton", "wait",
                "type EmailEntry jane@example.com", "type PasswordEntry secret1", "tap LoginButton", "wait");

            /// <summary>A cart of Corner Kitchen Midtown (a pepperoni pizza and two teas, $16.50) for the method, confirmed.</summary>
            public int Cart(string method) => Do("tap MenuAndOrderButton", "wait", "tap \"Corner Kitchen Midtown\"", "wait", $"tap \"{method}\"", "wait",
                "tap \"Pepperoni Pizza\"", "wait", "tap AddToCartButton", "wait", "tap Tea", "wait", "tap PlusImageButton", "tap AddToCartButton", "wait",
                "tap \u200b", "wait", "tap ApproveOrderButton", "wait");

            /// <summary>Jane's past order (a pizza and two lemonades, pickup, $18.90) in a new cart, confirmed.</summary>
            public int Reorder() => Do("tap PastOrdersStackLayout", "wait", "tap RestaurantNameLabel", "wait", "tap ReOrderButton", "wait", "tap ApproveOrderButton", "wait");

            /// <summary>
            /// Switches the payment to credit card and checks out, which lands on the card form
            /// that NewCard fills. The returned index is that form, and the card test uses it to
            /// read the saved cards listed there.
            /// </summary>
            public int ByCard() => Do("tap PaymentMethodButton", "wait", "tap \"Credit card\"", "wait", "tap CheckoutButton", "wait");

            /// <summary>
            /// Fills every card field with fixed values and varies only the number, typing month
            /// and year into separate entries before paying. Tests choose the number to get a
            /// refusal, a redirect page or a direct payment.
            /// </summary>
            public int NewCard(string number) => Do("tap NewCardTapFrame", "type CardHolderEntry Jane Doe", $"type CardNumberEntry {number}", "type ExpireMonthEntry 08",
                "type ExpireYearEntry 29", "type CardCvcEntry 123", "type PostalCodeEntry 10036", "tap PayButton", "wait");


            /// <summary>Runs the commands, then the restaurant's staff answer the placed order, and the page polls once more.</summary>
            public Transcript Answered(Backend backend, string decision)
            {
                // The using disposes the phone even when the assertion below throws; the
                // transcript is taken by Quit before that happens.
                using var phone = backend.Open();
                // Replays the recorded commands in the order the test wrote them, on the phone
                // just opened.
                Commands.ForEach(phone.Send);
                // The decision is posted only after the completed page is up, so the order it
                // answers has already been placed when the backend receives it.
                Assert.True(phone.WaitFor("CheckoutCompletedPage"));
                // Posts to restaurant/1 with the decision as the last path segment, which is
                // accept or reject in these tests. The reason travels as form data and is the text
                // the rejection test later finds in OrderStatusDetailLabel. Result blocks until
                // the reply arrives, and EnsureSuccessStatusCode throws on a non-success status,
                // so the test stops here.
                using (var http = new HttpClient())
                    http.PostAsync($"http://127.0.0.1:{backend.Port}/restaurant/1/{decision}",
                        new FormUrlEncodedContent(new Dictionary<string, string> { ["reason"] = "Out of dough" })).Result.EnsureSuccessStatusCode();
                // One more wait lets the completed page poll again and show the restaurant's
                // answer, which makes that screen the transcript's Last.
                phone.Send("wait");
                return phone.Quit();
            }
        }

        /// <summary>
        /// Builds the whole checkout on one screen: a future order time, the delivery option, a
        /// preset tip and points. It then applies a coupon and a custom tip, checks each one, and
        /// undoes it before the order is placed, so the placing screen shows only the final
        /// choices.
        /// </summary>
        [Fact]
        public void A_delivery_checks_out_at_a_future_time_with_its_option_a_tip_points_a_coupon_on_and_off_phone_and_note()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Login();
            s.Cart("Delivery");
            // Picks the first date and the first time of the future pickers, then a delivery
            // option, the second preset tip and the points switch.
            s.Do("tap Home", "wait", "tap OrderDateButton", "wait", "tap FutureOrderFlexLayout", "pick FutureOrderDatePicker 0", "pick FutureOrderTimePicker 0",
                "tap FutureOrderDoneButton", "wait", "tap DeliveryOptionButton", "wait", "tap \"Leave at the door\"", "wait", "tap TipOption2Button", "wait",
                "tap UsePointSwitch", "wait");
            // coupon indexes the screen right after the code is applied. The coupon is removed
            // again before the order goes out.
            var coupon = s.Do("type CouponCodeEntry save10", "tap UseCouponButton", "wait");
            // The custom tip dialog takes a plain amount, so typing 3 shows $3.00 on TipLabel.
            var customTip = s.Do("tap TipCustomButton", "wait", "type EditText 3", "tap OK", "wait");
            // Going back to the preset tip replaces the custom $3.00, so the placing screen shows
            // $2.48 again.
            s.Do("tap TipOption2Button", "wait");
            // placing is the last screen before CheckoutButton, so every figure asserted on it is
            // what the order goes out with: no coupon, with the phone and the note typed.
            var placing = s.Do("tap RemoveCouponButton", "wait", "type PhoneEntry 2125550100", "type NoteEntry Ring twice");
            var placed = s.Do("tap CheckoutButton", "wait");
            var run = s.Run(backend);

            // $1.65 is a tenth of the $16.50 cart that Cart builds.
            Assert.Contains("DiscountLabel \"$1.65\"", run.Screens[coupon]);
            Assert.Contains("TipLabel \"$3.00\"", run.Screens[customTip]);
            Assert.Matches("OrderDateButton \"(Today|Tomorrow) ", run.Screens[placing]);
            Assert.Contains("DeliveryOptionButton \"Leave at the door\"", run.Screens[placing]);
            Assert.Contains("DeliveryFeeLabel \"$2.50\"", run.Screens[placing]);
            // $2.48 equals 15% of $16.50, which is $2.475, rounded to cents.
            Assert.Contains("TipLabel \"$2.48\"", run.Screens[placing]);
            Assert.Contains("UsedPointsLabel \"$15.00\"", run.Screens[placing]);
            // The coupon was removed before placing, so its label is gone altogether rather than
            // showing zero.
            Assert.DoesNotContain("DiscountLabel", run.Screens[placing]);
            Assert.Contains("TotalLabel \"$7.80\"", run.Screens[placing]);
            Assert.Contains("CheckoutCompletedPage", run.Screens[placed]);
        }

        /// <summary>
        /// Uses two phones. The first starts through the preview assets and picks its table from
        /// the list. The second starts normally and scans codes: first one the app cannot resolve,
        /// then a link that names a table.
        /// </summary>
        [Fact]
        public void A_table_order_needs_its_table_from_the_list_or_a_scanned_code()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Do("wait", "type CodeEntry 4015", "tap LoginButton", "wait", "tap MenuAndOrderButton", "wait", "tap \"Harbor Cafe Pier 17\"", "wait",
                "tap \"Table Order\"", "wait", "tap Pizza", "wait", "tap \"Pepperoni Pizza\"", "wait", "tap AddToCartButton", "wait", "tap \u200b", "wait",
                "tap ApproveOrderButton", "wait");
            // Checking out with no table chosen is refused with a dialog, and the OK that starts
            // the next step closes it.
            var required = s.Do("tap CheckoutButton");
            var tables = s.Do("tap OK", "tap TableButton", "wait");
            var placed = s.Do("tap \"Table 1\"", "wait", "tap CheckoutButton", "wait");
            // The first script needs PreviewApp because it starts by typing a company code into
            // CodeEntry.
            var list = s.Run(backend, PreviewApp);
            // The second Script runs without settings and goes straight from a plain wait to Cart,
            // with no login before it.
            var q = new Script();
            q.Do("wait");
            q.Cart("Table Order");
            // After an unresolved scan an error dialog is left up, and the next step's OK closes
            // it before the second scan.
            var unknown = q.Do("tap TableButton", "wait", "scan NO-SUCH-TABLE", "wait");
            var scanned = q.Do("tap OK", "tap TableButton", "wait", "scan https://cornerkitchen.example/table?t=R1-P1", "wait");
            var scan = q.Run(backend);

            Assert.Contains("\"Table is required.\"", list.Screens[required]);
            Assert.Contains("\"Table 1\"", list.Screens[tables]);
            Assert.Contains("TableListPage", list.Screens[tables]);
            Assert.Contains("CheckoutCompletedPage", list.Screens[placed]);
            Assert.Contains("\"The table information could not be loaded.\"", scan.Screens[unknown]);
            // The scanned link sets the table, so the table button then shows that table's name in
            // place of a list choice.
            Assert.Contains("TableButton \"Patio\"", scan.Screens[scanned]);
        }

        [Fact]
        public void An_eat_in_order_asks_the_number_of_people()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Login();
            s.Cart("Eat In");
            // Checkout without the number of people fails with a dialog, which the next step's OK
            // closes.
            var required = s.Do("tap CheckoutButton");
            // Picking index 2 makes NumberOfPeopleButton read 3, so the picker's first entry is
            // one person.
            var people = s.Do("tap OK", "pick NumberOfPeoplePicker 2");
            var placed = s.Do("tap CheckoutButton", "wait");
            var run = s.Run(backend);

            Assert.Contains("\"Number of People is required.\"", run.Screens[required]);
            Assert.Contains("NumberOfPeopleButton \"3\"", run.Screens[people]);
            Assert.Contains("CheckoutCompletedPage", run.Screens[placed]);
        }

        [Fact]
        public void An_order_date_is_asap_or_a_future_day_and_time_both_required()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Login();
            s.Reorder();
            // Choosing the future option and pressing Done with neither picker set gives the date
            // error first.
            var noDate = s.Do("tap OrderDateButton", "wait", "tap FutureOrderFlexLayout", "tap FutureOrderDoneButton");
            // Setting only the date then moves the refusal on to the time.
            var noTime = s.Do("tap OK", "pick FutureOrderDatePicker 0", "tap FutureOrderDoneButton");
            // With both pickers at their first entry the button reads either Today or Tomorrow, so
            // the assertion uses a regex that accepts both words.
            var future = s.Do("tap OK", "pick FutureOrderTimePicker 0", "tap FutureOrderDoneButton", "wait");
            // Switching back to as soon as possible replaces the future time on the same button.
            var asap = s.Do("tap OrderDateButton", "wait", "tap AsapOrderFlexLayout", "tap FutureOrderDoneButton", "wait");
            var run = s.Run(backend);

            Assert.Contains("\"Date is required.\"", run.Screens[noDate]);
            Assert.Contains("\"Time is required.\"", run.Screens[noTime]);
            Assert.Matches("OrderDateButton \"(Today|Tomorrow) ", run.Screens[future]);
            Assert.Contains("OrderDateButton \"As soon as possible\"", run.Screens[asap]);
        }

        [Fact]
        public void A_card_pays_when_new_and_saved_a_refused_one_tells_so_and_a_saved_card_is_deleted()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Login();
            s.Reorder();
            s.ByCard();
            // This number is refused by the payment, and the next step's OK closes the failure
            // dialog.
            var refused = s.NewCard("4000000000000002");
            // Month and year typed with a slash into the month entry fail the form's own expiry
            // check, so the refusal comes before any payment is tried.
            var slashed = s.Do("tap OK", "type ExpireMonthEntry 08/29", "tap PayButton");
            // Restores the two-digit month and swaps in a number that pays, which reaches the
            // completed page.
            var paid = s.Do("tap OK", "type ExpireMonthEntry 08", "type CardNumberEntry 5555555555554444", "tap PayButton", "wait");
            // Leaves the completed page through DoneButton and a Yes confirmation before the
            // second reorder.
            s.Do("tap DoneButton", "tap Yes", "wait");
            s.Reorder();
            // cards is the card form of the second checkout, which lists both saved cards by their
            // masked labels.
            var cards = s.ByCard();
            // Deleting asks for confirmation first; after Yes and a wait, the card ending 1111 is
            // gone from the list.
            var deleted = s.Do("tap delete_icon.png", "tap Yes", "wait");
            // Pays with the remaining saved card, picked by its masked label, without typing any
            // card details.
            var paidSaved = s.Do("tap \"MasterCard **** 4444\"", "tap PayButton", "wait");
            var run = s.Run(backend);

            Assert.Contains("\"The credit card payment failed.\"", run.Screens[refused]);
            Assert.Contains("\"Expiry Date is required.\"", run.Screens[slashed]);
            Assert.Contains("CheckoutCompletedPage", run.Screens[paid]);
            Assert.Contains("\"Visa **** 1111\"", run.Screens[cards]);
            Assert.Contains("\"MasterCard **** 4444\"", run.Screens[cards]);
            Assert.DoesNotContain("Visa **** 1111", run.Screens[deleted]);
            Assert.Contains("CheckoutCompletedPage", run.Screens[paidSaved]);
        }

        [Fact]
        public void A_redirect_payment_ends_paid_on_the_providers_pay_link_and_cancelled_on_its_cancel_link()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Login();
            s.Reorder();
            // Online payment opens RedirectPaymentPage, whose tappable Label pay completes the
            // order.
            var page = s.Do("tap PaymentMethodButton", "wait", "tap \"Online payment\"", "wait", "tap CheckoutButton", "wait");
            var paid = s.Do("tap pay", "wait");
            var online = s.Run(backend);
            // The card flows begin from their own login and reorder in a separate Script and run.
            var c = new Script();
            c.Login();
            c.Reorder();
            c.ByCard();
            // This number sends the card payment to RedirectPaymentPage instead of paying
            // directly. Tapping cancel there brings the app back with the cancellation message.
            var secure = c.NewCard("4000000000003220");
            var cancelled = c.Do("tap cancel", "wait");
            // After OK, CheckoutButton opens the card form again, and a number that pays directly
            // then completes the order.
            c.Do("tap OK", "tap CheckoutButton", "wait");
            var again = c.NewCard("5555555555554444");
            var card = c.Run(backend);

            Assert.Contains("RedirectPaymentPage", online.Screens[page]);
            Assert.Contains("Label pay \"Pay\" (tap)", online.Screens[page]);
            Assert.Contains("CheckoutCompletedPage", online.Screens[paid]);
            Assert.Contains("RedirectPaymentPage", card.Screens[secure]);
            Assert.Contains("\"The credit card payment has been cancelled.\"", card.Screens[cancelled]);
            Assert.Contains("CheckoutCompletedPage", card.Screens[again]);
        }

        [Fact]
        public void The_completed_order_waits_for_the_restaurant_then_shows_its_eta_and_the_points_earned()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Login();
            s.Reorder();
            // waiting is the completed page before the restaurant answers; the decision is only
            // sent inside Answered.
            var waiting = s.Do("tap CheckoutButton", "wait");
            // accept is the decision segment Answered posts, and the transcript's Last shows the
            // status and ETA after the poll.
            var run = s.Answered(backend, "accept");
            // A new Script and phone read the account once the order is accepted. PointsLabel then
            // reads 168.00, while the native login test sees 150.00 for the same customer before
            // any order.
            var a = new Script();
            a.Login();
            var account = a.Do("tap CustomerFlexLayout", "wait");
            var after = a.Run(backend);

            Assert.Contains("\"Waiting for the restaurant to confirm your order...\"", run.Screens[waiting]);
            Assert.Contains("OrderStatusLabel \"Your order has been accepted.\"", run.Last);
            Assert.Contains("OrderStatusEtaLabel \"15 min\"", run.Last);
            Assert.Contains("PointsLabel \"168.00\"", after.Screens[account]);
        }

        [Fact]
        public void A_rejected_order_shows_the_restaurants_reason_and_its_status_in_past_orders_and_gives_back_the_points_it_used()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Login();
            s.Reorder();
            // The points switch spends points on this order, so the rejection has points to hand
            // back.
            s.Do("tap UsePointSwitch", "wait", "tap CheckoutButton", "wait");
            // The reject decision carries the fixed reason that Answered always posts, and the
            // completed page then shows it.
            var run = s.Answered(backend, "reject");
            var p = new Script();
            p.Login();
            var account = p.Do("tap CustomerFlexLayout", "wait");
            // back leaves the account page before the past-orders list is opened; the
            // RestaurantNameLabel tapped there opens an order whose status reads Rejected.
            var detail = p.Do("back", "wait", "tap PastOrdersStackLayout", "wait", "tap RestaurantNameLabel", "wait");
            var past = p.Run(backend);

            Assert.Contains("OrderStatusLabel \"Sorry, your order has been rejected.\"", run.Last);
            Assert.Contains("OrderStatusDetailLabel \"Out of dough\"", run.Last);
            // 150.00 is the balance the native login test shows before any order, so the points
            // this rejected order used are back.
            Assert.Contains("PointsLabel \"150.00\"", past.Screens[account]);
            Assert.Contains("OrderStatusLabel \"Rejected\"", past.Screens[detail]);
        }

        [Fact]
        public void Past_orders_show_an_orders_detail_and_reorder_it_into_a_new_cart()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Login();
            var list = s.Do("tap PastOrdersStackLayout", "wait");
            var detail = s.Do("tap RestaurantNameLabel", "wait");
            var cart = s.Do("tap ReOrderButton", "wait");
            var run = s.Run(backend);

            Assert.Contains("RestaurantNameLabel \"Corner Kitchen Midtown\"", run.Screens[list]);
            // The list shows the price unformatted, as 18.9, while the cart's TotalLabel formats
            // the same amount as $18.90.
            Assert.Contains("PriceLabel \"18.9\"", run.Screens[list]);
            Assert.Contains("ProductNameLabel \"Margherita Pizza (Medium)\"", run.Screens[detail]);
            Assert.Contains("ProductQuantityLabel \"2\"", run.Screens[detail]);
            Assert.Contains("DeliveryTypeLabel \"Pickup\"", run.Screens[detail]);
            Assert.Contains("OrderStatusLabel \"Accepted\"", run.Screens[detail]);
            Assert.Contains("CartPage", run.Screens[cart]);
            Assert.Contains("\"Lemonade\"", run.Screens[cart]);
            Assert.Contains("TotalLabel \"$18.90\"", run.Screens[cart]);
        }

        [Fact]
        public void A_delivery_address_outside_the_areas_and_a_coupon_that_does_not_apply_are_refused()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Login();
            // Cart's return value indexes the first checkout screen, which already carries the
            // out-of-delivery notice in MinAmountValidationLabel.
            var addresses = s.Cart("Delivery");
            // Work lies outside the delivery areas; Home, tapped after the next OK, is the address
            // the coupon steps use.
            var outside = s.Do("tap Work", "wait");
            var unknown = s.Do("tap OK", "tap Home", "wait", "type CouponCodeEntry NOPE", "tap UseCouponButton", "wait");
            // The test expects FIVEOFF to be refused here with the same message as an unknown
            // code.
            var belowMinimum = s.Do("tap OK", "type CouponCodeEntry FIVEOFF", "tap UseCouponButton", "wait");
            var run = s.Run(backend);

            Assert.Contains("MinAmountValidationLabel \"We do not deliver to this address.\"", run.Screens[addresses]);
            Assert.Contains("\"This address is out of the delivery area.\"", run.Screens[outside]);
            Assert.Contains("\"The coupon code is not valid.\"", run.Screens[unknown]);
            Assert.Contains("\"The coupon code is not valid.\"", run.Screens[belowMinimum]);
        }
    }
}
