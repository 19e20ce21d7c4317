/*
 * Holds the Ansätze of one selected Auftrag and loads them on demand through a lazily created
 * controller. Changing SelectedAuftragId throws away any loaded list, so Ansätze stays null until
 * InitAnsätze is called for the new id.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.Contracts.ViewModels;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.AuftragsexportSNExport.BL.ViewModels
{
    internal class AnsatzViewModel : IAnsatzViewModel
    {
        /// <summary>
        /// Lazy delays creating the controller until InitAnsätze first needs it.
        /// </summary>
        private readonly Lazy<IAnsatzController> ansatzController;

        private int? selectedAuftragId;
        private IEnumerable<IAnsatz> ansätze;

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public event PropertyChangedEventHandler? PropertyChanged;

        public AnsatzViewModel(
            Lazy<IAnsatzController> ansatzController)
        {
            this.ansatzController = ansatzController;
        }

        public int? SelectedAuftragId
        {
            get => selectedAuftragId;
            set
            {
                // The static object.Equals boxes both nullable ints, so two nulls count as equal.
                // Setting the same id again, null included, keeps the list already loaded.
                if (int.Equals(selectedAuftragId, value))
                {
                    return;
                }
                selectedAuftragId = value;
                OnSelectedAuftragIdChanged();
            }
        }

        public IEnumerable<IAnsatz> Ansätze
        {
            get => ansätze;
            set
            {
                // The sequences are compared as references or by their own Equals, not element by
                // element.
                if (object.Equals(ansätze, value))
                {
                    return;
                }
                ansätze = value;
            }
        }

        private void OnSelectedAuftragIdChanged()
        {
            // Null means "not loaded for the current id", so a list from an earlier Auftrag is
            // never shown for a new one.
            Ansätze = null;
        }

        public void InitAnsätze()
        {
            // Without an id nothing is loaded, and Ansätze stays as it is, which is null after any
            // id change.
            if (SelectedAuftragId == null)
            {
                return;
            }
            logger.Debug($"InitAnsätze: AuftragId={SelectedAuftragId}");
            Ansätze = ansatzController.Value.GetAnsätze(SelectedAuftragId.Value);
        }
    }
}
