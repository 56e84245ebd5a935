/*
 * Starts the native brand app at its splash screen against a Backend and checks launch, the retry
 * when the backend is down, a required update and a first cart order. OpenNative is shared with
 * NativeOrderingTests. Each test sends commands to the PhoneSession and reads the transcript that
 * Quit returns.
 */
using System.Collections.Generic;
using Xunit;

namespace Magnet.Mobile.Tests
{
    /// <summary>The native version, run as the TorviRa brand app from SplashScreen.</summary>
    public class NativeTests
    {
        /// <summary>
        /// Copies the caller's settings, treating null as none, then sets DEVICE_APP, so the
        /// caller's dictionary is left as it was and any DEVICE_APP it holds is overwritten.
        /// </summary>
        internal static PhoneSession OpenNative(Backend backend, Dictionary<string, string> settings = null)
        {
            var env = new Dictionary<string, string>(settings ?? new Dictionary<string, string>()) { ["DEVICE_APP"] = "Magnet.Mobile.Droid.TorviRa" };
            return backend.Open(settings: env, activity: "SplashScreen");
        }

        [Fact]
        public void The_splash_loads_the_company_and_opens_the_home_screen_with_its_slider_and_bottom_navigation()
        {
            using var backend = new Backend();
            using var phone = OpenNative(backend);
            phone.Send("wait");
            var run = phone.Quit();

            Assert.Contains("== SplashScreen ==", run.Screens[0]);
            Assert.Contains("== SliderHomeScreen ==", run.Last);
            Assert.Contains("SliderImageCellMainWebImageView", run.Last);
            Assert.Contains("Button SliderHomeMenuButton \"ORDER NOW\"", run.Last);
            Assert.Contains("MenuItem \"More\"", run.Last);
        }

        [Fact]
        public void The_splash_retries_without_the_backend_and_a_required_update_only_offers_the_download()
        {
            // The backend starts stopped, so the splash load fails until Start runs; the same
            // backend, now running, serves the second phone.
            using var backend = new Backend(start: false);
            using (var phone = OpenNative(backend))
            {
                phone.Send("wait");
                Assert.True(phone.WaitFor("Try Again"));
                backend.Start();
                phone.Send("tap \"Try Again\"");
                phone.Send("wait");
                Assert.Contains("== SliderHomeScreen ==", phone.Quit().Last);
            }
            // With DEVICE_APP_VERSION at 0.8 the splash raises a dialog, and after OK the home
            // screen never appears.
            using (var phone = OpenNative(backend, new Dictionary<string, string> { ["DEVICE_APP_VERSION"] = "0.8" }))
            {
                phone.Send("wait");
                phone.Send("tap OK");
                var run = phone.Quit();
                Assert.Contains("OPEN", run.Output);
                Assert.DoesNotContain("SliderHomeScreen", run.Output);
            }
        }

        [Fact]
        public void A_product_from_the_chosen_branch_menu_goes_into_the_cart_with_its_quantity_and_the_icon_counts_it()
        {
            using var backend = new Backend();
            using var phone = OpenNative(backend);
            foreach (var command in new[] { "wait", "tap \"ORDER NOW\"", "wait", "tap \"Corner Kitchen Midtown\"", "wait", "tap Pickup", "wait",
                "tap Pizza", "wait", "tap \"Pepperoni Pizza\"", "wait", "pick OrderScreenQuantitySpinner 1", "tap \"Add to Cart\"", "wait" })
                phone.Send(command);
            // The cart icon is tapped by its label, which is the item count: 2 after choosing
            // quantity index 1.
            phone.Send("tap 2");
            phone.Send("wait");
            var run = phone.Quit();

            // Count-3 is the wait after Add to Cart, before the icon tap and its wait, so it is
            // the product screen with the badge already at 2.
            var product = run.Screens[run.Screens.Count - 3];
            Assert.Contains("== ProductScreen ==", product);
            Assert.Contains("MenuItem \"2\"", product);
            Assert.Contains("== CartScreen ==", run.Last);
            Assert.Contains("CartCellQuantityTextView \"2\"", run.Last);
            Assert.Contains("CartCellHeadingTextView \"Pepperoni Pizza\"", run.Last);
            Assert.Contains("CartScreenTotalTextView \"$27.00\"", run.Last);
        }
    }
}
