using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using Xunit;

namespace Magnet.Mobile.Tests
{
    /// <summary>The account, its addresses and the loyalty code, run on the phone against the backend stand-in.</summary>
    public class AccountTests
    {
        /// <summary>From the start to the account page of the seed's customer Jane.</summary>
        static readonly string[] AsJane =
        {
            "wait", "tap More", "wait", "tap \"My Account\"", "wait", "tap LoginButton",
            "type EmailEntry jane@example.com", "type PasswordEntry secret1", "tap LoginButton", "wait", "tap \"My Account\"", "wait",
        };

        /// <summary>The phone of a company in Saudi Arabia (country "sa"), whose account starts with the mobile number.</summary>
        static readonly Dictionary<string, string> Sa = new Dictionary<string, string> { ["DEVICE_ASSETS"] = "stubs/AndroidDevice/assets/sa" };

        /// <summary>From the start to the account page of company 1002's customer Omar, logged in by his mobile.</summary>
        static readonly string[] AsOmar =
        {
            "wait", "tap More", "wait", "tap \"My Account\"", "wait", "type MobileEntry 501234567", "tap NextButton", "wait",
            "type VerificationCodeEntry 1234", "tap VerifyButton", "wait", "tap \"My Account\"", "wait",
        };

        /// <summary>
        /// Appends steps to a shared opening such as AsJane, so an index like Screens[AsJane.Length
        /// + 2] counts from the first added step: with AsJane's 12 steps, that is the screen after
        /// "tap AddressButton" and "wait".
        /// </summary>
        static string[] Then(string[] start, params string[] more) => start.Concat(more).ToArray();

        [Fact]
        public void Registering_with_the_policies_accepted_logs_in_and_keeps_the_marketing_choices()
        {
            // Disposing the backend at the end of the test keeps each test's data and port its
            // own.
            using var backend = new Backend();
            // BirthDatePicker takes the ISO date 1995-05-01, and only the e-mail marketing row is
            // tapped, so the SMS flag must stay off.
            var run = backend.Phone("wait", "tap More", "wait", "tap \"My Account\"", "wait", "tap RegisterButton",
                "type FullNameEntry John Smith", "type MobileEntry 2125550111", "type EmailEntry john+food@example.com", "type PasswordEntry pw1234",
                "type BirthDatePicker 1995-05-01", "tap TermsCheckBox", "tap PrivacyCheckBox", "tap EmailMarketingStackLayout",
                "tap RegisterButton", "wait", "tap OK", "tap \"My Account\"", "wait");

            // Counting back from the end, ^4 is the screen after the "wait" that follows
            // RegisterButton, while the activation alert is still up; "tap OK" then closes it.
            Assert.Contains("Your account has been activated.", run.Screens[^4]);
            Assert.Contains("Label FullNameLabel \"John Smith\"", run.Last);
            // BirtDateLabel is spelled as the page names it, and shows the picked date in
            // month/day/year form.
            Assert.Contains("Label BirtDateLabel \"5/1/1995\"", run.Last);
            // The plus sign is written as %2B because in form encoding a bare + decodes to a space
            // and would name another e-mail address.
            var profile = Post(backend, "Account/Login", "companyID=1001&email=john%2Bfood@example.com&password=pw1234").GetProperty("Profile");
            Assert.True(profile.GetProperty("IsEmailMarketingAllowed").GetBoolean());
            Assert.False(profile.GetProperty("IsSmsMarketingAllowed").GetBoolean());

            // company 1003's new accounts wait for the e-mailed code: the page tells so and closes
            var waiting = backend.Phone(null, new Dictionary<string, string> { ["DEVICE_ASSETS"] = "stubs/AndroidDevice/assets/mail" },
                "wait", "tap More", "wait", "tap \"My Account\"", "wait", "tap RegisterButton", "type FullNameEntry John Smith", "type MobileEntry 2125550111",
                "type EmailEntry john@example.com", "type PasswordEntry pw1234", "tap TermsCheckBox", "tap PrivacyCheckBox", "tap RegisterButton", "wait", "tap OK");
            // Screens[^2] follows the "wait" and still shows the alert; the last screen follows
            // "tap OK", when the page has closed.
            Assert.Contains("TextView \"Enter the code we sent to your e-mail address.\"", waiting.Screens[^2]);
            Assert.DoesNotContain("RegisterPage", waiting.Last);
        }

