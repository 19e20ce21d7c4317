using VELVORA.GEObüro.Data.Queries;
using Xunit;

namespace VELVORA.Tests.GEObueroData
{
    /// <summary>
    /// SQL Server cannot run here; these check the statements that change the full-text index.
    /// </summary>
    public class FulltextIndexTests
    {
        [Fact]
        public void TryToAddToFulltextIndex_IsGuardedOnlyByTheProcedure()
        {
            // The migration first drops the column from the index, then adds it back: the add must
            // not wait for the column to be in the index already.
            string sql = FulltextIndex.TryToAddToFulltextIndex("GBDokumentInfo", "_FSDaten", "Dokumenttyp_FI").Trim();

            Assert.StartsWith("IF OBJECT_ID('dbo.AddVolltextIndexOn', 'P') IS NOT NULL", sql);
            Assert.Contains("EXEC dbo.AddVolltextIndexOn 'GBDokumentInfo', '_FSDaten', 'Dokumenttyp_FI';", sql);
        }
    }
}
