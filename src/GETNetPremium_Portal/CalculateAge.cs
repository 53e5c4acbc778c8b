/*
 * Turns a date-of-birth string into an age in whole years. CalculateAge measures against today,
 * and CalculateAgePORT chooses its rule by whether a second date has passed. StringLowerCase is a
 * separate helper that lowercases with the invariant culture and tolerates null. Both age methods
 * accept the same three exact formats and throw ArgumentException when a non-empty input fails to
 * parse.
 */
using System;
using System.Globalization;
using System.Web;

namespace GETNetPremium_Portal
{
    public class CalculateAGE
    {
        public string StringLowerCase(string str)
        {
            // Null maps to an empty string rather than throwing, so callers can keep calling
            // string methods on the result.
            if (str == null)
            {
                return "";
            }
            return str.ToLower(CultureInfo.InvariantCulture);
        }

        public static int CalculateAge(string dateOfBirth)
        {
            // Formats are tried in order, so text valid under both day-first and month-first
            // patterns, with both leading parts at most 12, is read day-first.
            string[] Dateformat = new[] { "dd/MM/yyyy", "d/MM/yyyy", "MM/dd/yyyy" };
            DateTime date = new DateTime();
            CultureInfo provider = CultureInfo.InvariantCulture;
            int age = 0;
            // Null or empty input yields age 0 instead of an exception.
            if (string.IsNullOrEmpty(dateOfBirth))
            {
                return age;
            }

            bool result = DateTime.TryParseExact(dateOfBirth, Dateformat, provider, DateTimeStyles.None, out date);

            if (!result)
            {
                throw new ArgumentException("Invalid dateFormat for Age Calculation");
            }

            age = DateTime.Now.Year - date.Year;

            // Subtract one while this year's birthday is still ahead; for example, a year gap of
            // 34 becomes 33 until the birth month and day are reached.
            if (DateTime.Now.Month < date.Month || (DateTime.Now.Month == date.Month && DateTime.Now.Day < date.Day))
                age--;

            return age;
        }
        public static int CalculateAgePORT(string dateOfBirth, string prePolExpDate)
        {
            string[] Dateformat = new[] { "dd/MM/yyyy", "d/MM/yyyy", "MM/dd/yyyy" };
            DateTime date = new DateTime();
            DateTime PrepolDate = new DateTime();
            CultureInfo provider = CultureInfo.InvariantCulture;
            int age = 0;
            if (string.IsNullOrEmpty(dateOfBirth))
            {
                return age;
            }

            bool result = DateTime.TryParseExact(dateOfBirth, Dateformat, provider, DateTimeStyles.None, out date);
            // An empty or null prePolExpDate fails to parse and causes the exception below
            // whenever dateOfBirth is non-empty.
            bool resultPrepol = DateTime.TryParseExact(prePolExpDate, Dateformat, provider, DateTimeStyles.None, out PrepolDate);
            if (!result || !resultPrepol)
            {
                throw new ArgumentException("Invalid dateFormat for Age Calculation");
            }
            // Up to and including the expiry day, the usual birthday-adjusted age is used; after
            // it, the year gap minus one is returned without looking at month or day.
            if (DateTime.Now.Date <= PrepolDate.Date)
            {
                age = CalculateAge(dateOfBirth);
            }
            else 
            {
                age = DateTime.Now.Year - date.Year - 1;
            }
            return age;
        }
    }
}
