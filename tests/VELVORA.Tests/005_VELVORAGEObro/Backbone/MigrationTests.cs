using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using Xunit;

namespace VELVORA.Tests.GEObuero.Backbone
{
    /// <summary>
    /// The start migrates the database through the program's migrations, filtered by what the
    /// table GBMigration records (MigratorFactory).
    /// </summary>
    public class MigrationTests
    {
        [Fact]
        public void TheStepsStillDueComeInTheMigrationsOrderAndADoneStepNotAgain()
        {
            // As MigrationItemRepository reads GBMigration: upper-cased, "_REPEAT" where the step's
            // after-commit part is still due.
            var repository = Fake<IMigrationItemRepository>.Of(("GetMigratedItems", new[]
            {
                "68C00FC7-6102-44C8-B83C-3F588D5E2306",
                "C6CEF0CF-9186-40C3-BFD6-9D341361B04D_REPEAT"
            }));
            var filter = new MigrationItemFilter(new IMigration[] { new Migration_250117(), new Migration_250514() }, repository);

            var items = filter.GetProcessMigrationItems();

            Assert.Equal(new[]
            {
                "Eingangsrechnung: Die Belegnr der Buchungen korrigieren",
                "MMC: Functionen löschen",
                "MMC: Views erstellen",
                "GBAuftrag: XRechnungBemerkung hinzufügen"
            }, items.Select(i => i.Name));
            // the step to repeat runs its after-commit part only, a step not recorded runs whole
            Assert.False(filter.ShouldProcessMigration(items.Single(i => i.Guid == new System.Guid("C6CEF0CF-9186-40C3-BFD6-9D341361B04D"))));
            Assert.True(filter.ShouldProcessMigration(items.Last()));
        }
    }
}
