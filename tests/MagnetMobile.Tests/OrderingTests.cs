/*
 * Drives the page-based app through branch finding, menus, product options and the cart. Each test
 * builds a Script. Do queues commands and returns an index into the screens of the later Run, and
 * Run executes everything against the backend with optional device settings. Menu and Preview are
 * shared opening sequences. Steps in one Script form a single session, so cart contents and open
 * message dialogs carry into the next Do, which is why many steps begin with tap OK.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Magnet.Mobile.Tests
{
    /// <summary>The jobs from a branch to the cart, each driven on the phone from MainActivity.</summary>
    public class OrderingTests
    {
        const string Midtown = "Corner Kitchen Midtown", Williamsburg = "Corner Kitchen Williamsburg";
        /// <summary>
        /// Tap commands for the branch info button and the cart icon, addressed by their label
        /// characters rather than by name.
        /// </summary>
        const string Info = "tap \uf129", CartIcon = "tap \u200b";
        /// <summary>
        /// A phone location; when location is allowed, the Williamsburg branch lists before
        /// Midtown.
        /// </summary>
        static readonly Dictionary<string, string> NearBedfordAve = new() { ["DEVICE_LOCATION"] = "40.7170,-73.9570" };

        /// <summary>
        /// Menu and Preview return the screen index of their last step, the same as Do, so a test
        /// can assert on the menu they open.
        /// </summary>
        sealed class Script : PhoneScript
        {
            /// <summary>
            /// From the first screen: opens the branch list, picks the branch and order method, and
            /// waits for the menu; by default it picks Midtown and Pickup.
            /// </summary>
            public int Menu(string branch = Midtown, string method = "Pickup") =>
                Do("wait", "tap MenuAndOrderButton", "wait", $"tap \"{branch}\"", "wait", $"tap \"{method}\"", "wait");

            /// <summary>The preview page (the app's Company.xml with IsPreview) opens the company of the code.</summary>
            public int Preview(string code, string branch) =>
                Do("wait", $"type CodeEntry {code}", "tap LoginButton", "wait", "tap MenuAndOrderButton", "wait", $"tap \"{branch}\"", "wait", "tap Pickup", "wait");

        }

        static readonly Dictionary<string, string> PreviewApp = new() { ["DEVICE_ASSETS"] = "stubs/AndroidDevice/assets/preview" };

        /// <summary>
        /// Returns the screen from the first marker on and throws if the marker is absent; a name
        /// found in the result therefore comes after the marker.
        /// </summary>
        static string From(string screen, string marker) => screen.Substring(screen.IndexOf(marker));

        [Fact]
        public void Finding_a_branch_lists_them_by_distance_with_pins_searches_by_text_and_district_and_goes_on_to_order()
        {
            using var backend = new Backend();
            var s = new Script();
            var list = s.Do("wait", "tap MenuAndOrderButton", "wait");
            var byText = s.Do("type LocationSearchBar Bedford", "enter LocationSearchBar", "wait");
            // The district list appears on typing alone, without the enter used for the text
            // search.
            var districts = s.Do("type LocationSearchBar Midt", "wait");
            var byDistrict = s.Do("tap Midtown", "wait");
            var order = s.Do($"tap \"{Midtown}\"", "wait");
            var run = s.Run(backend, NearBedfordAve);

            Assert.Contains($"Pin \"{Midtown}\"", run.Screens[list]);
            Assert.Contains($"Pin \"{Williamsburg}\"", run.Screens[list]);
            // Midtown after Williamsburg's label shows nearest-first order for NearBedfordAve.
            Assert.Contains(Midtown, From(run.Screens[list], $"Label \"{Williamsburg}\""));
            Assert.DoesNotContain(Midtown, run.Screens[byText]);
            Assert.Contains(Williamsburg, run.Screens[byText]);
            Assert.Contains("Label \"Midtown\"", From(run.Screens[districts], "DistrictListView"));
            Assert.DoesNotContain(Williamsburg, run.Screens[byDistrict]);
            Assert.Contains("OrderMethodsPage", run.Screens[order]);
        }

        [Fact]
        public void A_branch_shows_its_payment_methods_working_hours_and_delivery_areas()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Menu();
            // Info opens the branch info page, and each back returns there before the next item is
            // tapped.
            var payment = s.Do(Info, "tap \"Payment Method\"", "wait");
            var hours = s.Do("back", "tap \"Working Hours\"", "wait");
            var areas = s.Do("back", "tap \"Delivery Areas\"", "wait");
            var run = s.Run(backend);

            Assert.Contains("PaymentMethodsPage", run.Screens[payment]);
            Assert.Contains("\"Cash\"", run.Screens[payment]);
            Assert.Contains("\"Reward points\"", run.Screens[payment]);
            Assert.Contains("WorkingHoursPage", run.Screens[hours]);
            Assert.Contains("\"Sunday\"", run.Screens[hours]);
            Assert.Contains("\"Saturday\"", run.Screens[hours]);
            Assert.Contains("DeliveryAreasPage", run.Screens[areas]);
            Assert.Contains("\"Midtown\"", run.Screens[areas]);
            Assert.Contains("\"Chelsea\"", run.Screens[areas]);
            Assert.Contains("\"20.0\"", run.Screens[areas]);
        }

        [Fact]
        public void The_order_method_makes_the_cart_changes_it_while_empty_and_drops_its_items_once_confirmed()
        {
            using var backend = new Backend();
            var s = new Script();
            var pickup = s.Menu();
            // With the cart empty, switching to Delivery goes straight to the menu with no
            // confirmation.
            var delivery = s.Do("back", "tap Delivery", "wait");
            var added = s.Do("tap Lemonade", "wait", "tap AddToCartButton", "wait");
            // With Lemonade in the cart, choosing Eat In first shows a confirmation; this Do ends
            // on that dialog, and the next one confirms it.
            var confirm = s.Do("back", "tap \"Eat In\"");
            var eatIn = s.Do("tap Yes", "wait");
            var cart = s.Do(CartIcon, "wait");
            var run = s.Run(backend);

            Assert.Contains("Label \"Pickup\"", run.Screens[pickup]);
            Assert.Contains("Label \"Delivery\"", run.Screens[delivery]);
            Assert.Contains("TextView \"1\"", run.Screens[added]);
            Assert.Contains("Changing the order method will empty your cart.", run.Screens[confirm]);
            Assert.Contains("Label \"Eat In\"", run.Screens[eatIn]);
            // After the switch the badge no longer shows 1, and the cart icon opens an empty cart.
            Assert.DoesNotContain("TextView \"1\"", run.Screens[eatIn]);
            Assert.Contains("Your cart is empty.", run.Screens[cart]);
        }

        [Fact]
        public void The_single_menu_shows_every_category_with_its_products_and_searches_them()
        {
            using var backend = new Backend();
            var s = new Script();
            var menu = s.Menu();
            var search = s.Do("tap Burgers", "type Search piz", "tap Search");
            var run = s.Run(backend);

            foreach (var category in new[] { "Pizza", "Burgers", "Soft Drinks", "Hot Drinks" })
                Assert.Contains($"Label MainLabel \"{category}\"", run.Screens[menu]);
            Assert.Contains("\"Classic Burger\"", run.Screens[menu]);
            Assert.Contains("\"Margherita Pizza\"", run.Screens[search]);
            Assert.Contains("\"Pepperoni Pizza\"", run.Screens[search]);
            Assert.DoesNotContain("\"Classic Burger\"", run.Screens[search]);
        }

        [Fact]
        public void The_category_menu_of_a_company_opens_sub_categories_products_as_a_list_or_a_grid_and_search_results()
        {
            using var backend = new Backend();
            var s = new Script();
            // Two companies are loaded through Preview on the same backend: the first has
            // sub-categories under Drinks and a product list page, and the second shows its
            // Burgers products.
            var menu = s.Preview("4015", "Harbor Cafe Pier 17");
            var sub = s.Do("tap Drinks", "wait");
            var list = s.Do("tap \"Soft Drinks\"", "wait");
            // Two backs return from Soft Drinks through Drinks to the menu before the search.
            var search = s.Do("back", "back", "type Search burg", "tap Search", "wait");
            var run = s.Run(backend, PreviewApp);
            var grid = new Script();
            grid.Preview("4493", "Harbor Cafe Seaport");
            grid.Do("tap Burgers", "wait");
            var gridRun = grid.Run(backend, PreviewApp);

            Assert.Contains("\nMenuPage \"Menu\"", run.Screens[menu]);
            Assert.Contains("CategoryListPage \"Drinks\"", run.Screens[sub]);
            Assert.Contains("\"Hot Drinks\"", run.Screens[sub]);
            Assert.Contains("ProductListPage ProductListPageContentPage \"Soft Drinks\"", run.Screens[list]);
            Assert.Contains("\"Lemonade\"", run.Screens[list]);
            Assert.Contains("\"Search Results\"", run.Screens[search]);
            Assert.Contains("\"Burger Menu\"", run.Screens[search]);
            Assert.Contains("\"Classic Burger\"", gridRun.Last);
            Assert.Contains("\"Burger Menu\"", gridRun.Last);
        }

        [Fact]
        public void A_product_with_its_options_quantity_and_note_goes_to_the_cart_and_the_badge_counts_it()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Menu();
            // Doneness index 0 with Cheese and Bacon prices one burger at $12.50 before it is
            // added.
            var options = s.Do("tap \"Classic Burger\"", "wait", "pick Doneness 0", "tap Toppings", "tap Cheese", "tap Bacon", "tap OkButton");
            // The plus button raises the quantity to 2 and the note goes onto the cart line; after
            // adding, the single menu returns with the badge at 2.
            var added = s.Do("tap PlusImageButton", "type NoteEntry no onions", "tap AddToCartButton", "wait");
            var cart = s.Do("tap 2", "wait");
            var run = s.Run(backend);

            Assert.Contains("ValueLabel \"Cheese / Bacon\"", run.Screens[options]);
            Assert.Contains("PriceLabel \"$12.50\"", run.Screens[options]);
            Assert.Contains("SingleMenuPage", run.Screens[added]);
            Assert.Contains("TextView \"2\"", run.Screens[added]);
            Assert.Contains("\"Medium, Cheese, Bacon\"", run.Screens[cart]);
            Assert.Contains("\"no onions\"", run.Screens[cart]);
            Assert.Contains("SubTotalLabel \"$25.00\"", run.Screens[cart]);
        }

        [Fact]
        public void The_cart_changes_a_quantity_removes_an_item_and_goes_on_as_a_guest_or_to_checkout()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Menu();
            // One pepperoni pizza and two lemonades, so the icon reads 3; $12.50 plus 2 × $3.00 is
            // $18.50, 8% tax is $1.48, and the total is $19.98.
            var cart = s.Do("tap \"Pepperoni Pizza\"", "wait", "tap AddToCartButton", "wait",
                "tap Lemonade", "wait", "tap PlusImageButton", "tap AddToCartButton", "wait", "tap 3", "wait");
            // A third lemonade adds $3.00 for $21.50, and removing the pizza leaves 3 × $3.00 =
            // $9.00.
            var more = s.Do("tap Lemonade", "tap \"Increase Quantity\"", "wait");
            var removed = s.Do("tap \"Pepperoni Pizza\"", "tap Remove", "wait");
            // Approving without signing in opens the account landing page; after signing in there,
            // approving again reaches checkout.
            var guest = s.Do("tap ApproveOrderButton", "wait");
            var checkout = s.Do("tap LoginButton", "type EmailEntry jane@example.com", "type PasswordEntry secret1", "tap LoginButton", "wait",
                "tap ApproveOrderButton", "wait");
            var run = s.Run(backend);

            Assert.Contains("SubTotalLabel \"$18.50\"", run.Screens[cart]);
            Assert.Contains("TaxLabel \"$1.48\"", run.Screens[cart]);
            Assert.Contains("TotalLabel \"$19.98\"", run.Screens[cart]);
            Assert.Contains("SubTotalLabel \"$21.50\"", run.Screens[more]);
            Assert.DoesNotContain("Pepperoni", run.Screens[removed]);
            Assert.Contains("SubTotalLabel \"$9.00\"", run.Screens[removed]);
            Assert.Contains("AccountLandingPage", run.Screens[guest]);
            Assert.Contains("CheckoutPage", run.Screens[checkout]);
        }

        [Fact]
        public void Confirming_a_delivery_cart_opens_the_addresses_to_deliver_to()
        {
            using var backend = new Backend();
            var s = new Script();
            // Four plus taps make five lemonades, so the icon reads 5; because the method is
            // Delivery, signing in and approving opens the account's delivery addresses.
            s.Menu(method: "Delivery");
            s.Do("tap Lemonade", "wait", "tap PlusImageButton", "tap PlusImageButton", "tap PlusImageButton", "tap PlusImageButton",
                "tap AddToCartButton", "wait", "tap 5", "wait", "tap ApproveOrderButton", "wait",
                "tap LoginButton", "type EmailEntry jane@example.com", "type PasswordEntry secret1", "tap LoginButton", "wait",
                "tap ApproveOrderButton", "wait");
            var run = s.Run(backend);

            Assert.Contains("AddressesPage", run.Last);
            Assert.Contains("\"300 W 45th St\"", run.Last);
            Assert.Contains("\"500 5th Ave\"", run.Last);
        }

        [Fact]
        public void Options_ask_for_a_required_choice_keep_a_multi_select_in_its_limits_and_sizes_set_the_price()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Menu();
            // Adding without a Doneness choice is refused with a message; each later Do starts
            // with OK to close the previous one.
            var required = s.Do("tap \"Classic Burger\"", "wait", "tap AddToCartButton");
            var tooMany = s.Do("tap OK", "tap Toppings", "tap Lettuce", "tap Cheese", "tap Bacon", "tap Jalapenos", "tap OkButton");
            // The same four taps again clear the choices, so confirming now fails the lower limit
            // of one.
            var tooFew = s.Do("tap OK", "tap Lettuce", "tap Cheese", "tap Bacon", "tap Jalapenos", "tap OkButton");
            // Cancel and Yes drop the unfinished burger; the pizza opens at Medium, $11.50.
            var medium = s.Do("tap OK", "tap Cancel", "tap Yes", "back", "tap \"Margherita Pizza\"", "wait");
            // Size index 0 costs $9.00 and removes the Crust choice; size index 2 with a crust
            // comes to $16.00.
            var small = s.Do("pick Size 0");
            var large = s.Do("pick Size 2", "pick Crust 1");
            var run = s.Run(backend);

            Assert.Contains("Please select Doneness.", run.Screens[required]);
            Assert.Contains("You can select at most 3 options.", run.Screens[tooMany]);
            Assert.Contains("Please select at least 1 options.", run.Screens[tooFew]);
            Assert.Contains("PriceLabel \"$11.50\"", run.Screens[medium]);
            Assert.Contains("ValueLabel \"Medium\"", run.Screens[medium]);
            Assert.Contains("PriceLabel \"$9.00\"", run.Screens[small]);
            Assert.DoesNotContain("Crust", run.Screens[small]);
            Assert.Contains("PriceLabel \"$16.00\"", run.Screens[large]);
        }

        [Fact]
        public void A_combo_asks_for_its_drinks_options_and_its_drink_follows_the_main_item_in_the_cart()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Menu();
            // Drink index 0 brings a required Serve option, while drink index 1 asks for Ice
            // instead; with Ice chosen the combo goes in, and the badge reads 1 for the main item
            // and its drink together.
            var sized = s.Do("tap \"Burger Menu\"", "wait", "pick Doneness 1", "pick Drink 0", "wait", "tap AddToCartButton");
            var drink = s.Do("tap OK", "pick Drink 1", "wait", "tap AddToCartButton");
            var cart = s.Do("tap OK", "pick Ice 1", "tap AddToCartButton", "wait", "tap 1", "wait");
            // Tapping the drink line opens no dialog, while the main line offers quantity changes.
            var child = s.Do("tap \"Cola (Large)\"");
            var fewer = s.Do("tap \"Burger Menu\"", "tap \"Decrease Quantity\"", "wait");
            var more = s.Do("tap OK", "tap \"Burger Menu\"", "tap \"Increase Quantity\"", "wait");
            var run = s.Run(backend);

            Assert.Contains("Please select Serve.", run.Screens[sized]);
            Assert.Contains("Please select Ice.", run.Screens[drink]);
            Assert.Contains("\"Well done, Large Cola\"", run.Screens[cart]);
            Assert.Contains("\"No ice\"", run.Screens[cart]);
            Assert.Contains("SubTotalLabel \"$13.80\"", run.Screens[cart]);
            Assert.DoesNotContain("[dialog]", run.Screens[child]);
            Assert.Contains("The quantity cannot be less than 1.", run.Screens[fewer]);
            Assert.Contains("SubTotalLabel \"$27.60\"", run.Screens[more]);
            // The number of pieces minus one counts the occurrences of Label "2", so the main line
            // and its drink both show quantity 2 at $27.60, twice $13.80.
            Assert.Equal(2, run.Screens[more].Split("Label \"2\"").Length - 1);
        }

        [Fact]
        public void A_menu_search_needs_three_letters_and_one_that_finds_nothing_empties_the_menu()
        {
            using var backend = new Backend();
            var s = new Script();
            s.Menu();
            // Two letters are refused with a message; zzz is long enough but matches nothing,
            // which leaves no items and no categories.
            var short_ = s.Do("type Search pi", "tap Search");
            var nothing = s.Do("tap OK", "type Search zzz", "tap Search");
            var run = s.Run(backend);

            Assert.Contains("Please enter at least 3 characters.", run.Screens[short_]);
            Assert.DoesNotContain("Item 0", run.Screens[nothing]);
            Assert.DoesNotContain("MainLabel \"Pizza\"", run.Screens[nothing]);
        }

        [Fact]
        public void Without_the_location_the_branches_are_in_name_order_and_a_search_that_finds_nothing_keeps_the_list()
        {
            using var backend = new Backend();
            var s = new Script();
            var list = s.Do("wait", "tap MenuAndOrderButton", "wait");
            var nothing = s.Do("type LocationSearchBar zzzz", "enter LocationSearchBar", "wait");
            // Location is set but only the camera permission is granted, so the list falls back to
            // Midtown before Williamsburg; a search with no match removes the pins but keeps the
            // list.
            var run = s.Run(backend, new Dictionary<string, string>(NearBedfordAve) { ["DEVICE_PERMISSIONS"] = "camera" });

            Assert.Contains(Williamsburg, From(run.Screens[list], $"Label \"{Midtown}\""));
            Assert.DoesNotContain("Pin ", run.Screens[nothing]);
            Assert.Contains($"Label \"{Williamsburg}\"", run.Screens[nothing]);
        }
    }
}