        [Fact]
        public void Logging_in_shows_the_account_and_logging_out_forgets_it()
        {
            using var backend = new Backend();
            // After logging out, the account is reopened to show that the session was forgotten.
            var run = backend.Phone(Then(AsJane, "tap LogoutButton", "tap Yes", "wait", "tap \"My Account\"", "wait"));

            // Screens[AsJane.Length] is the screen after every AsJane step, the account page
            // before the logout steps.
            Assert.Contains("Label FullNameLabel \"Jane Doe\"", run.Screens[AsJane.Length]);
            Assert.Contains("Label PointsLabel \"150.00\"", run.Screens[AsJane.Length]);
            Assert.Contains("AccountLandingPage", run.Last);
        }

        [Fact]
        public void A_lost_password_is_replaced_with_the_code_sent_by_email()
        {
            using var backend = new Backend();
            // The reset code 1234 is the one the backend accepts; the wrong-code test below shows
            // 9999 being refused.
            var run = backend.Phone("wait", "tap More", "wait", "tap \"My Account\"", "wait", "tap LoginButton", "tap LostPasswordTitleLabel",
                "type EmailEntry jane@example.com", "tap RequestButton", "wait",
                "type ActivationCodeEntry 1234", "type PasswordEntry newpass", "type ConfirmPasswordEntry newpass", "tap ResetButton", "wait", "tap OK",
                "tap LoginButton", "type EmailEntry jane@example.com", "type PasswordEntry newpass", "tap LoginButton", "wait", "tap \"My Account\"", "wait");

            // ^9 is the screen after the "wait" that follows ResetButton, where the confirmation
            // alert is shown.
            Assert.Contains("Your password has been changed.", run.Screens[^9]);
            Assert.Contains("Label FullNameLabel \"Jane Doe\"", run.Last);
        }

        [Fact]
        public void In_a_company_of_country_sa_the_account_logs_in_by_mobile_with_the_sms_code()
        {
            using var backend = new Backend();
            // Passing Sa as the device settings loads the Saudi assets, so My Account opens the
            // mobile start page instead of the e-mail login.
            var run = backend.Phone(null, Sa, AsOmar);

            // Screens[4] follows "tap \"My Account\"", and Screens[8] follows the "wait" after
            // NextButton, when the code has been sent.
            Assert.Contains("StartMobilePage", run.Screens[4]);
            Assert.Contains("VerifyMobilePage", run.Screens[8]);
            Assert.Contains("Label FullNameLabel \"Omar Ali\"", run.Last);
            Assert.Contains("Label CountryPhoneCodeLabel \"+966\"", run.Last);
        }

        [Fact]
        public void The_profile_is_updated_the_password_changed_and_the_account_deleted()
        {
            using var backend = new Backend();
            // The steps update the profile, change the password from secret1 to secret2, then tick
            // the confirmation row and delete the account.
            var run = backend.Phone(Then(AsJane,
                "tap UpdateProfileButton", "wait", "type FullNameEntry Jane Q Doe", "type MobileEntry 2125550177", "tap UpdateButton", "wait", "tap OK", "wait",
                "tap ChangePasswordButton", "type PasswordEntry secret1", "type NewPasswordEntry secret2", "type ConfirmNewPasswordEntry secret2",
                "tap ChangeButton", "wait", "tap OK", "wait",
                "tap DeleteAccountButton", "tap ConfirmDeleteAccountStackLayout", "tap DeleteAccountButton", "wait"));

            // AsJane.Length + 8 is the screen after the "wait" that follows the update alert's OK,
            // when the account page shows the new values.
            Assert.Contains("Label FullNameLabel \"Jane Q Doe\"", run.Screens[AsJane.Length + 8]);
            Assert.Contains("Label MobileLabel \"2125550177\"", run.Screens[AsJane.Length + 8]);
            // AsJane.Length + 14 follows the "wait" after ChangeButton, while the success alert is
            // still up.
            Assert.Contains("Your password has been changed.", run.Screens[AsJane.Length + 14]);
            Assert.StartsWith("== MainActivity ==\nHomePage", run.Last);
            // Even the new password secret2 no longer logs in: the backend answers the deleted
            // account with error code 20.
            Assert.Equal(20, Post(backend, "Account/Login", "companyID=1001&email=jane@example.com&password=secret2").GetProperty("ErrorCode").GetInt32());
        }

