using System.Text.RegularExpressions;

namespace ExtendedViews
{
    /// <summary>
    /// Checks on form input.
    /// </summary>
    public static class FormValidation
    {
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.IgnoreCase);

        /// <summary>
        /// True for text shaped as name@domain.tld, without spaces; false for null or empty text.
        /// </summary>
        public static bool IsEmailAddress(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            return EmailRegex.IsMatch(text.Trim());
        }
    }
}
