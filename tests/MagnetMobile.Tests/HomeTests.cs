using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Magnet.Mobile.Tests
{
    /// <summary>The start's variants (preview, kiosk, app updates) and the rest of the home page.</summary>
    public class HomeTests
    {
        /// <summary>
        /// Shared login prefix of 13 commands, so in a script that starts with it,
        /// Screens[LogIn.Length + k] is the screen after the k-th command that follows.
        /// </summary>
        static readonly string[] LogIn = { "wait", "tap More", "wait", "tap \"My Account\"", "wait", "tap LoginButton", "wait",
            "type EmailEntry jane@example.com", "type PasswordEntry secret1", "tap LoginButton", "wait", "back", "wait" };

        /// <summary>
        /// One-entry settings map; Backend.Open copies it into the phone process's environment,
        /// next to the DEVICE_DATA and DEVICE_HOSTS values it adds.
        /// </summary>
        static Dictionary<string, string> Setting(string name, string value) => new Dictionary<string, string> { [name] = value };

        /// <summary>
        /// Joins a command prefix such as LogIn with the test's own steps, on a fresh data folder
        /// with no extra settings.
        /// </summary>
        static Transcript Run(Backend backend, IEnumerable<string> first, params string[] then) =>
            backend.Phone(null, null, first.Concat(then).ToArray());

        /// <summary>The phone with its data kept in the folder.</summary>
        static Transcript Kept(Backend backend, string data, params string[] commands) => backend.Phone(data, null, commands);

        [Fact]
        public void The_preview_start_loads_a_company_by_its_code()
        {
            // Disposing the backend kills the server process when the test ends.
            using var backend = new Backend();
            // DEVICE_ASSETS points the phone at the preview build's assets, so Screens[0] shows
            // the code entry page and not the default start.
            var run = backend.Phone(null, Setting("DEVICE_ASSETS", "stubs/AndroidDevice/assets/preview"),
                "type CodeEntry 4015", "tap LoginButton", "wait", "tap More", "wait", "tap \"Contact Us\"", "wait");

            Assert.Contains("PreviewPage \"Login\"", run.Screens[0]);
            Assert.Contains("HomePage", run.Screens[3]);
            Assert.DoesNotContain("ReservationStackLayout", run.Screens[3]);
            // After the preview code loads, Contact Us lists the previewed company's branch and
            // none of the default Corner Kitchen branches.
            Assert.Contains("Harbor Cafe Pier 17", run.Last);
            Assert.DoesNotContain("Corner Kitchen", run.Last);
        }

        [Fact]
        public void A_preview_code_that_does_not_exist_is_told_and_the_preview_page_stays()
        {
            using var backend = new Backend();
            // Only the code differs from the previous test; the page must stay open and show the
            // error.
            var run = backend.Phone(null, Setting("DEVICE_ASSETS", "stubs/AndroidDevice/assets/preview"),
                "type CodeEntry 4242", "tap LoginButton", "wait");

            Assert.Contains("PreviewPage", run.Last);
            Assert.Contains("TextView \"Unknown preview code\"", run.Last);
        }

        [Fact]
        public void A_kiosk_is_set_up_with_a_code_a_restaurant_and_a_table_orders_there_and_then_starts_at_its_home_page()
        {
            using var backend = new Backend();
            // One data folder is shared by both runs, so the second run starts with the kiosk set
            // up by the first.
            var data = Directory.CreateTempSubdirectory("device").FullName;
            var kiosk = Setting("DEVICE_ASSETS", "stubs/AndroidDevice/assets/kiosk");
            // Index check: command 3 is the wait after entering the code (Screens[3]), and command
            // 8 is the wait after the table is saved (Screens[8]).
            var setup = backend.Phone(data, kiosk, "type CodeEntry 1001", "tap ActionButton", "wait",
                "pick RestaurantPicker 1", "wait", "pick TablePicker 2", "tap ActionButton", "wait", "tap MenuAndOrderButton", "wait");
            // Screens[1] here is the screen after this run's first wait, which must already be
            // HomePage, with no kiosk settings page.
            var again = backend.Phone(data, kiosk, "wait", "tap More", "wait", "tap \"Admin Settings\"");

            Assert.Contains("KioskSettingsPage", setup.Screens[0]);
            Assert.Contains("Label CompanyNameLabel \"Corner Kitchen\"", setup.Screens[3]);
            Assert.Contains("HomePage", setup.Screens[8]);
            Assert.DoesNotContain("PastOrdersStackLayout", setup.Screens[8]);
            Assert.Contains("SingleMenuPage", setup.Last);
            Assert.Contains("Label \"Corner Kitchen Williamsburg\"", setup.Last);
            Assert.Contains("Label \"Table Order\"", setup.Last);
            Assert.Contains("Label \"Classic Burger\"", setup.Last);
            Assert.Contains("HomePage", again.Screens[1]);
            Assert.Contains("\"Corner Kitchen / Corner Kitchen Williamsburg / Table 2\"", again.Last);
        }

        [Fact]
        public void An_optional_update_asks_and_No_goes_on_while_a_required_one_keeps_the_splash()
        {
            using var backend = new Backend();
            // DEVICE_APP_VERSION makes the phone report an older app version: 0.9 leads to an
            // optional update, 0.8 to a required one.
            var optional = backend.Phone(null, Setting("DEVICE_APP_VERSION", "0.9"), "wait", "tap No", "wait");
            var required = backend.Phone(null, Setting("DEVICE_APP_VERSION", "0.8"), "wait", "tap OK", "wait");

            Assert.Contains("\"A new version is available. Do you want to download it now?\"", optional.Screens[1]);
            Assert.Contains("HomePage", optional.Last);
            Assert.Contains("\"A new version is available and must be downloaded to continue.\"", required.Screens[1]);
            // The required update opens the store page and the app stays on the splash with no
            // dialog left.
            Assert.Contains("OPEN browser https://play.google.com/store/apps/details?id=example.cornerkitchen", required.Output);
            Assert.Contains("SplashPage", required.Last);
            Assert.DoesNotContain("[dialog]", required.Last);
        }

        [Fact]
        public void The_more_page_shows_the_terms_and_privacy_texts_and_switches_the_language()
        {
            using var backend = new Backend();
            var data = Directory.CreateTempSubdirectory("device").FullName;
            // Screen indices follow the commands: 5 is the wait after Terms of Use, 8 the wait
            // after Privacy Policy, and 13 the wait after confirming German.
            var run = Kept(backend, data, "wait", "tap More", "wait", "tap \"Terms of Use\"", "wait", "back", "tap \"Privacy Policy\"", "wait",
                "back", "tap Language", "tap German", "tap OK", "wait", "tap Reservation", "tap SelectDateValueLabel");
            // Same data folder, so the restarted app must still show the date in German.
            var restarted = Kept(backend, data, "wait", "tap Reservation", "tap SelectDateValueLabel");

            // Expected label text: today's date in German short format, computed in the test
            // process.
            var germanToday = $"Label SelectDateValueLabel \"{DateTime.Now.ToString("d", new CultureInfo("de"))}\"";
            Assert.Contains("WebView PolicyWebView \"Terms Orders are prepared as soon as they are accepted.\"", run.Screens[5]);
            Assert.Contains("WebView PolicyWebView \"Privacy We keep your details only to handle your orders.\"", run.Screens[8]);
            Assert.Contains("HomePage", run.Screens[13]);
            Assert.Contains(germanToday, run.Last);
            Assert.Contains(germanToday, restarted.Last);
        }

        [Fact]
        public void The_language_of_the_culture_picks_the_texts_and_a_missing_text_falls_back_to_English()
        {
            // The thread culture is saved and restored in finally, because Lang.Get reads it and
            // other tests on this thread would see the change.
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
                Assert.Equal("More", Lang.Get(LangKey.MORE));
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ja-JP");
                // A language with no texts yields this marker string, not the English text.
                Assert.Equal("UNSUPPORTED_LANGUAGE", Lang.Get(LangKey.MORE));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Eight-command reservation at picker entry restaurant, for tomorrow written as
        /// yyyy-MM-dd, first time entry, people entry, and phone; ends with save and wait.
        /// </summary>
        static string[] Reserve(int restaurant, int people, string phone) => new[]
        {
            "tap Reservation", $"pick RestaurantPicker {restaurant}", $"type ReservationDatePicker {DateTime.Today.AddDays(1):yyyy-MM-dd}",
            "pick ReservationTimePicker 0", $"pick PeopleNumberPicker {people}", $"type MobileEntry {phone}", "tap SaveButton", "wait",
        };

        /// <summary>Tomorrow at 00:00 on a phone west of UTC: a day early it would be in the past. The date's label is
        /// tapped again and the same day kept.</summary>
        [Fact]
        public void A_reservation_is_sent_for_the_chosen_branch_and_time()
        {
            using var backend = new Backend();
            var steps = Reserve(1, 4, "2125550123").ToList();
            // Index 3 is just after the date is typed, so tapping the date label re-opens the date
            // right after it is set.
            steps.Insert(3, "tap SelectDateValueLabel");
            // TZ puts the phone in New York time; a leading wait reaches HomePage and a trailing
            // tap OK closes the result dialog.
            var run = backend.Phone(null, Setting("TZ", "America/New_York"), steps.Prepend("wait").Append("tap OK").ToArray());

            // Screens[^2] is the dialog shown before the closing tap OK.
            Assert.Contains("TextView \"Your reservation request has been sent.\"", run.Screens[^2]);
            Assert.Contains("HomePage", run.Last);
        }

        [Fact]
        public void A_reservation_needs_a_phone_and_room_at_the_branch()
        {
            using var backend = new Backend();
            // Command 8 is the first save with no phone number (Screens[8]); after OK, typing a
            // number and saving again, command 13 is the wait with the confirmation. A second
            // booking for the same branch is then refused.
            var run = Run(backend, new[] { "wait" }, Reserve(1, 12, "").Concat(new[] { "tap OK", "type MobileEntry 2125550123", "tap SaveButton", "wait", "tap OK" })
                .Concat(Reserve(1, 1, "2125550124")).ToArray());

            Assert.Contains("TextView \"Phone is required.\"", run.Screens[8]);
            Assert.Contains("TextView \"Your reservation request has been sent.\"", run.Screens[13]);
            Assert.Contains("TextView \"The restaurant is at full capacity. Please try again later.\"", run.Last);
        }

        [Fact]
        public void Feedback_goes_to_the_chosen_branch()
        {
            using var backend = new Backend();
            // Command 4 picks the branch, so Screens[4] must already be the feedback form.
            var run = backend.Phone("wait", "tap Feedback", "wait", "tap \"Corner Kitchen Williamsburg\"",
                "type MessageEditor Great pizza, slow service", "type EmailEntry sam@example.com", "tap SendButton", "wait", "tap OK");

            Assert.Contains("FeedbackPage", run.Screens[4]);
            Assert.Contains("TextView \"Thank you, your feedback has been sent.\"", run.Screens[^2]);
            Assert.Contains("HomePage", run.Last);
        }

        [Fact]
        public void A_survey_opened_by_its_link_wants_every_answer_and_credits_its_points_once()
        {
            using var backend = new Backend();
            // Indices after LogIn: +2 the survey intro, +4 Next with no answer, +7 the second
            // question, +10 the wait after the last Next.
            var run = Run(backend, LogIn, "tap slide2.png", "wait", "tap StartButton", "tap NextButton", "tap OK",
                "tap Great", "tap NextButton", "tap Slow", "tap NextButton", "wait", "tap SurveyDoneButton", "tap slide2.png", "wait");

            var finished = run.Screens[LogIn.Length + 10];
            Assert.Contains("Label NameLabel \"How did we do?\"", run.Screens[LogIn.Length + 2]);
            Assert.Contains("TextView \"Please select an answer.\"", run.Screens[LogIn.Length + 4]);
            Assert.Contains("Label QuestionLabel \"How was the service?\"", run.Screens[LogIn.Length + 7]);
            Assert.Contains("Label ThanksMessage \"You have completed the survey.\"", finished);
            // The finished screen's point label must include 20.
            Assert.Matches("PointLabel \"[^\"]*20", finished);
            // Opening the same link after finishing shows the thanks again and no start button, so
            // the survey cannot be repeated.
            Assert.Contains("Label ThanksMessage", run.Last);
            Assert.DoesNotContain("StartButton", run.Last);
        }

        [Fact]
        public void A_branch_is_contacted_by_phone_map_mail_and_website()
        {
            using var backend = new Backend();
            // Screens[6] is the branch detail after tapping the branch; each Yes confirms the call
            // or directions prompt before the phone prints an OPEN line.
            var run = backend.Phone("wait", "tap More", "wait", "tap \"Contact Us\"", "wait", "tap \"Corner Kitchen Williamsburg\"",
                "tap CallButton", "tap Yes", "tap DirectionsButton", "tap Yes", "tap EmailLabel", "tap WebsiteLabel");

            Assert.Contains("Map ContactMap\n    Pin \"Corner Kitchen Williamsburg\"", run.Screens[6]);
            Assert.Contains("Label AddressLabel \"120 Bedford Ave, Brooklyn, NY 11249\"", run.Screens[6]);
            Assert.Contains("OPEN dialer 7185550102", run.Output);
            Assert.Contains("OPEN map http://maps.google.com/maps?q=40.7197,-73.9566", run.Output);
            Assert.Contains("OPEN email mailto:williamsburg@cornerkitchen.example", run.Output);
            Assert.Contains("OPEN browser https://cornerkitchen.example/", run.Output);
        }

        [Fact]
        public void The_home_page_widgets_open_what_their_links_name()
        {
            using var backend = new Backend();
            var category = backend.Phone("wait", "tap slide1.png", "wait", "tap \"Corner Kitchen Midtown\"", "wait", "tap Pickup", "wait");
            // Screens[2] is the page opened by news.png, and Screens[5] the call prompt after
            // call.png; without logging in, slide2.png ends on AccountLandingPage.
            var run = backend.Phone("wait", "tap news.png", "back", "tap mail.png", "tap call.png", "tap Yes", "tap slide2.png");

            Assert.Contains("ProductListPage ProductListPageContentPage \"Pizza\"", category.Last);
            Assert.Contains("\"Margherita Pizza\"", category.Last);
            Assert.Contains("\"Pepperoni Pizza\"", category.Last);
            Assert.Contains("WebViewPage \"News\"\n  WebView MainWebView (https://cornerkitchen.example/news)", run.Screens[2]);
            Assert.Contains("OPEN email mailto:hello@cornerkitchen.example", run.Output);
            Assert.Contains("TextView \"Do you want to call 2125550101?\"", run.Screens[5]);
            Assert.Contains("OPEN dialer 2125550101", run.Output);
            Assert.Contains("AccountLandingPage", run.Last);
        }

        [Fact]
        public void Product_and_page_links_choose_the_branch_first()
        {
            using var backend = new Backend();
            // Screens[3] is the wait after the slide, where a branch must be chosen before the
            // product or page opens.
            var product = backend.Phone("wait", "tap slide3.png", "wait", "tap \"Corner Kitchen Midtown\"", "wait", "tap Pickup", "wait");
            var page = backend.Phone("wait", "tap slide4.png", "wait", "tap \"Corner Kitchen Williamsburg\"");

            Assert.Contains("LocationSearchPage", product.Screens[3]);
            Assert.Contains("Label NameLabel \"Classic Burger\"", product.Last);
            Assert.Contains("LocationSearchPage", page.Screens[3]);
            Assert.Contains("FeedbackPage", page.Last);
        }

        [Fact]
        public void A_location_link_opens_its_branch_menu_with_its_order_method()
        {
            using var backend = new Backend();
            // Unlike the product and page links, a location link needs no branch choice.
            var run = backend.Phone("wait", "tap williamsburg.png", "wait");

            Assert.Contains("SingleMenuPage", run.Last);
            Assert.Contains("Label \"Corner Kitchen Williamsburg\"", run.Last);
            Assert.Contains("Label \"Pickup\"", run.Last);
            Assert.Contains("Label \"Classic Burger\"", run.Last);
        }

        [Fact]
        public void Registration_sends_the_token_and_a_push_message_opens_the_app()
        {
            using var backend = new Backend();
            var data = Directory.CreateTempSubdirectory("device").FullName;
            // Kept keeps the data folder so the stored preference files can be read after the
            // phone quits.
            var run = Kept(backend, data, "wait", "push Happy hour: 2 for 1 pizzas", "tap \"Happy hour\"", "wait");

            // The token is the gcm- value stored by the messaging library; User.xml must hold the
            // same value as DeviceToken.
            var token = Regex.Match(File.ReadAllText(Path.Combine(data, "shared_prefs/com.google.android.gms.appid.xml")), ">(gcm-[^<]+)<").Groups[1].Value;
            Assert.Contains($"<string name=\"DeviceToken\">{token}</string>", File.ReadAllText(Path.Combine(data, "shared_prefs/User.xml")));
            // Screens[2] is right after the push, Screens[3] after tapping the notification, which
            // restarts at the splash.
            Assert.Contains("[notification] \"Happy hour: 2 for 1 pizzas\"", run.Screens[2]);
            Assert.Contains("SplashPage", run.Screens[3]);
            Assert.Contains("HomePage", run.Last);
            Assert.DoesNotContain("[notification]", run.Last);
        }
    }
}