        [Fact]
        public void Addresses_are_listed_added_with_the_state_city_and_district_pickers_and_deleted()
        {
            using var backend = new Backend();
            // The state, city and district are each chosen on a picker page that opens and loads
            // before its item is tapped.
            var run = backend.Phone(Then(AsJane, "tap AddressButton", "wait", "tap AddAddressButton",
                "pick AddressTypePicker 1", "type Street1Entry 10 W 20th St", "tap StateIDButton", "wait", "tap \"New York\"",
                "tap CityIDButton", "wait", "tap Manhattan", "tap DistrictIDButton", "wait", "tap Chelsea", "type PhoneEntry 2125550123",
                "tap SaveButton", "wait", "tap OK", "wait", "tap \"500 5th Ave\"", "tap Delete", "wait"));

            var list = run.Screens[AsJane.Length + 2];
            Assert.Contains("300 W 45th St", list);
            Assert.Contains("500 5th Ave", list);
            // AsJane.Length + 14 is the screen right after "tap Chelsea", back on the form with
            // the district button relabelled.
            Assert.Contains("Button DistrictIDButton \"Chelsea\"", run.Screens[AsJane.Length + 14]);
            Assert.Contains("10 W 20th St", run.Screens[^4]);
            Assert.Contains("300 W 45th St", run.Last);
            Assert.Contains("10 W 20th St", run.Last);
            Assert.DoesNotContain("500 5th Ave", run.Last);
        }

        [Fact]
        public void A_delivery_address_is_selected_for_checkout_among_those_the_branch_delivers_to()
        {
            using var backend = new Backend();
            // Two backs leave the account pages for the home page; the four plus taps raise the
            // item's quantity before it goes into the cart.
            var run = backend.Phone(Then(AsJane, "back", "back", "tap MenuAndOrderButton", "wait", "tap \"Corner Kitchen Midtown\"", "wait",
                "tap Delivery", "wait", "tap Lemonade", "wait", "tap PlusImageButton", "tap PlusImageButton", "tap PlusImageButton", "tap PlusImageButton",
                "tap AddToCartButton", "wait", "tap 5", "wait", "tap ApproveOrderButton", "wait", "tap \"500 5th Ave\"", "tap OK", "tap \"300 W 45th St\"", "wait"));

            // ^5 is the address list opened for checkout, and ^4 follows the tap on 500 5th Ave,
            // answered with a warning; 300 W 45th St then leads on to checkout with its delivery
            // fee.
            Assert.Contains("AddressesPage AddressesPageContentPage \"Select Address\"", run.Screens[^5]);
            Assert.Contains("TextView \"Warning\"", run.Screens[^4]);
            Assert.Contains("CheckoutPage", run.Last);
            Assert.Contains("Label DeliveryFeeLabel \"$2.50\"", run.Last);
        }

