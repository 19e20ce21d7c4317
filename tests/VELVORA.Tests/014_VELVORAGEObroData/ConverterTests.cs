using System;
using VELVORA.GEObüro.Data;
using Xunit;

namespace VELVORA.Tests.GEObueroData
{
    public class ConverterTests
    {
        [Theory]
        [InlineData("532013000", true)]
        [InlineData("1234567890", true)]
        [InlineData("12345678901", false)]
        [InlineData("DE89370400440532013000", false)]
        [InlineData("", false)]
        public void IsKontonummer_TakesAtMostTenDigits(string text, bool expected)
        {
            Assert.Equal(expected, new KontonummerConverter().IsKontonummer(text));
        }

        [Fact]
        public void ConvertToIban_BuildsGermanIbanWithCheckDigits()
        {
            Assert.Equal("DE89370400440532013000", new KontonummerConverter().ConvertToIban("532013000", "37040044"));
        }

        [Fact]
        public void IdConverter_SkipsEmptyEntriesAndRejectsText()
        {
            var ids = IdConverter.ConvertToIntArray("3,,5,8");

            Assert.Equal(new[] { 3, 5, 8 }, ids);
            Assert.Equal("3,5,8", IdConverter.ConvertToCsv(ids));
            Assert.Throws<FormatException>(() => IdConverter.ConvertToIntArray("3,x"));
        }
    }
}
