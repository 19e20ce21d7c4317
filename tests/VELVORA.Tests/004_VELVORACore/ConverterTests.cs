using System;
using VELVORA.Core;
using VELVORA.Core.ComponentModel;
using Xunit;

namespace VELVORA.Tests.Converters
{
    public class ConverterTests
    {
        /// <summary>
        /// The digits after the separator are minutes, not a fraction of an hour: 7.30 gives 7:30,
        /// not 7:18. 24 gives 23:59 because DateTime has no hour 24.
        /// </summary>
        [Theory]
        [InlineData(7.30f, 7, 30)]
        [InlineData(24f, 23, 59)]
        public void TimeConverter_ReadsTheDigitsAfterTheSeparatorAsMinutes(float zeit, int stunden, int minuten)
        {
            Assert.Equal(new DateTime(2024, 5, 2, stunden, minuten, 0), TimeConverter.ToDateTime(new DateTime(2024, 5, 2), zeit));
        }

        [Fact]
        public void IdArrayConverter_CountsTheEntries()
        {
            var converter = new IdArrayConverter();

            Assert.Equal("1 Eintrag", converter.ConvertTo(new[] { 4 }, typeof(string)));
            Assert.Equal("3 Einträge", converter.ConvertTo(new[] { 4, 5, 6 }, typeof(string)));
            // Null counts as zero entries and takes the plural.
            Assert.Equal("0 Einträge", converter.ConvertTo(null, typeof(string)));
        }

        [Fact]
        public void JaNeinConverter_ShowsAndReadsTheTexts()
        {
            var converter = new JaNeinConverter();

            Assert.Equal("Nein", converter.ConvertToString(false));
            Assert.Equal(true, converter.ConvertFromString("Ja"));
            Assert.Equal(false, converter.ConvertFromString("Nein"));
        }
    }
}
