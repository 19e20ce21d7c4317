/*
 * Loads, edits and saves the contact rows of one address, picked by the AdresseId of the shared
 * KontaktdatenSelectQuery. After load, column defaults give new rows a type, a sort order and the
 * current address. On save, added rows still pointing at -1 are moved to that address. GetTable
 * and UpdateTable work on a separate table spanning several addresses, and
 * UpdateAdressenGeändertByUser stamps those addresses with the current user and time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.GEObüro.Adresse.Kontaktdaten.Dal;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Adresse.Kontaktdaten.DL
{
	public class KontaktdatenRepository : DataTableRepository
	{
		/// <summary>
		/// Placeholder #Adresse of rows created before their address had an id;
		/// SetAdresseIDToKontaktdatenForNewAdresse replaces it during save.
		/// </summary>
		private const int newAdresseID = -1;

		private readonly KontaktdatenSelectQuery kommunikationQuery;

		public KontaktdatenRepository( IDbConnector connector, KontaktdatenSelectQuery query )
			: base( connector, query )
		{
			kommunikationQuery = query;
		}

		public void UpdateAdressenGeändertByUser( List<int> loggedAdressIds )
		{
			// An empty list would render as "in()", which is not valid SQL, so nothing is
			// executed.
			if ( loggedAdressIds.Count == 0 )
			{
				return;
			}

			// The change time is the current server time converted to that time zone, cut to whole
			// seconds by datetime2(0).
			var query = $@"
update GBAdresse
set #Benutzer_#geändert = {GBForm.UserID},
Datum_geändert = CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')
where ID in({ConcatIds(loggedAdressIds)})
";

			connector.ExecuteNonQuery(query);
		}

		private string ConcatIds( IEnumerable<int> ids )
		{
			return string.Join( ",", ids );
		}

		public DataTable GetTable( int[] adressIds )
		{
			// Rows come sorted by #Adresse, so the rows of one address sit next to each other;
			// KontaktdatenController.ModifyRows relies on that order.
			var query = @"
select *
from GBAdresseKommunikation
where #Adresse IN (" + ConcatIds( adressIds ) + @")
order by #Adresse";

			return connector.CreateTableAndFill( query );
		}

		public void UpdateTable( DataTable dataTable )
		{
			var query = @"
select *
from GBAdresseKommunikation
";

			connector.UpdateTable( query, dataTable );
		}

		protected override void OnLoaded( )
		{
			base.OnLoaded( );

			SetupColumnRules( );
		}

		protected override void OnSaving( OleDbDataAdapter adapter )
		{
			base.OnSaving( adapter );
			// Added rows whose #Adresse is still -1 take the query's current AdresseId, so it must
			// hold the real id before saving.
			SetAdresseIDForNewKontaktdaten( );
		}

		private void SetAdresseIDForNewKontaktdaten( )
		{
			foreach ( DataRow row in DataTable.Rows )
			{
				if ( row.RowState == DataRowState.Added )
				{
					SetAdresseIDToKontaktdatenForNewAdresse( row );
					SetTelefonAsDefaultTyp(row);
				}
			}
		}

		private void SetTelefonAsDefaultTyp(DataRow row)
		{
			if (row["Typ"] != DBNull.Value)
			{
				return;
			}

			if ( row[ "Typ" ] != null )
			{
				return;
			}

			row[ "Typ" ] = (int)Kommunikationstyp.Telefon;
		}

		private void SetAdresseIDToKontaktdatenForNewAdresse( DataRow row )
		{
			if ( (int)row[ "#Adresse" ] != newAdresseID )
			{
				return;
			}

			var adresseID = kommunikationQuery.AdresseId;
			row[ "#Adresse" ] = adresseID;
		}

		public void ClearDataSet( )
		{
			// Rows.Clear removes the rows outright instead of marking them Deleted, so a following
			// save sends no deletes for them.
			DataSet.Tables[ 0 ]
			       .Rows.Clear( );
		}

		private void SetupColumnRules( )
		{
			dataTable.Columns[ "Typ" ].AllowDBNull = false;
			dataTable.Columns[ "Typ" ].DefaultValue = (int)Kommunikationstyp.Telefon;
			dataTable.Columns[ "Sortierung" ].DefaultValue = 0;

			// The default is the AdresseId at load time; later changes to the query do not reach
			// it until the next load.
			dataTable.Columns[ "#Adresse" ].DefaultValue = kommunikationQuery.AdresseId;
		}

		public DataRow[] GetAllActiveDataRows( )
		{
			// Select without a filter returns current rows only, so rows marked Deleted are left
			// out.
			return DataTable.Select( );
		}

		public DataRow[] GetDataRowsBySelectedAdresseID( )
		{
			// The column name is bracketed because it starts with '#'.
			return DataTable.Select(
			                        $"[#Adresse] = {kommunikationQuery.AdresseId}" );
		}

		public DataRow[] GetDataRowsByAdresseID( int adresseID )
		{
			return DataTable.Select(
			                        $"[#Adresse] = {adresseID}" );
		}

		public DataRow CreateNewDataRow( Kommunikationstyp typ, string name, string wert, int sortierung )
		{
			// The row stays detached until AddDataRowToDataTable adds it.
			var newRow = dataTable.NewRow( );
			newRow[ "#Adresse" ] = kommunikationQuery.AdresseId;
			newRow[ "Typ" ] = typ;
			newRow[ "Name" ] = name;
			newRow[ "Wert" ] = wert;
			newRow[ "Sortierung" ] = sortierung;
			return newRow;
		}

		public void AddDataRowToDataTable( DataRow newRow )
		{
			dataTable.Rows.Add( newRow );
		}
	}
}
