/*
 * Queues home-screen journeys in a Script and replays them in one run against a fresh Backend,
 * then checks the printed screens and the phone's output lines. Each Do or helper call returns an
 * index into the transcript's Screens, taken while queuing and read only after Run. The Script's
 * Run replaces the inherited one so phone settings, such as a time zone, can be passed when the
 * phone is opened.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xunit;

namespace Magnet.Mobile.Tests
{
    /// <summary>The native home screen's jobs: reservation, feedback, contact and the More screen.</summary>
    public class NativeHomeTests
    {
        /// <summary>
        /// A shared tap command that picks the Williamsburg branch from a branch list, used by
        /// every test here.
        /// </summary>
        const string Williamsburg = "tap \"Corner Kitchen Williamsburg\"";

        sealed class Script : PhoneScript
        {
            /// <summary>Jane logs in through the account screen that the tapped home entry opens for a guest.</summary>
            public int Login(string entry) => Do("wait", $"tap \"{entry}\"", "wait", "tap \"Log in\"", "wait",
                "type LoginEmailEditText jane@example.com", "type LoginPasswordEditText secret1", "tap LoginLoginButton", "wait");

            /// <summary>A reservation at Williamsburg for tomorrow at 00:00, then Save.</summary>
            public int Reserve(int people, string phone) => Do("tap Reservation", "wait", Williamsburg, "wait",
                "tap ReservationDateButton", $"type DatePicker {DateTime.Today.AddDays(1):yyyy-MM-dd}", "tap OK",
                "tap ReservationTimeButton", "type TimePicker 00:00", "tap OK", $"pick ReservationNumberOfPeopleSpinner {people}",
                $"type ReservationPhoneEditText {phone}", "tap ReservationSaveButton", "wait");

            /// <summary>
            /// Hides the inherited Run so settings can reach OpenNative; every queued command is
            /// sent in order and the phone is disposed when the method ends.
            /// </summary>
            public new Transcript Run(Backend backend, Dictionary<string, string> settings = null)
            {
                using var phone = NativeTests.OpenNative(backend, settings);
                foreach (var command in Commands)
                    phone.Send(command);
                return phone.Quit();
            }
        }

        /// <summary>Tomorrow at 00:00 on a phone west of UTC: a day early it would be in the past. Williamsburg seats 12.</summary>
        [Fact]
        public void A_signed_in_reservation_needs_a_phone_and_is_sent_for_the_branch_day_and_party_until_the_branch_is_full()
        {
            using var backend = new Backend();
            var script = new Script();
            // Six steps back from the end of Login is the screen the Reservation entry opened
            // before Log in was tapped, which must be the guest's account landing screen.
            var guest = script.Login("Reservation") - 6;
            // Saving with an empty phone must fail first; the party of 12 then fills Williamsburg,
            // so the later one-person reservation is refused for capacity, read from the last
            // screen.
            var noPhone = script.Reserve(12, "");
            script.Do("tap OK", "type ReservationPhoneEditText 2125550123", "type ReservationNoteEditText Window table");
            var sent = script.Do("tap ReservationSaveButton", "wait");
            var home = script.Do("tap OK", "wait");
            var account = script.Do("tap More", "wait", "tap \"My Account\"", "wait");
            script.Do("back", "back");
            script.Reserve(1, "2125550124");
            // With TZ set west of UTC, the sent screen must still show tomorrow's date, not a day
            // shifted.
            var run = script.Run(backend, new Dictionary<string, string> { ["TZ"] = "America/New_York" });

            // Formats with an English culture so the expected date text does not depend on the
            // test machine's culture.
            var tomorrow = DateTime.Today.AddDays(1).ToString("dddd, d MMMM yyyy", new CultureInfo("en"));
            Assert.Contains("== AccountLandingScreen ==", run.Screens[guest]);
            Assert.Contains("TextView \"Phone is required.\"", run.Screens[noPhone]);
            Assert.Contains($"Button ReservationDateButton \"{tomorrow}\"", run.Screens[sent]);
            Assert.Contains("TextView \"Your reservation request has been sent.\"", run.Screens[sent]);
            Assert.Contains("TextView SliderHomeCustomerFullNameTextView \"Welcome, Jane Doe\"", run.Screens[home]);
            Assert.Contains("TextView AccountSummaryEmailTextView \"jane@example.com\"", run.Screens[account]);
            Assert.Contains("TextView \"The restaurant is at full capacity. Please try again later.\"", run.Last);
        }

        [Fact]
        public void Feedback_from_the_more_screen_needs_a_message_and_a_valid_e_mail_is_sent_for_the_chosen_branch_and_leaves_only_home()
        {
            using var backend = new Backend();
            var script = new Script();
            // Opening the account without logging in must land on the guest screen, as no session
            // exists in this run.
            var account = script.Do("wait", "tap More", "wait", "tap \"My Account\"", "wait");
            var form = script.Do("back", "tap Feedback", "wait", Williamsburg, "wait");
            // Ratings alone are not enough: sending without a message is refused, and the address
            // sam@example is refused too.
            var noMessage = script.Do("pick FeedbackScreenTasteRatingBar 5", "pick FeedbackScreenSpeedRatingBar 2", "tap Send");
            var badEmail = script.Do("tap OK", "type FeedbackScreenMessageEditText Great pizza, slow service",
                "type FeedbackScreenEmailEditText sam@example", "tap Send");
            var sent = script.Do("tap OK", "type FeedbackScreenEmailEditText sam@example.com", "tap Send", "wait");
            var home = script.Do("tap OK", "wait");
            // One back from home leaves the app, showing that sending feedback left only home
            // behind it.
            script.Do("back");
            var run = script.Run(backend);

            Assert.Contains("== AccountLandingScreen ==", run.Screens[account]);
            Assert.Contains("== FeedbackScreen ==", run.Screens[form]);
            Assert.Contains("TextView \"Feedback is required.\"", run.Screens[noMessage]);
            Assert.Contains("TextView \"Please enter a valid e-mail address.\"", run.Screens[badEmail]);
            Assert.Contains("TextView \"Thank you, your feedback has been sent.\"", run.Screens[sent]);
            Assert.Contains("== SliderHomeScreen ==", run.Screens[home]);
            Assert.Contains("(home screen: the app is not running)", run.Last);
        }

        [Fact]
        public void A_branch_is_contacted_from_the_bottom_navigation_by_its_marker_phone_directions_mail_and_website()
        {
            using var backend = new Backend();
            var script = new Script();
            var contact = script.Do("wait", "tap \"Contact Us\"", "wait", Williamsburg, "wait");
            // The call and directions buttons each ask for confirmation, answered Yes; the mail
            // and website links open directly, and each opening is checked as an OPEN line in the
            // output.
            script.Do("tap ContactCallButton", "tap Yes", "tap ContactDirectionsButton", "tap Yes", "tap ContactEmailTextView", "tap ContactWebsiteTextView");
            var run = script.Run(backend);

            Assert.Contains("Marker \"Corner Kitchen Williamsburg\" (40.7197,-73.9566)", run.Screens[contact]);
            Assert.Contains("TextView ContactAddressTextView \"120 Bedford Ave, Brooklyn, NY 11249\"", run.Screens[contact]);
            Assert.Contains("OPEN dialer 7185550102", run.Output);
            Assert.Contains("OPEN map http://maps.google.com/maps?q=40.7197,-73.9566&z=12", run.Output);
            Assert.Contains("OPEN email mailto:williamsburg@cornerkitchen.example", run.Output);
            Assert.Contains("OPEN browser https://cornerkitchen.example/", run.Output);
        }
    }
}
