/*
 * Runs an ordered list of migration items around a single database transaction and reports
 * progress through a wait dialog and two events. Process begins the transaction. It runs each
 * item's main step where the filter allows it, plus its after-transaction step without recording,
 * and then commits. It then runs every after-transaction step again, recording per item in the
 * filter's repository whether it still has to be repeated. The item in progress and the first
 * after-transaction failure live in fields shared by all passes. On failure Process rolls back if
 * a transaction is still open and wraps the error with the item in progress, if there is one.
 */
using VELVORA.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using VELVORA.Core.Collections;
using System.Reflection.Emit;
using VELVORA.Core.Contracts.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts;

namespace VELVORA.Core.Data
{
    public class MigrationItemProcessor : IMigrationItemProcessor
    {
        /// <summary>
        /// Set as each item starts and reset at the start of Process, so the catch in Process can
        /// name the item that was running when an exception escaped.
        /// </summary>
        private MigrationItem currentProcessingMigrationItem;
        private IMigrationItemFilter migrationItemFilter;
        private readonly Lazy<IWaitController> waitController;

        /// <summary>
        /// The version of database associated with the migration.
        /// </summary>
        public string DbVersion { get; }

        private List<MigrationItem> processMigrationItemList;

        /// <summary>
        /// First item whose after-transaction step failed in a recording pass. While its exception
        /// below is non-null, AfterTransactionItemCanceled is true, so the remaining items of that
        /// pass are only marked for repeat.
        /// </summary>
        private IMigrationItem afterMigrationExceptionItem;
        /// <summary>
        /// Reset to null at the start of every pass, so the cancel state does not carry from one
        /// pass into the next.
        /// </summary>
        private Exception afterTransactionException;
        
        public MigrationItemProcessor(
            IMigrationItemFilter migrationItemFilter, 
            IDbConnector dbConnector, 
            Lazy<IWaitController> waitController,
            string dbVersion, 
            List<MigrationItem> processMigrationItemList)
        {
            // DbConnector is a static member of MigrationItem, so this assignment is shared by
            // every item, and the transaction helpers below call through it.
            MigrationItem.DbConnector = dbConnector;
            this.waitController = waitController;
            DbVersion = dbVersion;
            this.processMigrationItemList = processMigrationItemList;
            this.migrationItemFilter = migrationItemFilter;
        }


        /// <summary>
        /// Returns the Guid and name of every configured item in list order, whether or not the
        /// filter would run it; an empty list gives an empty array.
        /// </summary>
        public KeyValuePair<Guid, string>[] GetProcessItems()
        {
            var result = new List<KeyValuePair<Guid, string>>();
            foreach (var migrationItem in processMigrationItemList)
            {
                var item = new KeyValuePair<Guid, string>(migrationItem.Guid, migrationItem.Name);
                result.Add(item);
            }
            return result.ToArray();
        }

        public event EventHandler<DatabaseMigrationEventArgs> ProcessingItem;
        public event EventHandler<DatabaseMigrationEventArgs> ProcessedItem;

        public void Process()
        {
            currentProcessingMigrationItem = null;
            BeginTransaction();

            try
            {
                // Order for items A and B when the filter allows both: A.Process,
                // A.ProcessAfterTransaction(false), B.Process, B.ProcessAfterTransaction(false),
                // commit, then A.ProcessAfterTransaction(true) and
                // B.ProcessAfterTransaction(true). The recording pass therefore only starts after
                // the main steps are committed.
                MigrateAllItems(afterTransaction: false);
                CommitTransaction();
                MigrateAllItems(afterTransaction: true);
            }
            catch (Exception e)
            {
                // Rollback only acts while a transaction is open, so a failure after the commit
                // leaves the committed changes in place.
                RollbackTransaction();
                // Captured before the retry, because the retry overwrites
                // currentProcessingMigrationItem while it walks the list again.
                var item = currentProcessingMigrationItem;
                // Unless an after-transaction failure was recorded, every item's after-transaction
                // step is run once more with recording off and its errors swallowed.
                if (false == AfterTransactionItemCanceled())
                {
                    RetryAfterTransactionFailedMigrationItem();
                }
                // If no item had started, item is null and the exception is not rethrown;
                // otherwise it is wrapped together with the item.
                ThrowDatabaseException(e, item);
            }
        }

