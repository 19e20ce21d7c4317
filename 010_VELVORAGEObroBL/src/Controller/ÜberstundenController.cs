/*
 * Controller that asks for confirmation before saving and runs the save inside a repository
 * transaction. The Saving handler cancels the save when the user answers no. OnSaving commits only
 * when the base save succeeds, then creates the report after the transaction block has closed.
 * callSavingInTransaction is cleared in the constructor, and OnSaving opens its own transaction
 * around base.OnSaving.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.BL.Controller
{
    public class ÜberstundenController : DefaultController
    {
        private readonly Lazy<IUserCommunicator> userCommunicator;

        public ÜberstundenController(ItemRepository<IÜberstundenItem> repository, Lazy<IReportGenerator> reportGenerator, Lazy<IUserCommunicator> userCommunicator)
            : base(repository, reportGenerator)
        {
            this.userCommunicator = userCommunicator;
            Saving += Controller_Saving;

            callSavingInTransaction = false;
        }

        private void Controller_Saving(object sender, CancelEventArgs e)
        {
            // A "no" answer sets Cancel to true; a "yes" answer leaves the save running.
            e.Cancel = !userCommunicator.Value.Question("Überstunden", "Wirklich ausbezahlen?");
        }

        protected override bool OnSaving()
        {
            bool saved = false;

            using (IDbConnectorTransaction transaction = Repository.CreateTransaction())
            {
                saved = base.OnSaving();

                if (saved)
                {
                    transaction.Commit();
                }
            }

            // The report is created only on success, and only after the transaction has been
            // disposed.
            if (saved)
            {
                CreateReport(false);
            }

            return saved;
        }
    }
}
