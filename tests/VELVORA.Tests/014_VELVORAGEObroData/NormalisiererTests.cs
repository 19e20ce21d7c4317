/*
 * Checks the address normaliser's pure string rules (name keys, street names, house numbers and
 * phone digits) on a shared instance that is created without running any constructor, so no
 * database is needed. The private subclass only replaces the address table lookup, and every test
 * calls the instance through IAdressNormalisierer.
 */
using System.Data;
using System.Runtime.Serialization;
using VELVORA.GEObüro.Data;
using Xunit;

namespace VELVORA.Tests.GEObueroData
{
    public class NormalisiererTests
    {
        /// <summary>
        /// Subclass of the default normaliser whose address table lookup returns null instead of
        /// reading a table.
        /// </summary>
        private class Normalisierer : DefaultNormalisierer
        {
            private Normalisierer() : base(null, "", 0) { }

            protected override DataTable GetAdressTable(string wortFilter, bool nurHauptadressen, bool mitHausnummer, bool auchArchivierte) => null;
        }

        // The constructor loads GBFunktion from the database; the rules below do not need it.
        private static readonly IAdressNormalisierer normalisierer =
            (IAdressNormalisierer)FormatterServices.GetUninitializedObject(typeof(Normalisierer));

        [Theory]
        [InlineData("Müller-Lüdenscheidt", "Mueller Luedenscheidt")]
        [InlineData("Meyer", "Maier")]
        [InlineData("Becker", "Bekker")]
        public void NormalizeName_LetsSpellingsOfOneNameMeet(string name, string otherSpelling)
        {
            // Only the equality of the two keys is checked, not what the key looks like.
            Assert.Equal(normalisierer.NormalizeName(otherSpelling), normalisierer.NormalizeName(name));
        }

        [Fact]
        public void NormalizeStrasse_DropsHouseNumberAndSpellsOutStr()
        {
            // The abbreviation "str." is written out, the house number is dropped and the result
            // is lower case.
            Assert.Equal("hauptstrasse", normalisierer.NormalizeStrasse("Hauptstr. 12a", true, true));
            Assert.Equal("hauptstrasse", normalisierer.NormalizeStrasse("Hauptstrasse", true, true));
            // The trailing space is not part of the extracted number, and a street with no number
            // gives an empty string.
            Assert.Equal("12a", normalisierer.ExtractHausnummer("Hauptstr. 12a "));
            Assert.Equal("", normalisierer.ExtractHausnummer("Am Markt"));
        }

        [Fact]
        public void NormalizeTelefon_KeepsDigitsOnly()
        {
            Assert.Equal("071112345", normalisierer.NormalizeTelefon("0711 / 123-45"));
        }
    }
}
