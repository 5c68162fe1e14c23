/*
 * Checks that SafeReplace turns backticks back into apostrophes and passes null through, and that
 * ConvertStringToDateTime reads US date text and gives DateTime.MinValue for other text.
 */
using System;
using PlayLauncher.Utilities;
using Xunit;

namespace PlayLauncher.Tests
{
    public class StringUtilitiesTests
    {
        [Fact]
        public void SafeReplaceRestoresApostrophesAndLeavesNullAlone()
        {
            Assert.Equal("It's", StringUtilities.SafeReplace("It`s", "`", "'", true));
            Assert.Null(StringUtilities.SafeReplace(null, "`", "'", true));
        }

        [Fact]
        public void ConvertStringToDateTimeReadsTheDatabaseDateAndGivesMinValueForOtherText()
        {
            // Date drops the 10:30 time, so only the day is compared.
            Assert.Equal(new DateTime(2019, 9, 24), StringUtilities.ConvertStringToDateTime("9/24/2019 10:30:00 AM").Date);
            Assert.Equal(DateTime.MinValue, StringUtilities.ConvertStringToDateTime("not a date"));
        }
    }
}