        [Fact]
        public void An_address_is_added_by_searching_a_place_and_pinning_it_on_the_map()
        {
            using var backend = new Backend();
            // The map steps search a place, pick a result, then pin coordinates on the map, so
            // Street1 comes from the pinned point rather than from the search result.
            var run = backend.Phone(null, Sa, Then(AsOmar, "tap AddressButton", "wait", "tap AddAddressButton",
                "type AddressSearchBar Riyadh", "wait", "tap \"Kingdom Centre, King Fahd Rd, Riyadh, Saudi Arabia\"", "wait",
                "type AddressMap 24.6900,46.6850", "wait", "tap NextButton", "pick AddressTypePicker 1",
                "type BuildingNoEntry 12", "type FloorEntry 3", "type ApartmentNoEntry 7", "type PhoneEntry 501234567", "tap SaveButton", "wait", "tap OK", "wait"));

            // AsOmar.Length + 5 follows the "wait" after the search text, the screen with the
            // search results listed.
            Assert.Contains("Al Faisaliyah Tower", run.Screens[AsOmar.Length + 5]);
            Assert.Contains("Label AddressInformationLabel \"Kingdom Centre", run.Screens[AsOmar.Length + 7]);
            // AsOmar.Length + 10 follows "tap NextButton", where the form shows the place found at
            // the pinned point.
            Assert.Contains("Entry Street1Entry \"Al Faisaliyah Tower, Olaya St, Riyadh, Saudi Arabia\"", run.Screens[AsOmar.Length + 10]);
            Assert.Contains("AddressesPage", run.Last);
            Assert.Contains("Label \"Kingdom Centre, King Fahd Rd, Riyadh\"", run.Last);
            Assert.Contains("Label \"Al Faisaliyah Tower, Olaya St, Riyadh, Saudi Arabia\"", run.Last);
            // The session token is obtained as the app did it, by the mobile start and the check
            // with code 1234, to read the saved addresses directly.
            Post(backend, "Account/VerifyMobileStart", "companyID=1002&mobile=501234567");
            var token = Post(backend, "Account/VerifyMobileCheck", "companyID=1002&mobile=501234567&code=1234").GetProperty("Data").GetProperty("SessionToken").GetString();
            using var http = new HttpClient();
            // Data[1] is taken as the address just added, the one after the account's first
            // address.
            var added = JsonDocument.Parse(http.GetStringAsync($"http://127.0.0.1:{backend.Port}/v1/CustomerAddress/List?sessionToken={token}").Result).RootElement.GetProperty("Data")[1];
            // The building, floor and apartment fields are stored as formatted text in Street2 and
            // Street3, not as separate values.
            Assert.Equal("Building No. 12", added.GetProperty("Street2").GetString());
            Assert.Equal("Floor 3, Apartment No. 7", added.GetProperty("Street3").GetString());
        }

        [Fact]
        public void The_loyalty_code_is_shown_with_its_qr_code()
        {
            using var backend = new Backend();
            // The QR code row is reached from the home page, two backs away from the account page.
            var run = backend.Phone(Then(AsJane, "back", "back", "tap QRCodeStackLayout", "wait"));

            Assert.Contains("GenerateCodePage", run.Last);
            Assert.Contains("Image CodeImage", run.Last);
            // The code is twelve digits: 000001 followed by six more.
            Assert.Matches("Label CodeLabel \"000001[0-9]{6}\"", run.Last);
        }

        [Fact]
        public void Registering_asks_for_the_name_and_both_policies_and_refuses_a_registered_email()
        {
            using var backend = new Backend();
            // RegisterButton is tapped again after each missing item, so every alert is checked in
            // turn before the last tap reaches the backend.
            var run = backend.Phone("wait", "tap More", "wait", "tap \"My Account\"", "wait", "tap RegisterButton", "tap RegisterButton", "tap OK",
                "type FullNameEntry John Smith", "type EmailEntry jane@example.com", "type PasswordEntry pw1234", "tap RegisterButton", "tap OK",
                "tap TermsCheckBox", "tap RegisterButton", "tap OK", "tap PrivacyCheckBox", "tap RegisterButton", "wait");

            // Screens[7] follows the second RegisterButton tap with an empty form; 12 and 15
            // follow the later taps, each with one policy still unticked.
            Assert.Contains("\"Full Name is required.\"", run.Screens[7]);
            Assert.Contains("\"Please accept the terms of use.\"", run.Screens[12]);
            Assert.Contains("\"Please accept the privacy policy.\"", run.Screens[15]);
            Assert.Contains("\"This e-mail address is already registered.\"", run.Last);
        }

