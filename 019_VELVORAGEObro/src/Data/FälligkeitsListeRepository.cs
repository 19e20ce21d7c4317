/*
 * Repository for the due list. On every save it writes changed paid and due dates back to the
 * linked gbvorgang row. SetAngewiesenAm separately fills in angewiesen_am for direct-debit
 * incoming invoices whose due date has passed.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.Core.Contracts.Data;
using System.Data;
using System.Data.OleDb;
using System;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
	public class FälligkeitsListeRepository : DataRowItemRepository<DataRowItem, IDataRow>
	{
		public FälligkeitsListeRepository(IDbConnector connector, FälligkeitsListeQuery query)
			: base(connector, query)
		{
			// Subscribed in the constructor, so every save pass through the base repository runs
			// this handler.
			Saving += FälligkeitsListeRepository_Saving;
		}

		private void FälligkeitsListeRepository_Saving(object sender, OleDbDataAdapterEventArgs e)
		{
			foreach (DataRow dataRow in dataTable.Rows)
			{
				if (dataRow.RowState == DataRowState.Modified)
				{
					if (dataRow.IsNull("#Vorgang"))
						continue;

					// Equals(object, object) compares the boxed cell values, so DBNull against
					// DBNull counts as unchanged and such rows issue no update.
					if ((Equals(dataRow["bezahlt_am", DataRowVersion.Original], dataRow["bezahlt_am"])
						&& Equals(dataRow["fällig_am", DataRowVersion.Original], dataRow["fällig_am"])))
						continue;

					var commandText = "update gbvorgang set Ende=?, Frist=? where id=?";
					var command = connector.CreateCommand(commandText);
					// The parameters are positional, so they must be added in the order of the ?
					// placeholders: Ende, then Frist, then id.
					command.Parameters.Add(connector.CreateParameter(dataRow["bezahlt_am"]));
					command.Parameters.Add(connector.CreateParameter(dataRow["fällig_am"]));
					command.Parameters.Add(connector.CreateParameter(dataRow["#Vorgang"]));

					var result = command.ExecuteNonQuery();

					// Any count other than one row aborts the whole loop with an exception;
					// updates already executed for earlier rows are not undone here.
					if (result != 1)
						throw new Exception("update fehlgeschlagen");
				}
			}
		}

		/// <summary>
		/// Copies fällig_am into angewiesen_am only for Lastschrift rows that are still unset and
		/// whose due date is before the current Central European time; a second call only affects
		/// rows that have become due since.
		/// </summary>
		public void SetAngewiesenAm()
		{
			var command = connector.CreateCommand(
@"
update gbeingangsrechnung 
set angewiesen_am = fällig_am 
where angewiesen_am is null and fällig_am is not null and fällig_am<CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') and Lastschrift = 1
			");

			command.ExecuteNonQuery();
		}
	}
}
