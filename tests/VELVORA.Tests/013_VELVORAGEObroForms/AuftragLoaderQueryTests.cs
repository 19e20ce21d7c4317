using VELVORA.GEObüro.Forms.Editors;
using Xunit;

namespace VELVORA.Tests.GEObueroForms
{
    /// <summary>
    /// The order pick list builds its columns from the user's display format with % codes.
    /// </summary>
    public class AuftragLoaderQueryTests
    {
        [Fact]
        public void EinFormatMitProzentzeichenAmEnde_ErgibtDieSpalten()
        {
            var query = new AuftragLoaderQuery(() => "%N %", () => false, () => null);

            var spalten = query.SpaltenOhneID;

            Assert.Contains("GBAuftrag.Abschnittname", spalten);
        }

        [Fact]
        public void EinHochkommaImFormat_BleibtTeilDesTextes()
        {
            var query = new AuftragLoaderQuery(() => "%N Nr's", () => false, () => null);

            Assert.Contains("' Nr''s'", query.SpaltenOhneID);
        }
    }
}
