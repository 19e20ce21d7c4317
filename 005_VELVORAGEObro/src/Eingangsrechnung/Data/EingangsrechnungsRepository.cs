/*
 * Loads and saves one incoming invoice row together with its positions, which live in a child
 * repository whose query shares this repository's invoice ID. Saving runs through base-class
 * hooks. OnSaving cascades a deletion to the positions and records whether the invoice was unpaid
 * before the edit. OnSaved copies the invoice's postings as payment postings once a payment date
 * is set. AfterUpdate fills the counter-account and any empty position columns from the invoice
 * before saving the positions. The remaining public methods run direct SQL for deletion, counts
 * and document-number lookups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Eingangsrechnung.Data
{
    public class EingangsrechnungsRepository : DataRowItemRepository<Eingangsrechnung, IEingangsrechnung>
    {
        #region Attribute
        private EingangsrechnungsPositionsRepository positionen;
        /// <summary>
        /// Payment date before the edit; reset to null on each load.
        /// </summary>
        private DateTime? bezahltAmOriginal;
        /// <summary>
        /// Set in OnSaving and read in OnSaved, carrying the decision between the two hooks of one
        /// save.
        /// </summary>
        private bool shouldSetZahlungsbuchung;

        /// <summary>
        /// Invoice columns copied into a new or modified position only where the position's own
        /// value is empty.
        /// </summary>
        private readonly List<string> copySpalten = new List<string>
        {
            "Belegnr",
            "Rechnungsnr",
            "Datum",
            "#Firma",
            "#Konto#Gegenkonto"
        };

        private readonly Lazy<IGEObüroParameter> parameter;
        #endregion

        #region Properties

        public EingangsrechnungsPositionsRepository Positionen
        {
            get { return positionen; }
            set
            {
                // Assigning the same repository again raises no PropertyChanged.
                if (Equals(positionen, value)) return;
                positionen = value;
                OnPropertyChanged(nameof(Positionen));
            }
        }
        #endregion

        /// <summary>
        /// The invoice query of this repository; its Id is the ID of the invoice loaded.
        /// </summary>
        private IIdSupporting IdQuery => (IIdSupporting)Query;

        public EingangsrechnungsRepository(IDbConnector connector, IFirmaSelection firma, Lazy<IGEObüroParameter> parameter) : base(connector, new EingangsrechnungQuery())
        {
            this.parameter = parameter;
            // The positions query shares IdQuery, so setting IdQuery.Id, as AfterUpdate does,
            // selects the invoice whose positions are loaded and saved.
            EingangsrechnungsPositionsQuery query = new EingangsrechnungsPositionsQuery(IdQuery);
            Positionen = new EingangsrechnungsPositionsRepository(connector, query, firma);
        }

        protected override bool HasChangesIntern()
        {
            // Unsaved position edits also count as changes of the invoice.
            return base.HasChangesIntern() || Positionen.HasChanges();
        }


        protected override void OnLoaded()
        {
            // New invoice rows default to Lastschrift false instead of DBNull.
            DataTable.Columns["Lastschrift"].DefaultValue = false;
            Positionen.Load();
            base.OnLoaded();
            // Reset after loading so a payment date from an earlier save cannot affect the next
            // one.
            bezahltAmOriginal = null;
        }

        protected override void OnSaving(OleDbDataAdapter adapter)
        {
            base.OnSaving(adapter);
            // Assumes the invoice is the first row of DataTable.
            DataRow rechnungsRow = DataTable.Rows[0];

            if (rechnungsRow.RowState == DataRowState.Deleted)
            {
                //alle Positionen als gelöscht markieren
                foreach (DataRow positionsRow in Positionen.DataTable.Rows.Cast<DataRow>().ToList())
                {
                    positionsRow.Delete();
                }
                // Positions are saved here so that their deletion is written along with the
                // invoice's.
                Positionen.Save();
            }
            else if (rechnungsRow.RowState == DataRowState.Modified)
            {
                // The Original version gives the value before the edit, for example null if the
                // invoice had not been paid until now.
                bezahltAmOriginal = rechnungsRow["bezahlt_am", DataRowVersion.Original] as DateTime?;
            }
            bool datensatzWurdeGeändert = rechnungsRow.RowState == DataRowState.Added || rechnungsRow.RowState == DataRowState.Modified;
            bool wurdeNichtBezahat = !bezahltAmOriginal.HasValue;
            // Example: a modified invoice whose original bezahlt_am was null sets the flag, while
            // one already paid before the edit does not. A new row uses bezahltAmOriginal as left
            // by the last load or save.
            shouldSetZahlungsbuchung = datensatzWurdeGeändert && wurdeNichtBezahat;
        }

        /// <summary>
        /// Copies the invoice's own GBBuchung rows as payment postings: amount negated, date
        /// replaced by the payment date, and Buchungsart set to Zahlung (-1), which the due list
        /// (FälligkeitsListeQuery) sums up as paid.
        /// </summary>
        private DataTable GetBuchungenFromEingangsrechnung(DateTime datum, int eingangsRechnungId)
        {
            // Example: for invoice 42, one row is returned per GBBuchung row of invoice 42, each
            // with its Betrag negated.
            string buchungenExportQuery = $@"
			SELECT CAST('{datum.ToIso8601()}' as datetime) Datum,
	-Betrag Betrag,
	#Konto,
	UStSatz,
	{(int)BuchungsArt.Zahlung} #Buchungsart,
	buchen,
	Belegnr,
	RechnungsNr,
	#Konto#Gegenkonto,
	#Firma,
	#Eingangsrechnung,
	#Kostenstelle,
	Buchungstext,
	Signatur
FROM GBBuchung
WHERE #Eingangsrechnung={eingangsRechnungId};
";
            return connector.CreateTableAndFill(buchungenExportQuery);
        }

        protected override void OnSaved()
        {
            base.OnSaved();

            // Nothing is posted when the flag is off or when the saved invoice still has no
            // payment date.
            if (shouldSetZahlungsbuchung)
            {
                var eingangsrechnung = new Eingangsrechnung(DataTable.Rows[0]);
                if (eingangsrechnung.BezahltAm.HasValue)
                {
                    // The returned table is disposed once the bulk insert finishes.
                    using (var buchungenFromEingangsrechnung = GetBuchungenFromEingangsrechnung(eingangsrechnung.BezahltAm.Value, eingangsrechnung.Id))
                        {
                            BuchungsStore store = new BuchungsStore(connector, parameter.Value);
                            // This column list names the columns selected in
                            // GetBuchungenFromEingangsrechnung, so the two must be changed
                            // together.
                            store.BulkBuchungen("Datum,Betrag,#Konto,UStSatz,#Buchungsart,buchen,Belegnr,RechnungsNr,#Konto#Gegenkonto,#Firma,#Eingangsrechnung,#Kostenstelle,Buchungstext, Signatur", buchungenFromEingangsrechnung);
                        }
                }
            }

        }

        protected override void AfterUpdate()
        {
            base.AfterUpdate();

            if (DataTable.Rows.Count > 0)
            {
                DataRow rechnungsRow = DataTable.Rows[0];
                // True for added or modified invoices; such an invoice passes its RechnungsNr to
                // every position.
                bool eingangsrechnungIsGebucht = rechnungsRow.RowState != DataRowState.Deleted && !(rechnungsRow.RowState == DataRowState.Unchanged);
                // The counter-account is refreshed from the supplier's creditor account, or set to
                // DBNull when the address has none. The cast requires #Adresse to hold an int.
                rechnungsRow["#Konto#Gegenkonto"] = GetGegenkontoId((int)rechnungsRow["#Adresse"]) ?? (object)DBNull.Value;

                foreach (DataRow positionsRow in Positionen.DataTable.Rows)
                {
                    // Only new or modified positions are filled from the invoice; unchanged ones
                    // keep their values.
                    bool wasNewOrModified = positionsRow.RowState != DataRowState.Deleted && !(positionsRow.RowState == DataRowState.Unchanged);
                    if (eingangsrechnungIsGebucht)
                        positionsRow["RechnungsNr"] = rechnungsRow["RechnungsNr"];
                    if (wasNewOrModified)
                    {
                        copySpalten.ForEach(spalte =>
                        {
                            if (positionsRow[spalte] is DBNull || positionsRow[spalte] == null)
                            {
                                positionsRow[spalte] = rechnungsRow[spalte];
                            }
                        });
                        // An empty position account falls back to the invoice's counter-account
                        // set just above.
                        if (positionsRow["#Konto"] is DBNull || positionsRow["#Konto"] == null)
                        {
                            positionsRow["#Konto"] = rechnungsRow["#Konto#Gegenkonto"];
                        }
                    }
                }
                // Marks the invoice row, including the values set above, as Unchanged.
                rechnungsRow.AcceptChanges();
                // The positions repository saves against this ID through the shared query.
                IdQuery.Id = rechnungsRow["ID"];
                Positionen.Save();
            }
        }

        public int CountGebuchteBuchungen()
        {
            string id = IdQuery.Id.ToString();
            // Counts the invoice's GBBuchung rows whose buchen flag is 0.
            var sql = $"\r\nselect count(ID) \r\nfrom GBBuchung \r\nwhere #Eingangsrechnung={id} and buchen=0\r\n";
            return (int)connector.CreateCommand(sql).ExecuteScalar();
        }

        public void Delete(IEingangsrechnung item)
        {
            // Deletes by the query's invoice ID, not by an ID read from item.
            string id = IdQuery.Id.ToString();

            // The Nebenkosten IDs are captured before the postings are deleted, because the link
            // lives in GBBuchung. Only Nebenkosten that are not yet billed and have no
            // _RechnungsdatenArtikelstamm are removed.
            string sql = $@";
declare @nebenkosten table(id int);
INSERT INTO @nebenkosten
	select #Nebenkosten
	from GBBuchung
	where #Eingangsrechnung = {id};

DELETE GBBuchung WHERE #Eingangsrechnung={id};
DELETE GBNebenkosten WHERE GBNebenkosten.ID in (select id from @nebenkosten) AND _RechnungsdatenArtikelstamm IS NULL AND abgerechnet=0;
DELETE GBEingangsrechnung WHERE ID={id};
";
            connector.CreateCommand(sql).ExecuteNonQuery();

            // The linked Vorgang goes through three delete calls: its appointments first, the
            // Vorgang itself last.
            if (item.VorgangsId.HasValue)
            {
                var vorgangsId = item.VorgangsId.Value;
                Vorgang.DeleteConnectedAppointments(vorgangsId, null);
                Vorgang.DeleteVorgangÜbergeordnet(vorgangsId);
                Vorgang.DeleteVorgang(vorgangsId);
            }

            if (item.DokumentId.HasValue)
                DeleteDokument(item.DokumentId.Value);
        }

        private void DeleteDokument(int id)
        {
            string sql = "delete GBDokument where ID=" + id;
            connector.CreateCommand(sql).ExecuteNonQuery();
        }

        public bool ExistsBelegNr(int? belegNr)
        {
            var sql = $"select ID from GBBuchung where Belegnr = '{belegNr}'";

            // True when any posting carries this Belegnr.
            return connector.CreateCommand(sql).ExecuteScalar() != null;
        }

        public int? GetGegenkontoId(int lieferantId)
        {
            const string sqlGetGegenkonto = @"
select #Konto#Kreditor
from GBAdresse where ID = {0}
							";
            // Returns null when the address has no creditor account or does not exist.
            return (connector.CreateCommand(string.Format(sqlGetGegenkonto, lieferantId)).ExecuteScalar() as int?);
        }

        public string GetBelegnummerPrefixOf(int firma)
        {
            const string sqlBelegnummerPrefix = @"
select [Belegnr_Präfix] 
from GBFirma 
where ID={0}";

            // ToString on the scalar throws NullReferenceException if no GBFirma row has this ID,
            // because ExecuteScalar then returns null.
            return connector.CreateCommand(string.Format(sqlBelegnummerPrefix, firma)).ExecuteScalar().ToString();
        }

        public string GetMaxBelegnummer(int? firma, string firmaPrefix, string jahr, string nächstesJahr)
        {
            const string sqlMaxBelegnummer = @"
select max(Belegnr) 
from GBBuchung 
where #Eingangsrechnung is not null and Belegnr> {0}{1}00000  and Belegnr< {2}{3}00000
			and #Firma={4}";
            const string sqlMaxBelegnummerOhneFirma = @"
select max(Belegnr) 
from GBBuchung 
where #Eingangsrechnung is not null and Belegnr> ";
            // Example with firm: prefix "7", jahr "24" and nächstesJahr "25" give the range
            // Belegnr > 72400000 and < 72500000. Without a firm, the range is 240000 to 250000.
            string sql = firma.HasValue ? string.Format(sqlMaxBelegnummer, firmaPrefix, jahr, firmaPrefix, nächstesJahr, firma) :
                sqlMaxBelegnummerOhneFirma + jahr + "0000  and Belegnr< " + nächstesJahr + "0000";

            // When no posting matches, max returns NULL, which comes back as DBNull before
            // ToString.
            return connector.CreateCommand(sql).ExecuteScalar().ToString();
        }
    }
}
