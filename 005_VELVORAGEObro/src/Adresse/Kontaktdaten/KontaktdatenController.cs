/*
 * Holds the behaviour behind the contact grid: adding, deleting and formatting rows of the
 * selected address, starting a call, fax, mail or link for a row, and copying edits to other
 * addresses. SaveToSubAdresses loads the contact rows of the given addresses into a separate
 * table, replays every Added, Deleted and Modified row of the current table onto it, writes it
 * back, then stamps the addresses that received a changed entry. Matching uses the Original
 * version of each edited row, so it must run before the current table's changes are accepted.
 * Before a normal save, phone and fax values of the selected address are formatted into _Wert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.Utils;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Adresse.Data;
using VELVORA.GEObüro.Adresse.Kontaktdaten.Dal;
using VELVORA.GEObüro.Adresse.Kontaktdaten.DL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.Phone;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Adresse.Kontaktdaten
{
	public class KontaktdatenController : DefaultController
	{
		private readonly KontaktdatenRepository repository;
		private readonly AdressDataManager      adressManager;

		public KontaktdatenController( KontaktdatenRepository repository, Lazy<IReportGenerator> reportGenerator = null )
			: base( repository, reportGenerator )
		{
			this.repository = repository;
			adressManager = new AdressDataManager();
		}

		public void Clear( )
		{
			repository.ClearDataSet( );
		}

		public void SaveToSubAdresses( int[] adressIds )
		{
			var loggedAdressIds = new List<int>( );

			UpdateTableData( adressIds,
				             loggedAdressIds );

			// Only ModifyRows fills loggedAdressIds, so the stamp covers addresses that got a
			// changed entry, not ones that only got additions or deletions.
			repository.UpdateAdressenGeändertByUser( loggedAdressIds );
		}

		private void UpdateTableData( int[] adressIds, List<int> loggedAdressIds )
		{
			// Target rows are loaded fresh for all given ids and are separate from the rows edited
			// in the grid.
			var targetTable = repository.GetTable( adressIds );

			// Unchanged rows are skipped; each other state has its own replay rule.
			foreach ( DataRow typRow in repository.DataTable.Rows )
			{
				if ( typRow.RowState == DataRowState.Added )
				{
					AddRow( adressIds, targetTable, typRow );
				}
				else if ( typRow.RowState == DataRowState.Deleted )
				{
					DeleteRows( targetTable, typRow );
				}
				else if ( typRow.RowState == DataRowState.Modified )
				{
					ModifyRows( targetTable, loggedAdressIds, typRow );
				}
			}

			repository.UpdateTable( targetTable );
		}

		private bool ModifyRows( DataTable targetTable, List<int> adresseBearbeitetListe, DataRow typRow )
		{
			// Original holds the value as last loaded or saved; Added rows never reach here, and
			// for them reading Original would throw.
			var typAlt = (Kommunikationstyp)typRow[ "typ",
			                                        DataRowVersion.Original ];

			var typNeu = (Kommunikationstyp)typRow[ "typ" ];

			var wertAlt = typRow[ "Wert",
			                      DataRowVersion.Original ];

			var wertNeu = typRow[ "Wert" ];

			// A Modified row whose type and value equal their originals, for example when only
			// Name or Sortierung changed, copies nothing.
			if ( ( typAlt == typNeu )
			     && ( wertAlt.Equals( wertNeu ) ) )
			{
				return false;
			}

			// With target rows sorted by #Adresse, remembering the last changed address lets each
			// address take the edit at most once: with old value 111 and two matching Telefon rows
			// of address 7, only the first is changed.
			object lastAddedRowAdresseId = null;
			foreach ( DataRow row in targetTable.Rows )
			{
				// Wenn die Kommunikation beim letzten Durchlauf schon auf die Adresse übertragen wurde, braucht 
				// keine Änderung mehr vorgenommen werden. Dies kann passieren, da für jede geänderte DataRow iteriert wird
				var didChange = row.RowState == DataRowState.Unchanged
				                && (Kommunikationstyp)row[ "typ" ] == typAlt
				                && !row[ "#Adresse" ].Equals( lastAddedRowAdresseId );

				if ( !didChange )
				{
					continue;
				}

				// An exact value match replaces the whole value; otherwise only parts that still
				// equal the old value are changed.
				if ( IdentifyRowByWert( wertAlt,
				                        row ) )
				{
					ChangeWert( typRow,
					            typNeu,
					            wertNeu,
					            row );
				}
				else
				{
					ChangeTeileDesWertes( typNeu,
					                      wertAlt,
					                      wertNeu,
					                      row );
				}

				// Modified means one of the two change paths wrote a value; only then are type and
				// name copied and the address logged.
				if ( row.RowState == DataRowState.Modified )
				{
					SetData( typRow,
					         typNeu,
					         row );

					LogAdresse( adresseBearbeitetListe,
					            row );

					lastAddedRowAdresseId = row[ "#Adresse" ];
				}
			}

			return true;
		}

		/// <summary>
		/// Only Telefon, Fax and Email have a partial rule; for other types a row whose value
		/// differs from the old one stays as it is.
		/// </summary>
		private void ChangeTeileDesWertes( Kommunikationstyp typNeu, object wertAlt, object wertNeu, DataRow row )
		{
			switch ( typNeu )
			{
				case Kommunikationstyp.Telefon:
				case Kommunikationstyp.Fax:
					ChangeTeilTelefonnummer( wertAlt,
					                         wertNeu,
					                         row );
					break;
				case Kommunikationstyp.Email:
					ChangeTeilEmailAdresse( wertAlt,
					                        wertNeu,
					                        row );
					break;
			}
		}

		/// <summary>
		/// The formatted value is cleared only when parts were changed. If the parts cannot be
		/// matched, the row stays as it is.
		/// </summary>
		private void ChangeTeilEmailAdresse( object wertAlt, object wertNeu, DataRow row )
		{
			// Example: old "a@old", new "a@new" and target "b@old" split into [a, old], [a, new],
			// [b, old]; only the second part equals the old one and differs from the new, so the
			// target becomes "b@new".
			var salt = wertAlt.ToString( ).Split( "@".ToCharArray( ) );
			var sneu = wertNeu.ToString( ).Split( "@".ToCharArray( ) );
			var aktuell = row[ "Wert" ].ToString( ).Split( "@".ToCharArray( ) );

			ChangeTeilEmailAdresse( row,
			                        salt,
			                        sneu,
			                        aktuell );
		}

		private void ChangeTeilEmailAdresse( DataRow row, string[] salt, string[] sneu, string[] aktuell )
		{
			/* Ändere nur den Wert, wenn die verarbeitbar ist.
			 */

			if ( salt.Length != aktuell.Length )
			{
				return;
			}

			if ( sneu.Length != aktuell.Length )
			{
				return;
			}

			var hat_geaendert = false;
			for ( var i = 0; i < aktuell.Length; i++ )
			{
				// A part is replaced only where the target still has the old part and the edit
				// really changed that part.
				if ( ( salt[ i ] == aktuell[ i ] )
				     && ( salt[ i ] != sneu[ i ] ) )
				{
					aktuell[ i ] = sneu[ i ];
					hat_geaendert = true;
				}
			}

			if ( hat_geaendert )
			{
				row[ "Wert" ] = string.Join( "@",
				                             aktuell );
				row[ "_Wert" ] = null;
			}
		}

		private void ChangeTeilTelefonnummer( object wertAlt, object wertNeu, DataRow row )
		{
			// The row is written only when ApplyChangesTo returns something other than the
			// target's current value; _Wert is then refilled with the formatted form.
			var changes = new PhoneNumberChanges( wertAlt.ToString( ),
			                                      wertNeu.ToString( ) );

			var aktuell = row[ "Wert" ].ToString( );

			var teilgeaendert = changes.ApplyChangesTo( aktuell );

			if ( teilgeaendert != aktuell )
			{
				row[ "Wert" ] = teilgeaendert;
				row[ "_Wert" ] = adressManager.GetFormatedNumber( teilgeaendert );
			}
		}

		private static bool IdentifyRowByWert( object wertAlt, DataRow row )
		{
			return row[ "Wert" ].Equals( wertAlt );
		}

		private static void ChangeWert( DataRow typRow, Kommunikationstyp typNeu, object wertNeu, DataRow row )
		{
			row[ "Wert" ] = wertNeu;
			// Phone types take the edited row's formatted value, so the target needs no new
			// formatting; other types get no formatted value.
			row[ "_Wert" ] = ( ( typNeu == Kommunikationstyp.Telefon )
			                   || ( typNeu == Kommunikationstyp.Handy )
			                   || ( typNeu == Kommunikationstyp.Fax ) )
				                 ? typRow[ "_Wert" ]
				                 : null;
		}

		private void SetData( DataRow typRow, Kommunikationstyp typNeu, DataRow row )
		{
			SetTyp( typNeu,
			        row );
			SetName( typRow,
			         row );
		}

		private void SetTyp( Kommunikationstyp typNeu, DataRow row )
		{
			row[ "typ" ] = (int)typNeu;
		}

		private static void LogAdresse( List<int> adresseBearbeitetListe, DataRow row )
		{
			var adresseID = (int)row[ "#Adresse" ];
			if ( !adresseBearbeitetListe.Contains( adresseID ) )
			{
				adresseBearbeitetListe.Add( adresseID );
			}
		}

		private void SetName( DataRow typRow, DataRow row )
		{
			// A target name equal to the edited row's original name follows the new name; a name
			// that already differed is kept.
			var oldValue = typRow[ "Name",
			                       DataRowVersion.Original ];

			if ( row[ "Name" ]
				    .Equals( oldValue ) )
			{
				row[ "Name" ] = typRow[ "Name" ];
			}
		}

		private void DeleteRows( DataTable targetTable, DataRow filterDataRow )
		{
			// The count is taken once; Delete on an Unchanged or Modified row only marks it
			// Deleted and keeps it in the collection, so indexes stay valid.
			var numberOfRows = targetTable.Rows.Count;

			var oldTyp   = filterDataRow[ "typ",
			                              DataRowVersion.Original ];
			var oldValue = filterDataRow[ "Wert",
			                              DataRowVersion.Original ];

			for ( var i = 0; i < numberOfRows; i++ )
			{
				var row    = targetTable.Rows[ i ];
				// Added and Deleted target rows are left out, since reading fields of a Deleted
				// row throws; a row is deleted only when both old type and old value match.
				var delete = IsDatatable( row ) && RowInDeleteState(row) && SaveToDeletedDataRow( row, oldTyp, oldValue );

				if ( delete )
				{
					row.Delete( );
				}
			}
		}

		private static bool RowInDeleteState(DataRow row)
		{
			return row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Added;
		}

		private static bool IsDatatable(DataRow row)
		{
			return row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Added;
		}

		private static bool SaveToDeletedDataRow(DataRow row, object oldTyp, object oldValue)
		{
			return row[ "typ" ].Equals( oldTyp ) && row[ "Wert" ].Equals( oldValue );
		}

		private void AddRow( int[] adressIds, DataTable targetTable, DataRow rowDataToAdd )
		{
			// Each id gets its own row built from the new row's column values, then #Adresse is
			// set to that id.
			var newRowData = rowDataToAdd.ItemArray;

			foreach ( var id in adressIds )
			{
				var row = targetTable.Rows.Add( newRowData );
				row[ "#Adresse" ] = id;
			}
		}

		public bool CanStartKommunikation( DataRow row )
		{
			return IsRowValid(row);
		}

		public string GetFirstWert( Kommunikationstyp kommunikationstyp )
		{
			// Rows of every address in the table are searched in Select order and the first
			// matching Typ wins; null when none matches.
			var allRows = repository.GetAllActiveDataRows( );
			foreach ( var row in allRows )
			{
				var isTypeAndValueCorrect = GetTypFromDataRow( row ) == (int)kommunikationstyp;

				if ( isTypeAndValueCorrect )
				{
					return GetWertFromDataRow(row);
				}
			}
			return null;
		}

		public void AddDaten( KontaktdatenParameter kontaktdatenParameter )
		{
			var newRow = repository.CreateNewDataRow( kontaktdatenParameter.typ,
			                                          kontaktdatenParameter.name,
			                                          kontaktdatenParameter.wert,
			                                          kontaktdatenParameter.sortierung );
			AddDataRowToDataTable(newRow);
		}

		public void HandleKommunikationAction( DataRow row )
		{
			var typ = (Kommunikationstyp)GetTypFromDataRow(row);
			var wert = GetWertFromDataRow(row);

			// Telefon and Handy both start a call; types not listed do nothing.
			switch ( typ )
			{
				case Kommunikationstyp.Telefon:
				case Kommunikationstyp.Handy:
					Command.Execute( TelefonAnrufen.CreateCommand( wert,
					                                               new CallerParameter( ) ),
					                 null );
					break;
				case Kommunikationstyp.Fax:
					Command.Execute( FaxVersenden.CreateCommand( wert ),
					                 null );
					break;
				case Kommunikationstyp.Email:
					Command.Execute( EmailErzeugen.CreateCommand( wert ),
					                 null );
					break;
				case Kommunikationstyp.URL:
					Command.Execute( UrlAufrufen.CreateCommand( wert ),
					                 null );
					break;
			}
		}

		public void AnonymizeDaten( )
		{
			// Rows are only marked Deleted here; the database changes on the next save.
			var rows = GetDataRowsBySelectedAdresseID( );

			foreach ( var row in rows )
			{
				DeleteDataRow(row );
			}
		}

		protected override bool OnSaving( )
		{
			// Formatting runs before the base save so the new _Wert values are written with it.
			FormatPhoneAndFaxNumbers( );

			return base.OnSaving( );
		}

		private void FormatPhoneAndFaxNumbers( )
		{
			var rows = GetDataRowsBySelectedAdresseID( );

			foreach ( var row in rows )
			{
				// Only changed rows with a non-empty value and a defined type are touched; all
				// others keep their _Wert.
				var dataHasChanged = IsDataRowModifiedOrAdded( row );

				if ( dataHasChanged && IsRowValid( row ) )
				{
					var typ = GetTypFromDataRow( row );

					if ( IsTypPhoneOrFax( typ ) )
					{
						var wert = GetWertFromDataRow( row );
						row[ "_Wert" ] = GetFormatedNumber( wert );
					}
					else
					{
						// Other types lose any formatted value, for example after a row was
						// switched from Telefon to Email.
						row[ "_Wert" ] = DBNull.Value;
					}
				}
			}
		}


		private bool IsRowValid( DataRow row )
		{
			if ( !ExistsRow( row ) )
			{
				return false;
			}

			var isWertValid = IsWertValid(row);
			var isTypCorrect = IsTypCorrect(row);

			return isWertValid && isTypCorrect;
		}

		private int GetTypFromDataRow( DataRow row ) { return (int)row[ "Typ" ]; }

		private bool IsDataRowModifiedOrAdded( DataRow row ) { return row.RowState == DataRowState.Modified || row.RowState == DataRowState.Added; }

		private DataRow[] GetDataRowsBySelectedAdresseID( ) { return repository.GetDataRowsBySelectedAdresseID( ); }

		/// <summary>
		/// DBNull turns into an empty string through ToString, so a missing value counts as
		/// invalid.
		/// </summary>
		private bool IsWertValid( DataRow row ) { return !string.IsNullOrEmpty( GetWertFromDataRow( row ) ); }

		private bool IsTypCorrect( DataRow row )
		{
			var typObj = row[ "Typ" ];

			// Typ must be a boxed int holding a defined Kommunikationstyp; DBNull or another
			// numeric type gives false.
			if ( typObj is int typ )
			{
				return Enum.IsDefined( typeof( Kommunikationstyp ),
				                       typ );
			}

			return false;
		}

		private string GetWertFromDataRow( DataRow row ) { return row[ "Wert" ]?.ToString( ); }

		private bool ExistsRow( DataRow row ) { return row != null; }

		private void AddDataRowToDataTable( DataRow newRow )
		{
			repository.AddDataRowToDataTable( newRow );
		}

		private bool IsTypPhoneOrFax( int typ )
		{
			switch ( typ )
			{
				case (int)Kommunikationstyp.Telefon:
				case (int)Kommunikationstyp.Handy:
				case (int)Kommunikationstyp.Fax:
					return true;
				default: return false;
			}
		}

		private string GetFormatedNumber( string newNummer ) { return adressManager.GetFormatedNumber( newNummer ); }

		private void DeleteDataRow( DataRow row ) { row.Delete( ); }
	}
}
