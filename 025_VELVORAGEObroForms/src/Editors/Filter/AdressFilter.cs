/*
 * Narrows an address DataView by setting its RowFilter directly instead of returning filter text.
 * For typed input it asks getAdressFilterCondition for an SQL condition and runs it against
 * GBAdresse to collect matching IDs. That ID list is combined with the exclusion of anonymous
 * addresses, an optional exclusion of archived ones and an optional employee filter.
 * BeginFiltering applies the same filter without search text, and EndFiltering removes it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class AdressFilter : IFindFilter
	{
		private const string KEINE_ARCHIVIERTEN_ADRESSEN = "ARCHIVIERT=0";
		readonly IDbConnector connector;
		readonly Func<string, string> getAdressFilterCondition;
		readonly Func<string> getMitarbeiterAdressenFilter;
		readonly Func<bool> showArchivierteAdressen;
		private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();


		public string GetFindFilterColumns(string filterText)
		{
			return null;
		}

		public IRepositoryItemAdapter Adapter { get; set; }

		public AdressFilter( IDbConnector connector, Func<string, string> getAdressFilterCondition, Func<bool> showArchivierteAdressen, Func<string> getMitarbeiterAdressenFilter )
		{
			this.showArchivierteAdressen = showArchivierteAdressen;
			this.getMitarbeiterAdressenFilter = getMitarbeiterAdressenFilter;
			this.getAdressFilterCondition = getAdressFilterCondition;
			this.connector = connector;
		}

		public string GetFilterInput( string inputText, object dataSource )
		{
			var rowFilter = CreateRowFilter( inputText );
			SetRowFilter( dataSource, rowFilter );
			LogWriter.Trace( Logger, this, "AdressFilter->GetFilterInput: rowFilter = " + rowFilter, null, "GetFilterInput" );
			// The row filter is already on the view; the caller only gets "+" back.
			return "+";
		}

		/// <summary>
		/// Example: IDs 5 and 9 found, archived addresses hidden, no employee filter gives "(ID IN
		/// (-1,5,9) AND (anonym = 0)) AND ARCHIVIERT=0". Without an ID list the result starts with
		/// "((anonym = 0))".
		/// </summary>
		private string CreateRowFilter( string inputText = null )
		{
			string adressIdInWhere = GetRowFilterForAdressIds( inputText );
			string rowFilter = "(anonym = 0)";
			rowFilter = (adressIdInWhere?.Length > 0) ? $"{adressIdInWhere ?? string.Empty} AND {rowFilter}" : rowFilter;

			var mitarbeiterFilter = getMitarbeiterAdressenFilter();

			rowFilter = $"({rowFilter})";
			if ( showArchivierteAdressen() == false )
			{
				rowFilter += $" AND {KEINE_ARCHIVIERTEN_ADRESSEN}";
			}

			if ( !string.IsNullOrEmpty( mitarbeiterFilter ) )
			{
				rowFilter = $"{rowFilter} and {mitarbeiterFilter}";
			}
			return rowFilter;
		}

		/// <summary>
		/// Returns null when the delegate yields an empty condition, which means no ID restriction.
		/// Double quotes are removed from the input first. A condition starting with "join" is
		/// appended as is; any other condition goes after WHERE.
		/// </summary>
		string GetRowFilterForAdressIds( string inputText )
		{
			if ( inputText == null )
			{
				inputText = string.Empty;
			}

			string adressIdInWhere = null;
			string searchText = inputText.Replace( "\"", "" );
			string getAdressName = getAdressFilterCondition( searchText );

			if ( getAdressName != "" )
			{
				if ( !getAdressName.StartsWith( "join" ) )
				{
					getAdressName = "WHERE " + getAdressName;
				}
				// Only the first 666 matching IDs reach the row filter.
				string adressQuery = "SELECT TOP 666 ID FROM GBAdresse " + getAdressName;
				using ( var cmd = connector.CreateCommand( adressQuery ) )
				{
					var qbAdressIDs = new StringBuilder();
					// The leading -1 keeps the IN list valid when the query returns no rows.
					qbAdressIDs.Append( "ID IN (-1" );
					using ( var dr = cmd.ExecuteReader() )
					{
						while ( dr.Read() )
						{
							qbAdressIDs.Append( "," );
							qbAdressIDs.Append( dr.GetInt32( 0 ) );
						}
					}
					qbAdressIDs.Append( ")" );
					adressIdInWhere = qbAdressIDs.ToString();
				}
			}

			return adressIdInWhere;
		}

		/// <summary>
		/// dataSource must be a DataView; any other type makes the cast throw InvalidCastException.
		/// </summary>
		private void SetRowFilter( object dataSource, string rowFilter )
		{
			( ( DataView ) dataSource ).RowFilter = rowFilter;
		}

		public void BeginFiltering( object dataSource )
		{
			string rowFilter = CreateRowFilter();
			SetRowFilter( dataSource, rowFilter );
		}

		public string GetInitFilterInput()
		{
			return null;
		}

		public void EndFiltering( object dataSource )
		{
			SetRowFilter( dataSource, null );
		}
	}
}
