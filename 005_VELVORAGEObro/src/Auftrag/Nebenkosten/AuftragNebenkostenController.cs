/*
 * Keeps derived fields of a Nebenkosten row in step with user edits by listening to its data
 * table's ColumnChanged event. Changing the Nebenkostenart copies that type's Abrechnungsart into
 * the row when one is defined, then recomputes Betrag. Changing Anzahl recomputes Betrag, and
 * changing abgerechnet clears the Rechnungsdaten-Artikelstamm link. Prices and Abrechnungsarten
 * are looked up through the repository, which the controller reaches by casting its base
 * repository.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Auftrag.Nebenkosten.Dal;
using System;
using System.Data;

namespace VELVORA.GEObüro.Auftrag.Nebenkosten
{
    public class AuftragNebenkostenController : DataRowItemController<int[]>
    {
        private AuftragNebenkostenRepository AuftragNebenkostenRepository
        {
            get
            {
                return (AuftragNebenkostenRepository)base.DataTableRepository;
            }
        }
        public AuftragNebenkostenController(AuftragNebenkostenRepository repository, AuftragNebenkostenVerifier verifier) : base(repository, new[] { -1 })
        {
            Verifier = verifier;
            // Subscribing here means every column change on the table passes through
            // DataTable_ColumnChanged, including changes made by these handlers themselves.
            base.DataTableRepository.DataTable.ColumnChanged += DataTable_ColumnChanged;
        }

        private void SetAbrechnungsartFor(int? nebenkostenartId, DataRow row)
        {
            // A cleared Nebenkostenart leaves Abrechnungsart and the rest of the row as they were.
            if (!nebenkostenartId.HasValue) return;

            int? abrechnungsartId = AuftragNebenkostenRepository.GetAbrechnungsartFrom(nebenkostenartId.Value);

            // When the type defines no Abrechnungsart, any Abrechnungsart already in the row is
            // kept rather than cleared.
            if (IsInNebenkostenartEineAbrechnungsartDefiniert(abrechnungsartId))
            {
                row["#Abrechnungsart"] = abrechnungsartId;
            }
        }

        private bool IsInNebenkostenartEineAbrechnungsartDefiniert(int? abrechnungsartId)
        {
            return abrechnungsartId.HasValue;
        }

        private void DataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            switch (e.Column.ColumnName)
            {
                case "#Nebenkostenart":
                    {
                        int? nebenkostenartId = GetNebenkostenartId(e);
                        SetAbrechnungsartFor(nebenkostenartId, e.Row);

                        CalculateBetrag(e.Row);

                        break;
                    }
                case "Anzahl":
                    {
                        CalculateBetrag(e.Row);

                        break;
                    }
                case "abgerechnet":
                    {
                        ClearRechnungsdatenArtikelstamm(e.Row);

                        break;
                    }
            }
        }

        private int? GetNebenkostenartId(DataColumnChangeEventArgs e)
        {
            // The as-cast turns DBNull or any non-int value into null, which SetAbrechnungsartFor
            // then ignores.
            return e.Row[e.Column] as Int32?;
        }

        /// <summary>
        /// Bei mehrstückigen Artikeln wird bei Änderung der Anzahl der Preis neu berechnet und der Betrag aktualisiert
        /// </summary>
        private void CalculateBetrag(DataRow row)
        {
            var item = new AuftragNebenkostenItem(row);
            var price = AuftragNebenkostenRepository.GetPreisFromNebenkostenart(item.Nebenkostenart);

            // With a price of zero, the decimal default, Betrag is left as it is and Anzahl is not
            // touched.
            if (price != default)
            {
                if (!item.Anzahl.HasValue)
                {
                    item.Anzahl = 1;
                }

                // Example: a price of 12.50 with Anzahl 3 gives a Betrag of 37.50. With Anzahl
                // empty it is first set to 1, giving 12.50.
                item.Betrag = ((decimal)item.Anzahl.Value) * price;
            }
        }

        private void ClearRechnungsdatenArtikelstamm(DataRow row)
        {
            AuftragNebenkostenItem auftragNebenkostenItem = new AuftragNebenkostenItem(row);
            // Clearing happens on every change to abgerechnet, in either direction.
            auftragNebenkostenItem.RechnungsdatenArtikelstamm = default;
        }
    }
}
