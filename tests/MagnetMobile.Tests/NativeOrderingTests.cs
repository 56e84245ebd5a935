/*
 * Drives the native app through one phone session per run, from the branch list to the cart. Run
 * starts a Backend and a native PhoneSession, sends each command in order, and returns the
 * transcript. The asserts read that transcript by screen index. Device settings such as
 * DEVICE_LOCATION, DEVICE_PERMISSIONS and DEVICE_ASSETS shape the simulated phone before the app
 * starts. Steps in one run build on each other, so cart and branch state carry forward, and every
 * screen index depends on the exact count of commands before it.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Magnet.Mobile.Tests
{
    /// <summary>The native version's way from a branch to the cart (NativeTests holds the plain path).</summary>
    public class NativeOrderingTests
    {
        /// <summary>
        /// Backend and phone are both disposed when Run returns, after Quit has produced the
        /// transcript, so each call is a separate session with its own backend.
        /// </summary>
        static Transcript Run(Dictionary<string, string> settings, params string[] commands)
        {
            using var backend = new Backend();
            using var phone = NativeTests.OpenNative(backend, settings);
            foreach (var command in commands)
                phone.Send(command);
            return phone.Quit();
        }

        /// <summary>
        /// Cuts the screen text from the first occurrence of the list name onward, so later IndexOf
        /// comparisons ignore names that appear earlier, such as map markers; if the name is
        /// missing, IndexOf gives -1 and Substring throws.
        /// </summary>
        static string ListOf(string screen, string list) => screen.Substring(screen.IndexOf(list));

        [Fact]
        public void Branches_are_listed_by_distance_from_the_phone_and_found_by_text_and_a_search_finding_none_lists_none()
        {
            // Screens[0] is the first screen and each command adds one: Screens[3] follows the
            // wait after ORDER NOW, Screens[6] the wait after the Bedford search, and Screens[9]
            // the wait after the Nowhere search.
            var run = Run(new Dictionary<string, string> { ["DEVICE_LOCATION"] = "40.7150,-73.9600" },
                "wait", "tap \"ORDER NOW\"", "wait", "type LocationScreenSearchEditText Bedford", "enter LocationScreenSearchEditText", "wait",
                "type LocationSearchScreenSearchEditText Nowhere", "enter LocationSearchScreenSearchEditText", "wait",
                "type LocationSearchScreenSearchEditText Brooklyn", "enter LocationSearchScreenSearchEditText", "wait", "tap \"Corner Kitchen Williamsburg\"");

            var location = run.Screens[3];
            Assert.Contains("Marker \"Corner Kitchen Midtown\" (40.7577,-73.9883)", location);
            var list = ListOf(location, "LocationScreenLocationListView");
            // With the location set, the branch nearer the phone must come first in the list, not
            // just be present.
            Assert.True(list.IndexOf("Williamsburg") < list.IndexOf("Midtown"), list);
            var found = run.Screens[6];
            Assert.Contains("Corner Kitchen Williamsburg", found);
            Assert.DoesNotContain("Corner Kitchen Midtown", found);
            // A search with no match leaves no list cells at all, rather than keeping the earlier
            // results.
            Assert.DoesNotContain("LocationCellTitleTextView", run.Screens[9]);
            Assert.Contains("== OrderMethodScreen ==", run.Last);

            // Without the location permission the list stays in the order of the first branch's place.
            run = Run(new Dictionary<string, string> { ["DEVICE_PERMISSIONS"] = "none", ["DEVICE_LOCATION"] = "40.7150,-73.9600" }, "wait", "tap \"ORDER NOW\"", "wait");
            list = ListOf(run.Last, "LocationScreenLocationListView");
            Assert.True(list.IndexOf("Midtown") < list.IndexOf("Williamsburg"), run.Output);
        }

        [Fact]
        public void A_branch_shows_its_delivery_areas_and_each_order_method_with_its_hours_for_every_day()
        {
            // Screens[7] is the wait after choosing Delivery and Screens[9] the wait after Areas;
            // back returns to the branch before Hours, whose screen is Last.
            var run = Run(null, "wait", "tap \"ORDER NOW\"", "wait", "tap \"Corner Kitchen Williamsburg\"", "wait", "tap Delivery", "wait",
                "tap Areas", "wait", "back", "tap Hours");

            Assert.Contains("RestaurantCellStatusTextView \"Delivery\"", run.Screens[7]);
            var areas = run.Screens[9];
            Assert.Contains("DeliveryAreaCellNameTextView \"Williamsburg\"", areas);
            Assert.Contains("DeliveryAreaCellMinAmountTextView \"$15.00\"", areas);
            var hours = run.Last;
            Assert.Contains("== WorkingHourScreen ==", hours);
            foreach (var method in new[] { "Delivery", "Pickup", "Eat In", "Table Order" })
                Assert.Contains($"WorkingHourGroupCellOrderMethodTextView \"{method}\"", hours);
            // The newline and indent tie each day to the hours cell directly under it, so hours
            // listed under another day fail the check.
            Assert.Contains("\"Sunday\"\n    TextView WorkingHourCellWorkingHourTextView \"12:00 - 22:00\"", hours);
            Assert.Contains("\"Friday\"\n    TextView WorkingHourCellWorkingHourTextView \"11:00 - 23:30\"", hours);
        }

        [Fact]
        public void A_product_needs_its_options_and_its_size_options_and_goes_into_the_cart_with_them_and_a_new_branch_starts_an_empty_cart()
        {
            // Add to Cart fails first on Doneness, then on Toppings; four toppings break the limit
            // of three, and tapping Lettuce again leaves Cheese and Bacon. Quantity index 1 gives
            // two burgers, the cart icon then reads 3, Screens[40] is the wait after tapping it,
            // and Screens[48] the wait after Pickup at the second branch.
            var run = Run(null, "wait", "tap \"ORDER NOW\"", "wait", "tap \"Corner Kitchen Midtown\"", "wait", "tap Pickup", "wait",
                "tap Burgers", "wait", "tap \"Classic Burger\"", "wait", "tap \"Add to Cart\"", "tap OK", "pick Doneness 1", "tap \"Add to Cart\"", "tap OK",
                "tap Toppings", "tap \"Cheese [+$1.00]\"", "tap \"Bacon [+$1.50]\"", "tap Lettuce", "tap \"Jalapenos [+$0.75]\"", "tap OK", "tap Lettuce", "back",
                "pick OrderScreenQuantitySpinner 1", "tap \"Add to Cart\"", "wait",
                "back", "tap Pizza", "wait", "tap \"Margherita Pizza\"", "wait", "pick \"Medium [$11.50]\" 3", "tap \"Add to Cart\"", "tap OK",
                "pick Crust 2", "tap \"Add to Cart\"", "wait", "tap 3", "wait",
                "back", "back", "back", "back", "tap \"Corner Kitchen Williamsburg\"", "wait", "tap Pickup", "wait", "tap 0", "wait");

            Assert.Contains("Please select Doneness.", run.Output);
            Assert.Contains("Please select Toppings.", run.Output);
            Assert.Contains("You can select at most 3 options.", run.Output);
            Assert.Contains("Please select Crust.", run.Output);
            Assert.Contains("OptionItemSpinner of [Cheese / Bacon]", run.Output);
            // $25.00 is two burgers at $12.50 with Cheese and Bacon; $16.00 is the pizza that the
            // cart lists as Large with its crust.
            Assert.Contains("OrderScreenTotalPriceTextView \"$25.00\"", run.Output);
            Assert.Contains("OrderScreenTotalPriceTextView \"$16.00\"", run.Output);
            var cart = run.Screens[40];
            Assert.Contains("== CartScreen ==", cart);
            Assert.Contains("CartCellQuantityTextView \"2\"\n      TextView CartCellHeadingTextView \"Classic Burger\"\n      TextView CartCellSubHeadingTextView \"Medium, Cheese, Bacon\"", cart);
            Assert.Contains("CartCellHeadingTextView \"Margherita Pizza (Large)\"\n      TextView CartCellSubHeadingTextView \"Stuffed\"", cart);
            // $44.28 is the $41.00 subtotal plus 8%, that is $3.28.
            Assert.Contains("CartScreenTotalTextView \"$44.28\"", cart);
            Assert.Contains("MenuItem \"0\"", run.Screens[48]);
            Assert.Contains("CartScreenEmptyTextView \"Your cart is empty.\"", run.Last);
        }

        [Fact]
        public void Cart_lines_change_quantity_but_not_below_one_and_are_removed_and_the_cart_is_emptied()
        {
            var run = Run(null, "wait", "tap \"ORDER NOW\"", "wait", "tap \"Corner Kitchen Midtown\"", "wait", "tap Pickup", "wait", "tap Pizza", "wait",
                "tap \"Pepperoni Pizza\"", "wait", "tap \"Add to Cart\"", "wait", "tap \"Margherita Pizza\"", "wait", "pick Crust 1", "tap \"Add to Cart\"", "wait",
                "tap 2", "wait", "tap \"Pepperoni Pizza\"", "tap \"Decrease Quantity\"", "tap OK",
                "tap \"Pepperoni Pizza\"", "tap \"Increase Quantity\"", "wait", "tap \"Margherita Pizza (Medium)\"", "tap Remove", "wait",
                "tap Delete", "tap Yes", "back");

            Assert.Contains("The quantity cannot be less than 1. Use Remove to delete the item.", run.Output);
            // Counting back: Count-1 follows back, Count-2 follows Yes, Count-3 the Delete dialog,
            // and Count-4 the wait after Remove.
            var left = run.Screens[run.Screens.Count - 4];
            Assert.Contains("CartCellQuantityTextView \"2\"\n      TextView CartCellHeadingTextView \"Pepperoni Pizza\"", left);
            Assert.DoesNotContain("Margherita", left);
            Assert.Contains("CartScreenSubTotalTextView \"$25.00\"", left);
            // $27.00 is the $25.00 subtotal for two pepperoni pizzas plus 8%.
            Assert.Contains("CartScreenTotalTextView \"$27.00\"", left);
            Assert.Contains("CartScreenEmptyTextView \"Your cart is empty.\"", run.Screens[run.Screens.Count - 2]);
            Assert.Contains("MenuItem \"0\"", run.Last);
        }

        [Fact]
        public void A_company_that_shows_products_as_a_grid_lists_them_in_grid_cells()
        {
            // A Company.xml in a fresh temporary folder replaces the app's assets, so this company
            // is loaded; no branch is tapped between ORDER NOW and Pickup here.
            var assets = Directory.CreateTempSubdirectory("assets").FullName;
            File.WriteAllText(Path.Combine(assets, "Company.xml"), "<Configuration><CompanyID>4493</CompanyID><LanguageCode>en</LanguageCode></Configuration>");
            var run = Run(new Dictionary<string, string> { ["DEVICE_ASSETS"] = assets }, "wait", "tap \"ORDER NOW\"", "wait", "tap Pickup", "wait", "tap Pizza", "wait");

            Assert.Contains("ProductGridCellTitleTextView \"Margherita Pizza\"", run.Last);
            Assert.Contains("ProductGridCellTitleTextView \"Pepperoni Pizza\"", run.Last);
        }
    }
}