        [Fact]
        public void A_wrong_password_is_refused_when_logging_in_and_when_changing_it()
        {
            using var backend = new Backend();
            // With an empty form the first LoginButton tap raises an alert before any request; the
            // wrong password is then refused by the backend and by the change-password page.
            var run = backend.Phone("wait", "tap More", "wait", "tap \"My Account\"", "wait", "tap LoginButton", "tap LoginButton", "tap OK",
                "type EmailEntry jane@example.com", "type PasswordEntry wrong", "tap LoginButton", "wait", "tap OK",
                "type PasswordEntry secret1", "tap LoginButton", "wait", "tap \"My Account\"", "wait", "tap ChangePasswordButton",
                "type PasswordEntry wrong", "type NewPasswordEntry secret2", "type ConfirmNewPasswordEntry secret3", "tap ChangeButton", "tap OK",
                "type ConfirmNewPasswordEntry secret2", "tap ChangeButton", "wait");

            Assert.Contains("\"E-mail is required.\"", run.Screens[7]);
            Assert.Contains("\"The e-mail address or password is incorrect.\"", run.Screens[12]);
            // Screens[18] is the account page reached after logging in with the right password.
            Assert.Contains("Label FullNameLabel \"Jane Doe\"", run.Screens[18]);
            // Screens[23] follows the ChangeButton tap whose confirmation differs, refused before
            // any request; the final attempt matches but uses a wrong current password.
            Assert.Contains("\"The passwords do not match.\"", run.Screens[23]);
            Assert.Contains("ChangePasswordPage", run.Last);
            Assert.Contains("\"The e-mail address or password is incorrect.\"", run.Last);
        }

        [Fact]
        public void A_lost_password_is_refused_for_an_unknown_email_unequal_passwords_and_a_wrong_code()
        {
            using var backend = new Backend();
            // Each refusal is followed by "tap OK" to close the alert before the next try on the
            // same page.
            var run = backend.Phone("wait", "tap More", "wait", "tap \"My Account\"", "wait", "tap LoginButton", "tap LostPasswordTitleLabel",
                "type EmailEntry nobody@example.com", "tap RequestButton", "wait", "tap OK", "type EmailEntry jane@example.com", "tap RequestButton", "wait",
                "type ActivationCodeEntry 9999", "type PasswordEntry newpass", "type ConfirmPasswordEntry other", "tap ResetButton", "tap OK",
                "type ConfirmPasswordEntry newpass", "tap ResetButton", "wait");

            // An unknown e-mail address is refused as not valid, shown on Screens[10], after the
            // "wait" for the request.
            Assert.Contains("\"The e-mail address is not valid.\"", run.Screens[10]);
            Assert.Contains("\"The passwords do not match.\"", run.Screens[18]);
            Assert.Contains("ResetPasswordPage", run.Last);
            Assert.Contains("\"The activation code is not valid.\"", run.Last);
        }

        [Fact]
        public void A_new_mobile_number_registers_once_its_sms_code_is_checked()
        {
            using var backend = new Backend();
            // The sequence covers a number too short to send a code to, a wrong code, then
            // registration with an e-mail address Omar already uses, before it succeeds.
            var run = backend.Phone(null, Sa, "wait", "tap More", "wait", "tap \"My Account\"", "wait", "type MobileEntry 12", "tap NextButton", "wait", "tap OK",
                "type MobileEntry 509876543", "tap NextButton", "wait", "type VerificationCodeEntry 9999", "tap VerifyButton", "wait", "tap OK",
                "type VerificationCodeEntry 1234", "tap VerifyButton", "wait",
                "type FullNameEntry Sara Khan", "type EmailEntry omar@example.com", "tap TermsCheckBox", "tap PrivacyCheckBox", "tap RegisterButton", "wait", "tap OK",
                "type EmailEntry sara@example.com", "tap RegisterButton", "wait", "tap OK", "tap \"My Account\"", "wait");

            Assert.Contains("\"The mobile number is not valid.\"", run.Screens[8]);
            Assert.Contains("\"The activation code is not valid.\"", run.Screens[15]);
            Assert.Contains("RegisterPage", run.Screens[19]);
            // Registering by mobile asks for no password: the checked number stands in for it.
            Assert.DoesNotContain("PasswordEntry", run.Screens[19]);
            Assert.Contains("\"This e-mail address is already registered.\"", run.Screens[25]);
            Assert.Contains("Label FullNameLabel \"Sara Khan\"", run.Last);
            Assert.Contains("Label MobileLabel \"509876543\"", run.Last);
        }

