/*
 * Runs the native build of the app through its account flows: registration with activation, login
 * and logout, lost and changed passwords, profile updates, delivery addresses and the loyalty
 * code. Each test records steps in a NativeScript and keeps the index each Do returns. RunNative
 * then replays the steps on a phone from NativeTests.OpenNative, and the test asserts on the
 * Screens at those indices. Native screens appear in the screen text as == Name ==, which the
 * assertions use to tell where the app ended up. The profile test also reads the stored profile
 * directly through AccountTests.Post.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Magnet.Mobile.Tests
{
    /// <summary>The native version's account, addresses and loyalty code, run from SplashScreen against the backend stand-in.</summary>
    public class NativeAccountTests
    {
        /// <summary>A native phone's commands, written in steps; each step tells the index of the screen after it.</summary>
        sealed class NativeScript : PhoneScript
        {
            /// <summary>
            /// Opens the native phone with the optional settings, replays every recorded command in
            /// order and returns Quit's transcript; the using closes the phone afterwards.
            /// </summary>
            public Transcript RunNative(Backend backend, Dictionary<string, string> settings = null)
            {
                using var phone = NativeTests.OpenNative(backend, settings);
                Commands.ForEach(phone.Send);
                return phone.Quit();
            }
        }

        /// <summary>From the start through the More screen's account row to the login of the seed's customer Jane (back on More).</summary>
        static readonly string[] LogInJane =
        {
            "wait", "tap More", "wait", "tap \"My Account\"", "wait", "tap AccountLandingLoginButton", "wait",
            "type LoginEmailEditText jane@example.com", "type LoginPasswordEditText secret1", "tap LoginLoginButton", "wait",
        };

        /// <summary>The build of company 1003, whose new accounts wait for the code e-mailed to them.</summary>
        static readonly Dictionary<string, string> Mail = new Dictionary<string, string> { ["DEVICE_ASSETS"] = "stubs/AndroidDevice/assets/mail" };

        [Fact]
        public void Registering_asks_for_the_name_then_activates_the_account_with_the_e_mailed_code_and_logs_in()
        {
            using var backend = new Backend();
            var s = new NativeScript();
            s.Do("wait", "tap More", "wait", "tap \"My Account\"", "wait", "tap AccountLandingRegisterButton", "wait");
            // Submitting the empty form fails first on the full name.
            int empty = s.Do("tap RegisterRegisterButton");
            s.Do("tap OK", "type RegisterFullNameEditText John Smith", "type RegisterEmailEditText john@example.com",
                "type RegisterPasswordEditText pw1234", "tap RegisterRegisterButton", "wait", "type ActivationScreenActivationCodeEditText 9999");
            // A code the backend rejects leaves the activation screen up with its error.
            int wrongCode = s.Do("tap ActivationScreenActivateButton", "wait");
            // The test expects the mail build to accept 1234 as the activation code.
            int activated = s.Do("tap OK", "type ActivationScreenActivationCodeEditText 1234", "tap ActivationScreenActivateButton", "wait");
            // OK after activation lands on the More screen, already signed in as the new account.
            int more = s.Do("tap OK", "wait");
            s.Do("tap \"My Account\"", "wait");
            // Mail selects the build whose new accounts need the activation code.
            var run = s.RunNative(backend, Mail);

            Assert.Contains("Full Name is required.", run.Screens[empty]);
            Assert.Contains("== ActivationScreen ==", run.Screens[wrongCode]);
            Assert.Contains("The activation code is not valid.", run.Screens[wrongCode]);
            Assert.Contains("Your account has been activated.", run.Screens[activated]);
            Assert.Contains("== MoreScreen ==", run.Screens[more]);
            Assert.Contains("AccountSummaryFullNameTextView \"John Smith\"", run.Last);
            Assert.Contains("AccountSummaryEmailTextView \"john@example.com\"", run.Last);
        }

        [Fact]
        public void Logging_in_refuses_a_wrong_password_shows_the_points_and_logging_out_asks_first()
        {
            using var backend = new Backend();
            var s = new NativeScript();
            // Take(8) keeps LogInJane up to the typed e-mail and leaves out the password and the
            // submit, so a wrong password goes in instead.
            s.Do(LogInJane.Take(8).ToArray());
            int wrong = s.Do("type LoginPasswordEditText wrong", "tap LoginLoginButton", "wait");
            s.Do("tap OK", "type LoginPasswordEditText secret1", "tap LoginLoginButton", "wait");
            int summary = s.Do("tap \"My Account\"", "wait");
            // Logout first shows a confirmation; after Yes, My Account opens the landing screen.
            int confirm = s.Do("tap AccountSummaryLogoutButton");
            s.Do("tap Yes", "wait", "tap \"My Account\"", "wait");
            var run = s.RunNative(backend);

            Assert.Contains("The e-mail address or password is incorrect.", run.Screens[wrong]);
            Assert.Contains("AccountSummaryFullNameTextView \"Jane Doe\"", run.Screens[summary]);
            Assert.Contains("AccountSummaryPointTextView \"150.00\"", run.Screens[summary]);
            Assert.Contains("Are you sure you want to log out?", run.Screens[confirm]);
            Assert.Contains("== AccountLandingScreen ==", run.Last);
        }

        [Fact]
        public void A_lost_password_is_reset_with_the_e_mailed_code_when_both_passwords_match_and_the_new_one_logs_in()
        {
            using var backend = new Backend();
            var s = new NativeScript();
            s.Do("wait", "tap More", "wait", "tap \"My Account\"", "wait", "tap AccountLandingLoginButton", "wait", "tap LoginLostPasswordTextView", "wait",
                "type LostPasswordEmailEditText jane@example.com", "tap LostPasswordRequestButton", "wait",
                "type ResetPasswordActivationCodeEditText 1234", "type ResetPasswordPasswordEditText newpass", "type ResetPasswordConfirmPasswordEditText other");
            // The two new passwords differ, and the reset is refused with the mismatch message.
            int mismatch = s.Do("tap ResetPasswordResetButton");
            int changed = s.Do("tap OK", "type ResetPasswordConfirmPasswordEditText newpass", "tap ResetPasswordResetButton", "wait");
            // After the change the app is back on the landing screen, not signed in; logging in
            // with the new password then reaches the summary.
            int landing = s.Do("tap OK", "wait");
            s.Do("tap AccountLandingLoginButton", "wait", "type LoginEmailEditText jane@example.com", "type LoginPasswordEditText newpass",
                "tap LoginLoginButton", "wait", "tap \"My Account\"", "wait");
            var run = s.RunNative(backend);

            Assert.Contains("The passwords do not match.", run.Screens[mismatch]);
            Assert.Contains("Your password has been changed.", run.Screens[changed]);
            Assert.Contains("== AccountLandingScreen ==", run.Screens[landing]);
            Assert.Contains("AccountSummaryFullNameTextView \"Jane Doe\"", run.Last);
        }

        [Fact]
        public void The_profile_is_updated_keeping_its_consents_and_the_password_changed_after_the_empty_name_the_mismatch_and_the_wrong_password_are_refused()
        {
            using var backend = new Backend();
            var s = new NativeScript();
            s.Do(LogInJane);
            // Typing no text empties the full-name field, so the next update fails.
            s.Do("tap \"My Account\"", "wait", "tap AccountSummaryUpdateProfileButton", "wait", "type UpdateProfileFullNameEditText");
            int empty = s.Do("tap UpdateProfileUpdateButton");
            s.Do("tap OK", "type UpdateProfileFullNameEditText Jane Roe", "type UpdateProfileMobileEditText 2125550177", "tap UpdateProfileUpdateButton", "wait");
            int updated = s.Do("tap OK", "wait");
            s.Do("tap AccountSummaryChangePasswordButton", "wait", "type ChangePasswordPasswordEditText wrong",
                "type ChangePasswordNewPasswordEditText abc123", "type ChangePasswordConfirmNewPasswordEditText abc124");
            // The mismatch is reported while the current password is still wrong, so the wrong
            // current password only surfaces once the new ones match.
            int mismatch = s.Do("tap ChangePasswordChangeButton");
            int wrong = s.Do("tap OK", "type ChangePasswordConfirmNewPasswordEditText abc123", "tap ChangePasswordChangeButton", "wait");
            s.Do("tap OK", "type ChangePasswordPasswordEditText secret1", "tap ChangePasswordChangeButton", "wait", "tap OK", "wait",
                "tap AccountSummaryLogoutButton", "tap Yes", "wait", "tap \"My Account\"", "wait", "tap AccountLandingLoginButton", "wait",
                "type LoginEmailEditText jane@example.com", "type LoginPasswordEditText abc123", "tap LoginLoginButton", "wait", "tap \"My Account\"", "wait");
            var run = s.RunNative(backend);

            Assert.Contains("Full Name is required.", run.Screens[empty]);
            Assert.Contains("AccountSummaryFullNameTextView \"Jane Roe\"", run.Screens[updated]);
            Assert.Contains("AccountSummaryMobileTextView \"2125550177\"", run.Screens[updated]);
            Assert.Contains("The passwords do not match.", run.Screens[mismatch]);
            Assert.Contains("The e-mail address or password is incorrect.", run.Screens[wrong]);
            Assert.Contains("== AccountSummaryScreen ==", run.Last);
            Assert.Contains("AccountSummaryFullNameTextView \"Jane Roe\"", run.Last);
            // Logs in through the backend with the new password and reads the stored profile. The
            // e-mail marketing consent is still true after the app's profile update.
            var profile = AccountTests.Post(backend, "Account/Login", "companyID=1001&email=jane@example.com&password=abc123").GetProperty("Profile");
            Assert.True(profile.GetProperty("IsEmailMarketingAllowed").GetBoolean());
        }

        [Fact]
        public void A_delivery_address_is_picked_for_checkout_after_one_is_deleted_and_one_added_from_the_lists()
        {
            using var backend = new Backend();
            var s = new NativeScript();
            s.Do(LogInJane);
            // Goes back from More to the start, builds a delivery cart at a branch and checks out,
            // which opens the address list.
            s.Do("back", "wait", "tap \"ORDER NOW\"", "wait", "tap \"Corner Kitchen Midtown\"", "wait", "tap Delivery", "wait", "tap Pizza", "wait",
                "tap \"Pepperoni Pizza\"", "wait", "tap \"Add to Cart\"", "wait", "tap 1", "wait", "tap CartScreenCheckOutButton", "wait");
            // Work lies outside the delivery area. After OK, holding the same entry offers Remove.
            int outside = s.Do("tap Work");
            s.Do("tap OK", "hold Work");
            // deleted is the address list after removal, which no longer shows the removed entry's
            // district.
            int deleted = s.Do("tap Remove", "wait");
            s.Do("tap AddressScreenAddAddressButton", "wait");
            // Saving the empty form fails first on the address type.
            int noType = s.Do("tap AddAddressScreenSaveButton");
            // State, city and district each come from their own list, in that order, before postal
            // code and phone are typed.
            s.Do("tap OK", "tap AddAddressScreenAddressTypeButton", "wait", "tap Campus", "wait", "type AddAddressScreenStreet1EditText 1 Main St",
                "tap AddAddressScreenStateProvinceIDButton", "wait", "tap \"New York\"", "wait", "tap AddAddressScreenCityTownIDButton", "wait",
                "tap Manhattan", "wait", "tap AddAddressScreenDistrictIDButton", "wait", "tap Chelsea", "wait",
                "type AddAddressScreenPostalCodeEditText 10011", "type AddAddressScreenPhoneEditText 2125550123", "tap AddAddressScreenSaveButton", "wait");
            int list = s.Do("tap OK", "wait");
            // Tapping the new Campus address picks it for checkout, which then shows its delivery
            // fee.
            s.Do("tap Campus", "wait");
            var run = s.RunNative(backend);

            Assert.Contains("This address is out of the delivery area.", run.Screens[outside]);
            Assert.DoesNotContain("Park Slope", run.Screens[deleted]);
            Assert.Contains("Address Type is required.", run.Screens[noType]);
            Assert.Contains("== AddressScreen ==", run.Screens[list]);
            Assert.Contains("AddressCellAddressTypeTextView \"Home\"", run.Screens[list]);
            Assert.Contains("AddressCellStateProvinceCityTownDistrictTextView \"Chelsea Manhattan New York 10011\"", run.Screens[list]);
            Assert.Contains("== CheckoutScreen ==", run.Last);
            Assert.Contains("CheckoutScreenDeliveryFeeTextView \"$3.50\"", run.Last);
        }

        [Fact]
        public void The_account_forms_refuse_a_malformed_e_mail_and_the_backend_an_unknown_one_at_the_lost_password_and_a_taken_one_at_register()
        {
            using var backend = new Backend();
            var s = new NativeScript();
            s.Do("wait", "tap More", "wait", "tap \"My Account\"", "wait", "tap AccountLandingLoginButton", "wait",
                "type LoginEmailEditText jane@", "type LoginPasswordEditText secret1");
            // An address with nothing after the at sign is refused by the form's e-mail check.
            int malformed = s.Do("tap LoginLoginButton");
            s.Do("tap OK", "tap LoginLostPasswordTextView", "wait", "type LostPasswordEmailEditText nobody@example.com");
            // A well-formed address the backend does not know keeps the lost-password screen up
            // with its error.
            int unknown = s.Do("tap LostPasswordRequestButton", "wait");
            // Two backs return to the landing screen, and registration then uses the seeded
            // customer's e-mail, which is already taken.
            s.Do("tap OK", "back", "back", "wait", "tap AccountLandingRegisterButton", "wait", "type RegisterFullNameEditText John Smith",
                "type RegisterEmailEditText jane@example.com", "type RegisterPasswordEditText pw1234", "tap RegisterRegisterButton", "wait");
            var run = s.RunNative(backend);

            Assert.Contains("Please enter a valid e-mail address.", run.Screens[malformed]);
            Assert.Contains("== LostPasswordScreen ==", run.Screens[unknown]);
            Assert.Contains("The e-mail address is not valid.", run.Screens[unknown]);
            Assert.Contains("== RegisterScreen ==", run.Last);
            Assert.Contains("This e-mail address is already registered.", run.Last);
        }

        [Fact]
        public void The_address_form_asks_for_its_fields_in_screen_order_and_a_new_state_clears_the_city_and_district()
        {
            using var backend = new Backend();
            var s = new NativeScript();
            s.Do(LogInJane);
            s.Do("tap \"My Account\"", "wait", "tap AccountSummaryAddressButton", "wait", "tap AddressScreenAddAddressButton", "wait",
                "tap AddAddressScreenAddressTypeButton", "wait", "tap Campus", "wait");
            // With only the type set, saving asks for the street; once the street is in, it asks
            // for the state, so the errors follow screen order.
            int noStreet = s.Do("tap AddAddressScreenSaveButton");
            s.Do("tap OK", "type AddAddressScreenStreet1EditText 1 Main St");
            int noState = s.Do("tap AddAddressScreenSaveButton");
            s.Do("tap OK", "tap AddAddressScreenStateProvinceIDButton", "wait", "tap \"New York\"", "wait", "tap AddAddressScreenCityTownIDButton", "wait",
                "tap Manhattan", "wait", "tap AddAddressScreenDistrictIDButton", "wait", "tap Chelsea", "wait");
            // Picking a state again resets city and district to their placeholder texts.
            int picked = s.Do("tap AddAddressScreenStateProvinceIDButton", "wait", "tap \"New York\"", "wait");
            // Saving then stops at the city, which the new state cleared.
            s.Do("tap AddAddressScreenSaveButton");
            var run = s.RunNative(backend);

            Assert.Contains("Street Address is required.", run.Screens[noStreet]);
            Assert.Contains("State / Province is required.", run.Screens[noState]);
            Assert.Contains("AddAddressScreenCityTownIDButton \"City / Town\"", run.Screens[picked]);
            Assert.Contains("AddAddressScreenDistrictIDButton \"District\"", run.Screens[picked]);
            Assert.Contains("City / Town is required.", run.Last);
        }

        [Fact]
        public void The_loyalty_code_asks_for_the_login_first_then_shows_the_customer_code_as_a_QR_code()
        {
            using var backend = new Backend();
            var s = new NativeScript();
            // With no session, QR Code leads to the account landing screen instead of the code.
            int landing = s.Do("wait", "tap \"QR Code\"", "wait");
            s.Do("tap AccountLandingLoginButton", "wait", "type LoginEmailEditText jane@example.com", "type LoginPasswordEditText secret1",
                "tap LoginLoginButton", "wait", "tap \"QR Code\"", "wait");
            var run = s.RunNative(backend);

            Assert.Contains("== AccountLandingScreen ==", run.Screens[landing]);
            Assert.Contains("== GenerateCodesScreen ==", run.Last);
            // After login the code shows as a 600x600 bitmap, and the text view holds exactly
            // twelve digits.
            Assert.Contains("GenerateCodeScreenCodeImageView (bitmap 600x600)", run.Last);
            Assert.Matches(new Regex("GenerateCodeScreenCodeTextView \"\\d{12}\""), run.Last);
        }
    }
}
