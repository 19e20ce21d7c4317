/*
 * Builds the export summary for the selected Auftrag. InitZusammenfassung fills the cached
 * Ansätze, AuftragGemarkungen and Adressen from their controllers, writes Anlass and Hinweis onto
 * SelectedAuftrag, and has TypeBuilder assemble an auftragType. Assigning that to Auftrag
 * regenerates the HTML Zusammenfassung through ZusammenfassungGenerator. Selecting a different
 * Auftrag clears the caches and the built Auftrag, so the next InitZusammenfassung reloads
 * everything. SelectedAuftrag must be set before InitZusammenfassung, because each loader
 * dereferences it.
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
    internal class AuftragViewModel : IAuftragViewModel
    {
        private readonly Lazy<IAdressController> adressController;
        private readonly Lazy<IAuftragGemarkungController> auftragGemarkungController;
        private readonly Lazy<IZusätzlichedatenController> zusätzlichedatenController;
        private readonly Lazy<TypeBuilder> typeBuilder;
        private readonly Lazy<IAnsatzController> ansatzController;

        private IAuftrag selectedAuftrag;
        /// <summary>
        /// This is the built export object, and only setting it through the Auftrag property keeps
        /// Zusammenfassung in step.
        /// </summary>
        private PortalSNExport.Model.PortalSn.auftragType auftrag;
        /// <summary>
        /// Holds HTML markup produced by ZusammenfassungGenerator, not plain text.
        /// </summary>
        private string zusammenfassung;
        private IEnumerable<IAdresse> adressen;
        private IEnumerable<IAuftragGemarkung> auftragGemarkungen;
        private IEnumerable<IAnsatz> ansätze;

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public event PropertyChangedEventHandler PropertyChanged;

        public AuftragViewModel(
            Lazy<IAdressController> adressController,
            Lazy<IAuftragGemarkungController> auftragGemarkungController,
            Lazy<IZusätzlichedatenController> zusätzlichedatenController,
            Lazy<TypeBuilder> typeBuilder,
            Lazy<IAnsatzController> ansatzController)
        {
            this.adressController = adressController;
            this.auftragGemarkungController = auftragGemarkungController;
            this.zusätzlichedatenController = zusätzlichedatenController;
            this.typeBuilder = typeBuilder;
            this.ansatzController = ansatzController;
        }

        public IAuftrag SelectedAuftrag
        {
            get => selectedAuftrag;
            set
            {
                // Reselecting the same Auftrag keeps the cached lists and the built Auftrag.
                if (object.Equals(selectedAuftrag, value))
                {
                    return;
                }
                selectedAuftrag = value;
                OnSelectedAuftragChanged();
            }
        }

        public PortalSNExport.Model.PortalSn.auftragType Auftrag
        {
            get => auftrag;
            set
            {
                if (object.Equals(auftrag, value))
                {
                    return;
                }
                auftrag = value;
                OnAuftragChanged();
            }
        }

        public string Zusammenfassung
        {
            get => zusammenfassung;
            set
            {
                if (string.Equals(zusammenfassung, value, StringComparison.Ordinal))
                {
                    return;
                }
                zusammenfassung = value;
            }
        }

        public IEnumerable<IAdresse> Adressen
        {
            get => adressen;
            private set
            {
                if (object.Equals(adressen, value))
                {
                    return;
                }
                adressen = value;
            }
        }

        public IEnumerable<IAuftragGemarkung> AuftragGemarkungen
        {
            get => auftragGemarkungen;
            private set
            {
                if (object.Equals(auftragGemarkungen, value))
                {
                    return;
                }
                auftragGemarkungen = value;
            }
        }

        public IEnumerable<IAnsatz> Ansätze
        {
            get => ansätze;
            private set
            {
                if (object.Equals(ansätze, value))
                {
                    return;
                }
                ansätze = value;
            }
        }

        private void OnSelectedAuftragChanged()
        {
            ClearData();
        }

        private void OnAuftragChanged()
        {
            // When ClearData sets Auftrag to null, GetZusammenfassung returns an empty string, so
            // the summary is emptied as well.
            Zusammenfassung = ZusammenfassungGenerator.GetZusammenfassung(Auftrag);
        }

        public void InitZusammenfassung()
        {
            logger.Info("InitZusammenfassung");

            // The three lists must be loaded before CreateAuftrag reads them, and Anlass and
            // Hinweis are written onto SelectedAuftrag before it is passed to TypeBuilder. Anlass
            // and Hinweis are fetched again on every call, while the lists are fetched only once
            // per selected Auftrag.
            LoadAnsätze();
            LoadFlurStücke();
            SetAdressenDataSource();
            SetAnlassToAuftrag();
            SetHinweisToAuftrag();

            // Assigning through the property triggers OnAuftragChanged; if the new object equals
            // the old one, the summary is not regenerated.
            Auftrag = CreateAuftrag();
        }

        private void LoadAnsätze()
        {
            // Only null counts as "not loaded". An empty list returned by the controller is kept
            // and not fetched again.
            if (Ansätze != null)
            {
                return;
            }
            logger.Debug($"LoadAnsätze: AuftragId={SelectedAuftrag?.Id}");
            Ansätze = ansatzController.Value.GetAnsätze(SelectedAuftrag.Id);
        }

        private void LoadFlurStücke()
        {
            if (AuftragGemarkungen != null)
            {
                return;
            }
            logger.Info("LoadFlurStücke");
            AuftragGemarkungen = auftragGemarkungController.Value.GetAuftragGemarkunden(SelectedAuftrag.Id);
            // string.Join writes each item through its ToString.
            logger.Debug("Loaded " + string.Join(", ", AuftragGemarkungen));
        }

        private void SetAdressenDataSource()
        {
            if (Adressen != null)
            {
                return;
            }
            Adressen = adressController.Value.GetAdressenBy(SelectedAuftrag.Id);
        }

        private void SetAnlassToAuftrag()
        {
            logger.Debug($"SetAnlassToAuftrag: AuftragId={SelectedAuftrag?.Id}");
            // The controller is given the id before GetAuftragsAnlass. SetHinweisToAuftrag calls
            // GetAuftragshinweis without setting it again, so it depends on running after this
            // method.
            zusätzlichedatenController.Value.AuftragID = SelectedAuftrag.Id;
            SelectedAuftrag.Anlass = zusätzlichedatenController.Value.GetAuftragsAnlass();
        }

        private void SetHinweisToAuftrag()
        {
            logger.Debug($"SetHinweisToAuftrag: AuftragId={SelectedAuftrag?.Id}");
            SelectedAuftrag.Hinweis = zusätzlichedatenController.Value.GetAuftragshinweis();
        }

        private PortalSNExport.Model.PortalSn.auftragType CreateAuftrag()
        {
            logger.Debug($"CreateAuftrag");
            // Only the controller's selection from the loaded Ansätze reaches the builder, which
            // may be null, as the OrNull in its name says.
            var selectedAnsätze = ansatzController.Value.GetSelectedAnsätzeOrNull(Ansätze);
            return typeBuilder.Value.CreateAuftragType(SelectedAuftrag, Adressen, AuftragGemarkungen, selectedAnsätze);
        }

        private void ClearData()
        {
            // Auftrag is cleared last; setting it to null runs OnAuftragChanged, which also
            // empties Zusammenfassung.
            Ansätze = null;
            Adressen = null;
            AuftragGemarkungen = null;
            Auftrag = null;
        }
    }
}