        private void RetryAfterTransactionFailedMigrationItem()
        {
            try
            {
                MigrateAllItems(afterTransaction: true, processWhileCommit: false);
            }
            catch
            {

            }
        }

        private void ThrowDatabaseException(Exception exeption, MigrationItem item)
        {
            if (item == null)
                return;

            throw new DatabaseMigrationException(item, exeption);
        }

        private void RollbackTransaction()
        {
            if (MigrationItem.DbConnector.ExistTransaction() == false)
                return;
            
            MigrationItem.DbConnector.RollbackTransaction();
        }

        private void BeginTransaction()
        {
            MigrationItem.DbConnector.BeginTransaction();
        }
        
        private void CommitTransaction()
        {
            MigrationItem.DbConnector.CommitTransaction();
        }

        private void MigrateAllItems(bool afterTransaction)
        {
            // The pass inside the transaction does not record; the pass after the commit records
            // failures and sets or clears repeat flags in the repository.
            MigrateAllItems(afterTransaction, processWhileCommit: afterTransaction);
        }

        private void MigrateAllItems(bool afterTransaction, bool processWhileCommit)
        {
            try
            {               
                ShowMigrationStartInfo();
                afterTransactionException = null;
                
                ProgressItems(item =>
                {
                    ProcessItem(item, afterTransaction, processWhileCommit);
                });
            }
            catch
            {
                // Errors in the transaction pass propagate so Process can roll back. In an
                // after-transaction pass they are swallowed, except that a recording pass throws
                // the recorded item failure instead, and throws nothing if none was recorded.
                if (!afterTransaction)
                    throw;

                if (processWhileCommit)
                    ThrowDatabaseMigrationException();
            }
            finally
            {
                // Runs on every exit, including the rethrow, so the dialog is hidden even when the
                // pass fails.
                HideMigrationInfo();
            }
        }

        private void HideMigrationInfo()
        {
            waitController.Value.Hide();
        }

        private void ShowMigrationStartInfo()
        {
            waitController.Value.Show("Migration startet", "", null);
        }

        private void ThrowDatabaseMigrationException()
        {
            if (null == afterMigrationExceptionItem)
                return;

            throw new DatabaseMigrationException(afterMigrationExceptionItem, afterTransactionException);
        }

        private void ProgressItems(Action<MigrationItem> action)
        {
            // Sets the dialog caption to each item's name before running the action on it, in list
            // order.
            foreach (var item in processMigrationItemList)
            {
                ShowTextForMigrationItemInfo(item);
                action(item);
            }
        }

        private void ShowTextForMigrationItemInfo(MigrationItem item)
        {
            waitController.Value.Caption = item.Name;
        }

        /// <summary>
        /// Per item: ProcessingItem, main step (transaction pass only), after-transaction step or
        /// repeat mark, then ProcessedItem. ProcessingItem is raised in every pass, so an item is
        /// announced once per pass.
        /// </summary>
        private void ProcessItem(MigrationItem migrationItem, bool afterTransaction, bool processWhileCommit)
        {
            currentProcessingMigrationItem = migrationItem;

            OnProcessingItem(migrationItem);

            ProcessAllMigrationsInOneTransaction(migrationItem, afterTransaction);
            ProcessAllMigrationAfterTransactionOrMarkForRepeat(migrationItem, processWhileCommit);

            OnProcessedItem(migrationItem);
        }

