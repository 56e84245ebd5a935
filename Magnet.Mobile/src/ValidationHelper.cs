using System.Text.RegularExpressions;

namespace Magnet.Mobile
{
    /// <summary>
    /// Checks of form input. The phone, mobile and postal code patterns come from the company's
    /// country; a country without a pattern accepts any text.
    /// </summary>
    public static class ValidationHelper
    {
        private const int MaxNumberOfPeople = 20;

        public static bool IsValidEmail(string email)
        {
            return email != null && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// A full name has at least two words, a name and a surname.
        /// </summary>
        public static bool IsValidFullName(string fullName)
        {
            return fullName != null && fullName.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries).Length >= 2;
        }

        public static bool IsValidMobileNumber(string regEx, string mobileNumber)
        {
            return IsMatch(regEx, mobileNumber);
        }

        public static bool IsValidPhoneNumber(string regEx, string phoneNumber)
        {
            return IsMatch(regEx, phoneNumber);
        }

        public static bool IsValidPostalCode(string regEx, string postalCode)
        {
            return IsMatch(regEx, postalCode);
        }

        /// <summary>
        /// The reservation pickers offer 1 to 20 people.
        /// </summary>
        public static bool IsValidNumberOfPeople(string numberOfPeople)
        {
            int count;
            return int.TryParse(numberOfPeople, out count) && count >= 1 && count <= MaxNumberOfPeople;
        }

        private static bool IsMatch(string regEx, string text)
        {
            if (string.IsNullOrEmpty(regEx))
            {
                return true;
            }

            return text != null && Regex.IsMatch(text, regEx);
        }
    }
}
