/*
 * Shows and edits extra order data in a grid, with the column order depending on an order type.
 * Outside the designer, the constructor creates both repositories and registers the parameter
 * repository with the base grid. The constructor must have run this way before SetAuftragsart or
 * UpdateTableColumns are used, because otherwise the repository fields are null. SetAuftragsart
 * reads two comma-separated column lists for the type, builds the order from them, passes it to
 * the base and then refreshes the schema.
 */
using VELVORA.GEObüro.Auftrag.Userdaten;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using System;
using System.ComponentModel;
using System.Linq;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    using Data;

    public class GBAuftragUserdaten
        :GBUserdaten
    {
        

        /// <summary>
        /// Source of the per-type column lists read in SetAuftragsart.
        /// </summary>
        AuftragUserdatenRepository auftragRepository;
        private ZusätzlicheDatenParameterRepository repository;
        private readonly IDbConnector connector;


        public GBAuftragUserdaten(IDbConnector connector)
            : base("AuftragUserdaten", "Auftrag")
        {
            this.connector = connector;
            // In design mode, both repository fields stay null.
            if (System.Windows.Forms.Designer.DesignMode) return;
            this.auftragRepository = new AuftragUserdatenRepository();
            InitRepositories(this.connector);

        }


        private void InitRepositories(IDbConnector dbConnector)
        {
            // Uses the same two key strings that RefreshRepositoryColumns later passes to
            // SetTableColumns.
            this.repository = new ZusätzlicheDatenParameterRepository(dbConnector, "GBAuftragUserdaten", "_#Auftrag");
            this.SetUserdatenRepository(repository);
        }

        public void UpdateTableColumns()
        {
            RefreshRepositoryColumns();
        }

        private void RefreshRepositoryColumns()
        {
            repository.SetTableColumns("GBAuftragUserdaten", "_#Auftrag");
        }

        /// <summary>
        /// Setzt die Auftragsart. Die gesetzte Auftragsart bestimmt die Reihenfolge und Sichtbarkeit
        /// der Spalten
        /// </summary>
        /// <param name="art">Auftragsart</param>
        public void SetAuftragsart(int art)
        {
            // Die Sortierung der Spalten laden. Verwende, falls vorhanden, die Sortierung 
            // nach Sichtbarkeit. 
            var auftragsartDaten = GetAuftragsartDaten(art);
            var auftragsartSortierung = GetAuftragsartSortierung(art);
            // Ermittle die Spaltenreihenfolge anhand der vorhandenen Sortierung 
            string spaltenReihenfolge = GetSpaltenReihenfolge(auftragsartDaten, auftragsartSortierung);

            // Only null takes the else branch, so an empty string is passed on as a column order.
            if (IsAuftragsartSortierungNullOrEmpty(spaltenReihenfolge) == false)
            {
                SetSpaltenReihenfolge(spaltenReihenfolge);
            }
            else
            {
                // für diese Auftragsart wurden keine Daten hinterlegt. Zeige daher alle Spalten an
                SetSpaltenReihenfolge(null);
            }
            // Runs in both branches, after the new order is set.
            RefreshSchema();
        }

        private bool IsAuftragsartSortierungNullOrEmpty(string sortierung)
        {
            return sortierung == null;
        }

        private string GetAuftragsartDaten(int art)
        {
            return auftragRepository.GetAuftragsartDaten(connector, art);
        }
        private string GetAuftragsartSortierung(int art)
        {
            return auftragRepository.GetAuftragsartSortierung(connector, art);
        }

        private string GetSpaltenReihenfolge(string auftragsartDaten, string auftragsartSortierung)
        {
            string spaltenReihenfolge = null;

            // The stored sorting wins, and the type data is the fallback; this stays null only if
            // both are null.
            spaltenReihenfolge = auftragsartSortierung ?? auftragsartDaten;

            if (CanFilterSortierung(auftragsartDaten, auftragsartSortierung))
            {
                // Example: data "A,B,C" and sorting "C,X,A" give "C,A".
                spaltenReihenfolge = FiltereSortierungNachAktivenSpalten(auftragsartDaten, auftragsartSortierung);
            }

            return spaltenReihenfolge;
        }

        private bool CanFilterSortierung(string daten, string sortierung)
        {
            return ExistsAuftragsartDaten(daten) && GetAuftragsartSortierungVorhanden(sortierung);
        }

        private string FiltereSortierungNachAktivenSpalten(string auftragsartDaten, string auftragsartSortierung)
        {
            var aktiveSpalten = auftragsartDaten.Split(',');
            // Entries must match exactly, with no trimming, so " A" does not match "A". The
            // sorting's order and any duplicates are kept.
            var gefilterteSortierung = auftragsartSortierung.Split(',').Where(spalte => aktiveSpalten.Contains(spalte));
            return string.Join(",", gefilterteSortierung);
        }

        private bool GetAuftragsartSortierungVorhanden(string auftragsartSortierung)
        {
            return auftragsartSortierung != null;
        }

        private bool ExistsAuftragsartDaten(string auftragsartDaten)
        {
            return auftragsartDaten != null;
        }
        
        public bool ExistsColumns()
        {
            // True once the base has a column collection, even if it is empty.
            return Columns != null;
        }
    }
}