        private void ProcessAllMigrationAfterTransactionOrMarkForRepeat(MigrationItem migrationItem, bool processWhileCommit)
        {
            // Once an earlier item failed in a recording pass, later items are not run but only
            // flagged in the repository for repeat. Example: with A, B and C, a failure in A
            // leaves B and C flagged and unrun.
            if (processWhileCommit 
                && AfterTransactionItemCanceled())
            {
                MarkForMigrationAfterTransaction(migrationItem);
            }
            else
            {
                ProcessAllMigrationsAfterTransaction(migrationItem, processWhileCommit);
            }
        }

        private void ProcessAllMigrationsAfterTransaction(MigrationItem migrationItem, bool processWhileCommit)
        {
            // In a recording pass a success clears the item's repeat flag, and a failure sets it
            // and records the exception. Without recording, exceptions are ignored and no flag
            // changes.
            try
            {
                ProcessAfterTransaction(migrationItem, processWhileCommit);

                if (processWhileCommit)
                {
                    MarkForProcessedAfterTransaction(migrationItem);
                }
            }
            catch (Exception e)
            {
                if (processWhileCommit)
                {
                    MarkForMigrationAfterTransaction(migrationItem);
                    SaveExceptionStateAfterTransaction(migrationItem, e);
                }
            }
        }

        private void ProcessAllMigrationsInOneTransaction(MigrationItem migrationItem, bool afterTransaction)
        {
            if (false == afterTransaction)
            {
                // Items the filter rejects are neither processed nor added to the table.
                if (VerifyIfMigrationItemIsNotYetProcessed(migrationItem))
                {
                    Process(migrationItem);
                    AddItemToTable(migrationItem, migrationItem.Name);
                }
            }
        }

        private bool VerifyIfMigrationItemIsNotYetProcessed(MigrationItem migrationItem)
        {
            return migrationItemFilter.ShouldProcessMigration(migrationItem);
        }

        private void Process(MigrationItem migrationItem)
        {
            migrationItem.Process();
        }

        private void SaveExceptionStateAfterTransaction(MigrationItem migrationItem, Exception e)
        {
            // Only the first failure of a pass is kept; later ones return here because the cancel
            // state is already set.
            if (AfterTransactionItemCanceled())
                return;

            afterMigrationExceptionItem = migrationItem;
            afterTransactionException = e;
        }

        private bool AfterTransactionItemCanceled()
        {
            return false == (afterTransactionException == null);
        }

        private void AddItemToTable(MigrationItem migrationItem, string name)
        {
            // Only items that report Processed are stored. They are stored with the repeat flag
            // set, so the recording pass after the commit clears it once their after-transaction
            // step succeeds.
            if (false == migrationItem.Processed)
                return;

            var guid = migrationItem.Guid;

            migrationItemFilter.Repository.AddItemToTable(guid, name);
            migrationItemFilter.Repository.MarkForMigrationAfterTransaction(guid, true);
        }

        private void ProcessAfterTransaction(MigrationItem migrationItem, bool processWhileCommit)
        {
            migrationItem.ProcessAfterTransaction(processWhileCommit);
        }

        private void MarkForProcessedAfterTransaction(MigrationItem migrationItem)
        {
            MarkForMigrationAfterTransaction(migrationItem, false);
        }

        private void MarkForMigrationAfterTransaction(MigrationItem migrationItem, bool mark = true)
        {
            migrationItemFilter.Repository.MarkForMigrationAfterTransaction(migrationItem.Guid.ToString(), mark);
        }

        private void OnProcessingItem(MigrationItem item)
        {
            if (null == ProcessingItem)
                return;

            var args = new DatabaseMigrationEventArgs(item.Guid, item.Name, item.Info);
            ProcessingItem(this, args);
        }

        private void OnProcessedItem(MigrationItem item)
        {
            if (null == ProcessedItem)
                return;

            // Unlike ProcessingItem, ProcessedItem is raised only for items that report Processed.
            if (false == item.Processed)
                return;

            var args = new DatabaseMigrationEventArgs(item.Guid, item.Name, item.Info);
            ProcessedItem(this, args);
        }
    }
}
