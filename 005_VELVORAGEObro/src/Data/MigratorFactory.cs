/*
 * Builds the migration processor for one database connection. A repository over the connector and
 * a filter holding the fixed list of known migrations are created first. The filter's selection of
 * items to process is computed once here and handed to the processor, together with the filter
 * itself, a lazily resolved wait controller and the database version read from the connector at
 * this moment. The migrations reach the filter in exactly the order written in the array.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Views;
using System;

namespace VELVORA.GEObüro.Data
{
    /// <summary>
    /// Holds only a static factory method and keeps no state, so every call builds a fresh
    /// repository, filter and processor.
    /// </summary>
    class MigratorFactory
    {
        /// <summary>
        /// The connector is shared by the repository, the version lookup and the processor, so all
        /// three work against the same database.
        /// </summary>
        public static MigrationItemProcessor CreateMigrationItemProcessor(IDbConnector dbConnector)
        {
            var repo = new MigrationItemRepository(dbConnector);
            // Every migration is instantiated on each call, whether or not it still needs to run.
            // The filter receives the repository so it can check each one against what is stored.
            var filter = new MigrationItemFilter(new IMigration[]
            {
                new MigrationGTU(),
                new Migration_3_9_1(),
                new Migration_3_9_2(),
                new MigrationV4(),
                new MigrationTerminkalender(),
                new MigrationGemarkungs(),
                new Migration_4_0_1(),
                new Migration_4_1_0(),
                new Migration_4_1_1(),
                new Migration_4_1_3(),
                new Migration_4_1_4(),
                new Migration_4_1_5(),
                new MigrationGEOgraf(),
                new Migration_ManagementCockpit(),
                new Migration_4_2_0(),
                new Migration_4_2_1(),
                new Migration_4_3(),
                new Migration_4_4(),
                new Migration_4_4_1(),
                new Migration_4_5(),
                new Migration_4_5_2(),
                new Migration_4_6(),
                new Migration_4_7(),
                new Migration_4_7_1(),
                new Migration_4_7_2(),
                new Migration_4_7_3(),
                new Migration_4_8_0(),
                new Migration_4_9(),
                new Migration_4_9_2(),
                new Migration_4_9_3(),
                new Migration_4_9_4(),
                new Migration_4_9_5(),
                new Migration_5_0_0(),
                new Migration_5_1_0(),
                new Migration_5_1_0_0_2(),
                new Migration_5_0_2(),
                new Migration_5_2_0_0_3(),
                new Migration_180129(),
                new Migration_180226(),
                new Migration_180305(),
                new Migration_180319(),
                new Migration_180418(),
                new Migration_180509(),
                new Migration_180514(),
                new Migration_180514_GoBD(),
                new Migration_180831(),
                new Migration_180831_BW_1(),
                new Migration_190704(),
                new Migration_191028(),
                new Migration_190305(),
                new Migration_190902_BwEnaio(),
                new Migration_200206(),
                new Migration_200629(),
                new Migration_200730(),
                new Migration_200703(),
                new Migration_200915(),
                new Migration_201116(),
                new Migration_201121(),
                new Migration_210203(),
                new Migration_210729(),
                new Migration_210921(),
                new Migration_210712(),
                new Migration_210518(),
                new Migration_211210(),
                new Migration_220321(),
                new Migration_211011(),
                new Migration_220126(),
                new Migration_220715(),
                new Migration_230621(),
                new Migration_240222(),
                new Migration_240522(),
                new Migration_250117(),
                new Migration_250514(),
                new Migration_250915(),
                new Migration_250929(),
                new Migration_251106(),
                new Migration_260301_Auskunft(),
                new Migration_260904()
            }, repo);
            // The selection is evaluated before the processor exists. Migrations recorded between
            // this call and the processor's run are therefore not reflected in this list.
            var migrations = filter.GetProcessMigrationItems();

            // Lazy defers reading WaitView.WaitController until the processor first asks for
            // Value. The wait view's controller therefore does not have to exist when the factory
            // runs.
            Lazy<IWaitController> lazyWaitController = new(() => WaitView.WaitController);

            // GetDbVersion is read at construction time, so the processor starts from the version
            // found here.
            return new MigrationItemProcessor(filter, dbConnector, lazyWaitController, MigrationItemRepository.GetDbVersion(dbConnector), migrations);
        }
    }
}
