using VELVORA.GEObüro.ZusätzlicheAuftragsDaten;
using Xunit;

namespace VELVORA.Tests.GEObuero.Auftrag
{
    /// <summary>
    /// The default value of a user-defined order data field is read from the stored column default
    /// and written back into the column's DDL.
    /// </summary>
    public class ZusätzlicheAuftragsdatenTests
    {
        [Fact]
        public void Standardwert_MitPunktAusDerDatenbank_BleibtAnderthalb()
        {
            var converter = new DatentypConverter();

            // the database gives "1.5"; the German number format must not read the dot as a
            // thousands separator
            Assert.Equal(1.5m, converter.ConvertTo("money", "1.5"));
            Assert.Equal(1.5d, converter.ConvertTo("float", "1.5"));
            // a value in the German form, as the load shows it, still reaches the DDL as 1.5
            Assert.Equal("1.5", converter.ConvertFrom("money", converter.ConvertTo("money", "1,5")));
        }

        [Fact]
        public void Standardwert_SmallDateTime_WirdUnabhängigVomDatumsformatDesServersGeschrieben()
        {
            var converter = new DatentypConverter();

            Assert.Equal("'2024-01-31T00:00:00'", converter.ConvertFrom("smalldatetime", "31.01.2024"));
            // the stored default, loaded again without quotes, gives the same literal
            Assert.Equal("'2024-01-31T00:00:00'", converter.ConvertFrom("smalldatetime", "2024-01-31T00:00:00"));
        }
    }
}
