/*
 * xUnit tests for the static helpers: the unit-of-measure cache, age from a birth date,
 * portability age, date conversion, string splitting and cleaning, unique digit generation and
 * plan cover codes. Dates are built relative to today, so the expected ages hold on any run day.
 */
using System;
using System.Globalization;
using GETNetPremium_Portal;
using Xunit;

namespace GETNetPremium_Portal.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// Date the given years back, then shifted by days, in dd/MM/yyyy; negative years give a
        /// future date, so Ago(-1) is one year ahead.
        /// </summary>
        static string Ago(int years, int days = 0)
        {
            return DateTime.Now.AddYears(-years).AddDays(days).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void UomCacheConvertsBetweenSystemsOnlyInTheDirectionsSet()
        {
            // One registration answers lookups keyed by unit, direction and suffix, in any letter
            // case; the two flags allow only the SAPTOEDI inbound and EDITOSAP inbound keys
            // asserted next.
            DataCache.SetUomInfo("KG", "KGS", "KGM", true, false, "P1");
            Assert.Equal("KGM", DataCache.GetUomConversion("kgsaptoediinboundp1"));
            Assert.Equal("KG", DataCache.GetUomConversion("KGMEDITOSAPINBOUNDP1"));
            Assert.False(DataCache.KeyExistsInUomConversionCathe("KGSAPTOEDIOUTBOUNDP1"));
            // An unregistered key makes the lookup throw a plain Exception rather than return
            // empty.
            Assert.Throws<Exception>(() => DataCache.GetUomConversion("KGSAPTOEDIOUTBOUNDP1"));

            // Special keys ignore case, so the second call replaces the first and "Pallet" finds
            // PAL.
            DataCache.SetUomSpecialKey("pallet", "PL");
            DataCache.SetUomSpecialKey("PALLET", "PAL");
            Assert.Equal("PAL", DataCache.GetUomConversion("Pallet"));
        }

        [Fact]
        public void AgeCountsOnlyBirthdaysThatHavePassed()
        {
            Assert.Equal(30, CalculateAGE.CalculateAge(Ago(30)));
            // A birth date one day less than 30 years back means the birthday is tomorrow, so the
            // age is still 29.
            Assert.Equal(29, CalculateAGE.CalculateAge(Ago(30, 1)));
            // Empty input gives 0, while text not in dd/MM/yyyy throws ArgumentException.
            Assert.Equal(0, CalculateAGE.CalculateAge(""));
            Assert.Throws<ArgumentException>(() => CalculateAGE.CalculateAge("1990-01-31"));

            // Newquotereq expects yyyy-MM-dd instead, and the same one-day shift drops 40 to 39.
            Assert.Equal(40, Newquotereq.CalculateAge(DateTime.Now.AddYears(-40).ToString("yyyy-MM-dd")));
            Assert.Equal(39, Newquotereq.CalculateAge(DateTime.Now.AddYears(-40).AddDays(1).ToString("yyyy-MM-dd")));
            Assert.Throws<ArgumentException>(() => Newquotereq.CalculateAge("31.01.1990"));

            Assert.Equal("chronic", new CalculateAGE().StringLowerCase("CHRONIC"));
            Assert.Equal("", new CalculateAGE().StringLowerCase(null));
        }

        [Fact]
        public void PortabilityAgeDependsOnThePreviousPolicyExpiry()
        {
            // Birth on 1 January fifty years back: the expected age is 50 with an expiry a year
            // ahead and 49 with an expiry a year ago.
            string dob = "01/01/" + (DateTime.Now.Year - 50);
            Assert.Equal(50, CalculateAGE.CalculateAgePORT(dob, Ago(-1)));
            Assert.Equal(49, CalculateAGE.CalculateAgePORT(dob, Ago(1)));
            // A birth date one day short of fifty years gives 49 even with the later expiry; a
            // null birth date gives 0.
            Assert.Equal(49, CalculateAGE.CalculateAgePORT(Ago(50, 1), Ago(-1)));
            Assert.Equal(0, CalculateAGE.CalculateAgePORT(null, Ago(1)));
            Assert.Throws<ArgumentException>(() => CalculateAGE.CalculateAgePORT("50 years", Ago(1)));
        }

        [Fact]
        public void DateAndTextHelpers()
        {
            // 15 Dec 2026 plus 20 days: 16 days reach 31 Dec and 4 more reach 4 Jan 2027.
            Assert.Equal("2027-01-04", CodeLookup.ConvertDate_Adddays("15/12/2026", "dd/MM/yyyy", "yyyy-MM-dd", 20));
            // Input not matching the given format, or empty input, yields "" instead of throwing.
            Assert.Equal("", CodeLookup.ConvertDate_Adddays("2026-12-15", "dd/MM/yyyy", "yyyy-MM-dd"));
            Assert.Equal("", CodeLookup.ConvertDate_Adddays("", "dd/MM/yyyy", "yyyy-MM-dd"));

            // dd/MM/yyyy is reordered to MM/dd/yyyy, and other text passes through unchanged.
            Assert.Equal("12/15/2026", new DateConverter().ConvertDateFormat("15/12/2026"));
            Assert.Equal("2026-12-15", new DateConverter().ConvertDateFormat("2026-12-15"));

            // Takes the piece at the given index after splitting on "|"; null yields "".
            Assert.Equal("CHQ", CodeLookup.SplitChars("OL|CHQ|NB", 1));
            Assert.Equal("", CodeLookup.SplitChars(null, 1));
            // The text is trimmed, split on spaces, and the words from the index onward are
            // rejoined; a single word leaves nothing.
            Assert.Equal("Kumar Singh", CodeLookup.SplitCharsSpace(" Ravi Kumar Singh ", 1));
            Assert.Equal("", CodeLookup.SplitCharsSpace("Ravi", 1));
            // Spaces and hyphens are removed, leaving only the digits.
            Assert.Equal("9800012345", CodeLookup.ReplaceChars("98000 123-45"));

            // Two calls made back to back must still differ, each being exactly 16 digits.
            string first = CodeLookup.GenerateUniqueDigits(), second = CodeLookup.GenerateUniqueDigits();
            Assert.Matches("^[0-9]{16}$", first);
            Assert.NotEqual(first, second);

            Assert.Equal("DCBC", new CodeLookup().PlanCodeCover("4213"));
            Assert.Equal("", new CodeLookup().PlanCodeCover("9999"));
        }
    }
}