        [Fact]
        public void The_address_form_asks_for_its_fields_in_order_and_a_new_state_clears_the_city()
        {
            using var backend = new Backend();
            // The state is picked a second time, then SaveButton is tapped with no wait, so the
            // last screen shows the cleared city and its alert.
            var run = backend.Phone(Then(AsJane, "tap AddressButton", "wait", "tap AddAddressButton", "tap CityIDButton", "tap SaveButton", "tap OK",
                "pick AddressTypePicker 0", "tap SaveButton", "tap OK", "type Street1Entry 1 Main St", "tap SaveButton", "tap OK",
                "tap StateIDButton", "wait", "tap \"New York\"", "tap CityIDButton", "wait", "tap Brooklyn",
                "tap StateIDButton", "wait", "tap \"New York\"", "tap SaveButton"));

            // Offsets from here count the steps after AsJane; for example, at + 5 follows the
            // first SaveButton tap, with the address type still empty.
            int at = AsJane.Length;
            Assert.Contains("AddAddressPage", run.Screens[at + 4]);
            Assert.Contains("\"Address Type is required.\"", run.Screens[at + 5]);
            // Picker index 0 is the Home address type; the other tests pick index 1.
            Assert.Contains("Button AddressTypeButton \"Home\"", run.Screens[at + 7]);
            Assert.Contains("\"Street Address is required.\"", run.Screens[at + 8]);
            Assert.Contains("\"State / Province is required.\"", run.Screens[at + 11]);
            Assert.Contains("Button CityIDButton \"Brooklyn\"", run.Screens[at + 18]);
            Assert.Contains("Button CityIDButton \"City / Town\"", run.Last);
            Assert.Contains("\"City / Town is required.\"", run.Last);
        }

        [Fact]
        public void The_barcode_service_draws_the_loyalty_code_as_a_qr_code_of_the_size_asked()
        {
            // The service's stream is decoded as 24-bit RGB, so the QR reader can be given raw
            // pixel bytes.
            using var image = SixLabors.ImageSharp.Image.Load<SixLabors.ImageSharp.PixelFormats.Rgb24>(
                new Magnet.Mobile.Services.BarcodeService().ConvertImageStream("000001123456"));
            // Three bytes per pixel: at 600 by 600 this is 1,080,000 bytes.
            var pixels = new byte[image.Width * image.Height * 3];
            image.CopyPixelDataTo(pixels);
            var source = new ZXing.RGBLuminanceSource(pixels, image.Width, image.Height, ZXing.RGBLuminanceSource.BitmapFormat.RGB24);
            // HybridBinarizer turns the luminance into black and white modules before the QR
            // reader looks for the code.
            var result = new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(source)));

            Assert.Equal((600, 600), (image.Width, image.Height));
            // The ?. turns a failed decode into a failed assertion against null, not an exception.
            Assert.Equal("000001123456", result?.Text);
        }

        /// <summary>
        /// Posts a form to the backend's v1 API, waits for the reply, and returns the parsed JSON
        /// root.
        /// </summary>
        internal static JsonElement Post(Backend backend, string resource, string form)
        {
            using var http = new HttpClient();
            var body = new StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
            var reply = http.PostAsync($"http://127.0.0.1:{backend.Port}/v1/{resource}", body).Result;
            // Clone lets the returned element stay valid apart from the JsonDocument it was parsed
            // into.
            return JsonDocument.Parse(reply.Content.ReadAsStringAsync().Result).RootElement.Clone();
        }
    }
}
