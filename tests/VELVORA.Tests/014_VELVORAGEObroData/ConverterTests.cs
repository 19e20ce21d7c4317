/*
 * Checks the Kontonummer test and the conversion between comma-separated ids and int arrays.
 */
using System;
using VELVORA.GEObüro.Data;
using Xunit;

namespace VELVORA.Tests.GEObueroData
{
    public class ConverterTests
    {
        [Theory]
        [InlineData("1234567890", true)]
        [InlineData("12345678901", false)]
        [InlineData("DE12345678", false)]
        [InlineData("", false)]
        public void IsKontonummer_TakesAtMostTenDigits(string text, bool expected)
        {
            // Ten digits pass; eleven digits, letters or an empty string fail.
            Assert.Equal(expected, new KontonummerConverter().IsKontonummer(text));
        }

        [Fact]
        public void IdConverter_SkipsEmptyEntriesAndRejectsText()
        {
            // The empty entry between the commas is skipped, and converting back writes "3,5,8"
            // without it. A non-number entry throws FormatException.
            var ids = IdConverter.ConvertToIntArray("3,,5,8");

            Assert.Equal(new[] { 3, 5, 8 }, ids);
            Assert.Equal("3,5,8", IdConverter.ConvertToCsv(ids));
            Assert.Throws<FormatException>(() => IdConverter.ConvertToIntArray("3,x"));
        }
    }
}
