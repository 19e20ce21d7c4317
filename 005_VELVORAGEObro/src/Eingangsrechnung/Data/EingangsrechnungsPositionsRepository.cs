/*
 * Loads, edits and saves the booking rows of one incoming invoice and keeps their Nebenkosten
 * records and signatures in step. OnLoaded sets column defaults before the rows are used, and
 * OnSaving fills a missing Firma on new rows. The RowUpdating handler attached in
 * CreateCommandBuilder runs before each row is written: it sets the invoice link, creates, updates
 * or deletes the matching GBNebenkosten record through extra commands, and signs new rows and rows
 * marked Unverändert. Add builds new positions through the position class so its amount rules
 * apply.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace VELVORA.GEObüro.Eingangsrechnung.Data
{
	/// <summary>
	/// Stellt die Positionen einer Eingangsrechnung bereit.
	/// </summary>
	public class EingangsrechnungsPositionsRepository : DataRowItemRepository<EingangsRechnungPosition, IEingangsRechnungPosition>
	{
		private readonly IFirmaSelection firma; 
		private bool verifyBuchungen = false;
		public bool VerifyBuchungen 
		{ 
			get => verifyBuchungen;
			set
			{
				if(verifyBuchungen == value)
					return;

				verifyBuchungen = value;
				OnPropertyChanged("VerifyBuchungen");
			}
		}

		public EingangsrechnungsPositionsRepository(IDbConnector connector, ISelectQuery query, IFirmaSelection firma)
			: base(connector, query)
		{
			this.firma = firma;
		}
		protected override void OnLoaded()
		{
			// The defaults apply to rows created later, for example by Add. Such rows start with
			// Buchen true, the configured tax rate and Buchungsart 11, which is the art that makes
			// Netto feed NebenkostenBetrag.
			dataTable.Columns[GBBuchung.ColumnNameBuchen].DefaultValue = true;
			dataTable.Columns[GBBuchung.ColumnNameUstSatz].DefaultValue = GEObüroMain.GBEinstellungen.Umsatzsteuer;
			dataTable.Columns[GBBuchung.ColumnNameFirma].AllowDBNull = true;
			dataTable.Columns[GBBuchung.ColumnNameSignatur].AllowDBNull = true;
			dataTable.Columns[GBBuchung.ColumnNameUnverändert].AllowDBNull = true;
			var t = dataTable.Columns[GBBuchung.ColumnNameBuchungsart];
			t.DefaultValue = 11;
			t.AllowDBNull = false;
			dataTable.Columns[GBBuchung.ColumnNameKonto].AllowDBNull = true;
			if(VerifyBuchungen)
			{
				BuchungSigner.VerifyTable(dataTable);
				// Accepts whatever the check leaves in the table, so it is not saved as pending
				// edits.
				dataTable.AcceptChanges();
			}
			base.OnLoaded();
		}

		protected override void OnSaving(OleDbDataAdapter adapter)
		{
			base.OnSaving(adapter);
			// Requires a selected Firma: reading Value on a null FirmaId throws, even when no row
			// was added.
			int fId = firma.FirmaId.Value;
			foreach (DataRow row in dataTable.Rows)
			{
				if (row.RowState == DataRowState.Added && row[GBBuchung.ColumnNameFirma] == DBNull.Value)
					row[GBBuchung.ColumnNameFirma] = fId;
			}
		}

		protected override CommandBuilder CreateCommandBuilder(OleDbDataAdapter adapter)
		{
			// Removing the handler first keeps it attached only once when a builder is created
			// again for the same adapter.
			adapter.RowUpdating -= Adapter_RowUpdating;
			adapter.RowUpdating += Adapter_RowUpdating;
			var commandBuilder = base.CreateCommandBuilder(adapter);
			// A removed cost link is cleared in the database before the row is written, so the
			// update must not match the link's original value.
			commandBuilder.ColumnExceptions.Add(GBBuchung.ColumnNameNebenkosten);
			return commandBuilder;
		}

		private void SetNebenkostenIdToBuchung(int nebenkostenId, int buchungsId)
		{
			string command =
$@"
UPDATE GBBuchung
SET {GBBuchung.ColumnNameNebenkosten}={nebenkostenId}
WHERE {GBBuchung.ColumnNameId}={buchungsId}
";
			connector.CreateCommand(command).ExecuteNonQuery();
		}

		private void Adapter_RowUpdating(object sender, OleDbRowUpdatingEventArgs e)
		{
			// For a deleted booking with a cost link, the link is cleared and the cost record is
			// deleted if not yet billed. The booking is then deleted by Id with its own command,
			// and the adapter's statement is skipped.
			if (e.StatementType == StatementType.Delete && e.Row[GBBuchung.ColumnNameNebenkosten, DataRowVersion.Original] is int)
			{
				int nebenkostenId = (int)e.Row[GBBuchung.ColumnNameNebenkosten, DataRowVersion.Original];
				int buchungsId = (int)e.Row[GBBuchung.ColumnNameId, DataRowVersion.Original];
				DeleteNebenkosten(nebenkostenId, buchungsId);
				e.Command.CommandText = $"DELETE FROM GBBuchung WHERE {GBBuchung.ColumnNameId}={buchungsId}";
				e.Command.Parameters.Clear();
				e.Command.ExecuteNonQuery();
				e.Status = UpdateStatus.SkipCurrentRow;
			}
			else if (e.StatementType == StatementType.Insert || e.StatementType == StatementType.Update)
			{
				// Every written row is tied to the invoice Id of the query.
				e.Row[GBBuchung.ColumnNameEingangsrechnung] = ((IIdSupporting)query).Id;

				int? nebenkostenId = e.Row[GBBuchung.ColumnNameNebenkosten] is int ? (int?)e.Row[GBBuchung.ColumnNameNebenkosten] : null;
				// A set Nebenkostenart means the row carries cost data. Without a link, a cost
				// record is created and linked; otherwise the linked record is updated.
				if (ExistNebenkostenDaten(e.Row))
				{
					if (nebenkostenId == null)
					{
						nebenkostenId = CreateNebenkosten(e.Row);
						SetNebenkostenIdToBuchung(nebenkostenId.Value, (int)e.Row[GBBuchung.ColumnNameId]);
						e.Row[GBBuchung.ColumnNameNebenkosten] = nebenkostenId.Value;
						e.Row.AcceptChanges();
					}
					else
					{
						UpdateNebenkosten(e.Row);
					}
				}
				else if (nebenkostenId != null && nebenkostenId > 0)
				{
					// With no cost data but an existing link, the record is removed; for an
					// insert, -1 is passed as the booking Id instead of the row's Id.
					DeleteNebenkosten(nebenkostenId.Value, e.StatementType == StatementType.Update ? (int)e.Row[GBBuchung.ColumnNameId] : -1);
					e.Row[GBBuchung.ColumnNameNebenkosten] = DBNull.Value;
				}
				// The signature is computed from the row as it is about to be written, so it
				// includes the changes made above.
				if (e.StatementType == StatementType.Insert || true.Equals(e.Row[GBBuchung.ColumnNameUnverändert]))
				{
					var buchung = new GBBuchung(e.Row);
					BuchungSigner.Sign(buchung);
					e.Row[GBBuchung.ColumnNameSignatur] = buchung.Signatur;
				}
			}
		}

		private bool ExistNebenkostenDaten(DataRow row)
		{
			return row["#Nebenkostenart"] is int;
		}

		private void DeleteNebenkosten(int nebenkostenId, int buchungsId)
		{
			// Clears the booking's link and deletes the cost record in one command. A record whose
			// abgerechnet is not 0 stays, though the link is still cleared.
			string command =
$@"
UPDATE GBBuchung
SET {GBBuchung.ColumnNameNebenkosten} = NULL
WHERE {GBBuchung.ColumnNameId} = {buchungsId};

DELETE FROM GBNebenkosten
WHERE abgerechnet=0 AND ID={nebenkostenId};
	";
			connector.CreateCommand(command).ExecuteNonQuery();
		}

		private void UpdateNebenkosten(DataRow row)
		{
			// Needs a linked Id; CreateCommand fills the ? markers in order.
			int nId = (int)row[GBBuchung.ColumnNameNebenkosten];
			string command =
$@"
UPDATE GBNebenkosten
SET Datum=?, #Auftrag=?, #Nebenkostenart=?,Betrag=?,#Abrechnungsart=?, Text=?
WHERE ID={nId}
";
			CreateCommand(row, command).ExecuteNonQuery();
		}

		private int GetAbrechnungsart(int nebenkostenArtId)
		{
			string command =
$@"
SELECT #Abrechnungsart
FROM GBNebenkostenart
WHERE ID={nebenkostenArtId}
";
			// Runs one lookup per call, made each time a cost record is written.
			return (int)connector.CreateCommand(command).ExecuteScalar();
		}

		private int CreateNebenkosten(DataRow row)
		{
			// The INSERT and the identity query run as one batch. Convert.ToInt32 turns the
			// returned identity, which SQL Server returns as a decimal type, into the new record's
			// Id.
			string insert =
@"
INSERT GBNebenkosten(Datum,#Auftrag,#Nebenkostenart,Betrag, abgerechnet,#Abrechnungsart,Text)
VALUES (?, ?, ?,?,0, ?,?);
Select coalesce(Scope_Identity(),@@IDENTITY);
";

			return Convert.ToInt32(CreateCommand(row, insert).ExecuteScalar());
		}

	

		private OleDbCommand CreateCommand(DataRow row, string insert)
		{
			// Adds six positional parameters in the order both the INSERT and the UPDATE list
			// their ? markers: Datum, Auftrag, Nebenkostenart, Betrag, Abrechnungsart and Text.
			// Abrechnungsart is looked up from the chosen Nebenkostenart.
			var insertCommand = connector.CreateCommand(insert);

			insertCommand.Parameters.Add(connector.CreateParameter(row["Datum"]));
			insertCommand.Parameters.Add(connector.CreateParameter(row["#Auftrag"]));
			insertCommand.Parameters.Add(connector.CreateParameter(row["#Nebenkostenart"]));
			insertCommand.Parameters.Add(connector.CreateParameter((decimal)row["NebenkostenBetrag"]));
			insertCommand.Parameters.Add(connector.CreateParameter(
				GetAbrechnungsart((int)row["#Nebenkostenart"])));
			insertCommand.Parameters.Add(connector.CreateParameter(row["Nebenkostentext"]));
			return insertCommand;
		}

		public bool HasExportierteBuchungen()
		{
			// True when at least one position has Buchen false.
			return ToBindingList().Count(o => !o.Buchen) > 0;
		}

		public void Add(DateTime datum, Decimal netto, Single? ustSatz, string buchungsText, int? belegNr, string nebenkostenText, decimal nebenkostenBetrag)
		{
			// Values go through the position object so its derivations run. UstSatz is set before
			// Netto so Ust uses the rate; for example, Netto 100 at 19 gives Ust 19 and Brutto
			// 119. NebenkostenBetrag is set after Netto so the given amount replaces any amount
			// filled from Netto.
			var r = dataTable.NewRow();
			var row = new EingangsRechnungPosition(r);
			row.Datum = datum;
			row.UstSatz = ustSatz;
			row.Netto = netto;
			row.Belegnr = belegNr;
			row.NebenkostenText = nebenkostenText;
			row.NebenkostenBetrag = nebenkostenBetrag;
			// BuchungsText comes last, so it fills NebenkostenText only when the given text is
			// empty.
			row.BuchungsText = buchungsText;
			dataTable.Rows.Add(r);
			// Calls the base OnLoaded directly, which skips this class's column setup and
			// verification.
			base.OnLoaded();
		}
	}
}
