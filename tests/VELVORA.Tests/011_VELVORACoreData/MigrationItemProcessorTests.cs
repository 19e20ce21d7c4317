/*
 * Tests how MigrationItemProcessor runs migration steps in order and records the finished ones.
 * StepItem turns a delegate into a step. Filter accepts every step and acts as its own migration
 * repository, keeping the descriptions written to the migration table in a list. A step that
 * throws CancelMigrationItemException stays unprocessed while later steps still run; any other
 * exception stops processing with a DatabaseMigrationException that names the step.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using Xunit;

namespace VELVORA.Tests.CoreData
{
    public class MigrationItemProcessorTests
    {
        private class StepItem : MigrationItem
        {
            private readonly Action<MigrationItem> step;

            public StepItem(string name, Action<MigrationItem> step) : base(Guid.NewGuid(), name)
            {
                this.step = step;
            }

            /// <summary>
            /// The step receives its own item, so it can raise a cancel exception for itself.
            /// </summary>
            protected override void ProcessMigration() => step(this);
        }

        /// <summary>
        /// Offers every item and records what the processor writes to the migration table.
        /// </summary>
        private class Filter : IMigrationItemFilter, IMigrationItemRepository
        {
            public readonly List<string> Recorded = new List<string>();
            public IMigrationItemRepository Repository => this;
            public List<MigrationItem> GetProcessMigrationItems() => null;
            public bool ShouldProcessMigration(MigrationItem migrationItem) => true;
            public IEnumerable<string> GetMigratedItems() => Recorded;
            public void MarkForMigrationAfterTransaction(Guid guid, bool mark = true) { }
            public void MarkForMigrationAfterTransaction(string guid, bool mark = true) { }
            /// <summary>
            /// Only the description is kept, and the processor passes the step's name, as the
            /// expected A and C show.
            /// </summary>
            public void AddItemToTable(Guid guid, string description) => Recorded.Add(description);
        }

        [Fact]
        public void Process_RecordsDoneStepsAndLeavesCancelledStepsOpen()
        {
            var filter = new Filter();
            var items = new List<MigrationItem>
            {
                new StepItem("A", item => { }),
                new StepItem("B", item => throw new CancelMigrationItemException(item)),
                new StepItem("C", item => { })
            };
            var processor = new MigrationItemProcessor(filter, new DummyDbConnector(),
                new Lazy<IWaitController>(() => new WaitController(() => false)), "1", items);

            processor.Process();

            // B is missing from the record, yet C still ran after it.
            Assert.Equal(new[] { "A", "C" }, filter.Recorded);
            Assert.False(items[1].Processed);
        }

        [Fact]
        public void Process_ReportsTheFailingStep()
        {
            var items = new List<MigrationItem> { new StepItem("Kaputt", item => throw new InvalidOperationException("x")) };
            var processor = new MigrationItemProcessor(new Filter(), new Connector(),
                new Lazy<IWaitController>(() => new WaitController(() => false)), "1", items);

            var e = Assert.Throws<DatabaseMigrationException>(() => processor.Process());

            // The exception names the failing step and keeps the step's own exception as
            // InnerException.
            Assert.Equal("Kaputt", e.Name);
            Assert.IsType<InvalidOperationException>(e.InnerException);
        }

        /// <summary>
        /// A connector without database whose transaction state can be asked for.
        /// </summary>
        private class Connector : DummyDbConnector, IDbConnector
        {
            /// <summary>
            /// An explicit interface implementation makes Transaction null when asked through
            /// IDbConnector, while everything else comes from the dummy connector.
            /// </summary>
            System.Data.OleDb.OleDbTransaction IDbConnector.Transaction => null;
        }
    }
}
