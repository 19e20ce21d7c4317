/*
 * Turns one address record into text for document templates. An instance loads an address row when
 * its ID is set, and exposes template symbols through ObjektSymbol callbacks that read that row or
 * query order, land-register and list tables. The static AdresseFormat expands %-codes against any
 * address row: getvalue produces each code's value, createNameZeilen builds the name lines once
 * per call, and getKomText picks communication entries. The static fields UsePostfach and
 * nameZeilen are shared by every caller. The appointment-list methods load a table, merge
 * duplicate rows, optionally group parcels and wrap it in a reader. The nested AdressDataReader
 * collects an order's addresses and serves each column as a string.
 */
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.VorOrtTermin.Contracts;
using VELVORA.GEObüro.Windows.Forms;
using NLog;
using SchriftNET;
using SqlKata;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using static VELVORA.GEObüro.Data.RTF.Symbols.Adresse;
using static VELVORA.GEObüro.Data.RTF.Symbols.Objekt;
using ParamTypen = SchriftNET.Symbol.ParamTypen;

namespace VELVORA.GEObüro.Data.RTF.Symbols
{
	/// <summary>
	/// Address symbol object: setting ID loads the joined row into dr, and the symbol methods,
	/// Format and the appointment helpers read from that row.
	/// </summary>
	public class Adresse : NotizObjekt, IAdresse
	{
		/// <summary>
		/// Bestimmt, welche Person bei einem Ehepaar für die Variablen ausgegeben wird.
		/// 0 => Personen wie gespeichert, 1 => Nur die 1. Person, 2 => Nur die 2. Person (falls vorhanden, sonst wie 0).
		/// </summary>
		public int PersonAuswahl = 0;
		/// <summary>
		/// Set after a load that blanked the second-person columns, so the next ID assignment first
		/// calls Reset() and reloads an unmodified row.
		/// </summary>
		private bool mustReset = false;
		private AdressDataManager adressDataManager = new AdressDataManager();
		public static bool UsePostfach = false;
		private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Builds a temporary instance with the default person selection, loads the id and returns
		/// "%n", the first name line without separator, for example the company name or the
		/// formatted person line.
		/// </summary>
		public static string GetFormat( int id )
		{
			using ( var adresse = new Adresse() )
			{
				adresse.ID = id;
				return adresse.Format( "%n" );
			}
		}

		protected override string tablename {
			get {
				return "gbadresse"; // Tabellenname in der Datenbank!
			}
		}

		/// <summary>
		/// The Name column comes from the manager's name template, with "', ' +" inserted as the
		/// separator fragment. All joins are left joins, so an address without account, bank,
		/// titles or user data still yields its row. Titel and Titel2 hold resolved title names
		/// next to the raw id columns.
		/// </summary>
		protected override string select {
			get {
				return @"
Select GBAdresse.Anrede as _Anrede, " + string.Format( adressDataManager.AdressName, "', ' +" ) + @" as Name, 
			GBAdresse.*, GBKonto.Kontonummer as Konto, GBBlz.Name Bank, titel1.Name Titel, titel2.Name Titel2, 
			GBAdresseUserdaten.*,GBBlz.BIC
from gbadresse 
left join GBKonto on GBAdresse.#Konto=GBKonto.ID 
left join GBBlz on #BLZ=GBBlz.ID 
left join GBAdresseUserdaten on GBAdresse.ID=GBAdresseUserdaten._#Adresse 
left join GBTitel titel1 on titel1.ID=GBAdresse.#Titel 
left join GBTitel titel2 on titel2.ID=GBAdresse.#Titel#Titel2 ";
			}
		}

		/// <summary>
		/// With PersonAuswahl 2 and Nachname2 set, the second person's salutation, title, first and
		/// last name are copied over the first person's columns, so every format code prints the
		/// second person. If Nachname2 is null, the selection falls back to 0 for this instance and
		/// the row stays as stored.
		/// </summary>
		public override int ID {
			set {
				if ( mustReset )
					Reset();

				base.ID = value;

				if ( PersonAuswahl == 2 ) {
					if ( dr.IsNull( "Nachname2" ) )
						PersonAuswahl = 0;
					else {
						dr[ "#PAnrede" ] = dr[ "#PAnrede#PAnrede2" ];
						dr[ "#Titel" ] = dr[ "#Titel#Titel2" ];
						dr[ "Titel" ] = dr[ "Titel2" ];
						dr[ "Vorname" ] = dr[ "Vorname2" ];
						dr[ "Nachname" ] = dr[ "Nachname2" ];
					}
				}
				mustReset = ( PersonAuswahl == 1 || PersonAuswahl == 2 );
				if ( mustReset ) {
					// Blanking the second person and the free-text Anrede makes "%n" print only
					// one person and makes "%t" rebuild the salutation from #PAnrede, because that
					// branch needs Anrede and Nachname2 to be null.
					dr[ "#PAnrede#PAnrede2" ] = dr[ "#Titel#Titel2" ] = dr[ "Titel2" ] = dr[ "Vorname2" ] = dr[ "Nachname2" ] = dr[ "Anrede" ] = DBNull.Value;
					mustReset = true;
				}

				// Accepting the edits makes the altered values count as the row's original values,
				// so the row is not seen as modified.
				if ( dr != null )
					dr.AcceptChanges();
			}
		}

		/// <summary>
		/// Each entry binds a template symbol name to a handler and declares the types of its
		/// positional parameters. Because every read of this property also clears UsePostfach, the
		/// post-box flag describes only formatting done after the symbols were fetched.
		/// </summary>
		protected override ObjektSymbol[] Symbole {
			get {
				UsePostfach = false;
				return new ObjektSymbol[] {
						new ObjektSymbol( "adressid", new ResultFunktion( this.ControlID ),ParamTypen.Nummer),
						new ObjektSymbol( "adrtyp", new ResultFunktion( this.AdressTyp ),ParamTypen.TabelleArbeitsdaten,ParamTypen.DontCare,ParamTypen.DontCare,ParamTypen.TabelleArbeitsdaten),
						new ObjektSymbol("adrinfo", new ResultFunktion(this.AdressInfo), ParamTypen.TabelleArbeitsdaten, ParamTypen.TabelleArbeitsdaten),
						new ObjektSymbol("adrtypinfo", new ResultFunktion(this.AdresstypInfo), ParamTypen.TabelleArbeitsdaten, ParamTypen.TabelleArbeitsdaten),
						new ObjektSymbol( "adresse", new ResultFunktion( this.AdresseVar ),ParamTypen.TabellenNummer,ParamTypen.Nummer,ParamTypen.Nummer),
			            new ObjektSymbol("adressuche", new ResultFunktion(this.AdressSuche),ParamTypen.TabellenNummer,ParamTypen.Nummer),
			            new ObjektSymbol("adresseinliste", new ResultFunktion(this.AdresseInListe),ParamTypen.TabellenNummer,ParamTypen.Nummer),
			            new ObjektSymbol("adressauswahl", new ResultFunktion(this.AdressAuswahl),ParamTypen.TabellenNummer,ParamTypen.TabelleArbeitsdaten,ParamTypen.Nummer),
						new ObjektSymbol( "notizen", new ResultFunktion( this.Notizen ) ),
						new ObjektSymbol( "firma", new ResultFunktion( this.Firma ) ,ParamTypen.TabelleArbeitsdaten),
						new ObjektSymbol("adressdaten", new ResultFunktion(this.Adressdaten),ParamTypen.TabelleArbeitsdaten,ParamTypen.Ganzzahl,ParamTypen.Nummer),
						new ObjektSymbol("adressfirma",new ResultFunktion(AdressFirma)),
						new ObjektSymbol("person1", new ResultFunktion(Person1), ParamTypen.TabellenNummer, ParamTypen.TabelleArbeitsdaten),
						new ObjektSymbol("person2", new ResultFunktion(Person2), ParamTypen.TabellenNummer, ParamTypen.TabelleArbeitsdaten)
					  };
			}
		}

		public string Person1(ObjektSymbol s)
		{
			return GetPersonValue(s, 1);
		}

		public string Person2(ObjektSymbol s)
		{
			return GetPersonValue(s, 2);
		}

		/// <summary>
		/// An anrede column holding DBNull fails the int pattern and yields an empty string rather
		/// than a converted enum text.
		/// </summary>
		private string GetPersonAnrede(int person)
		{
			var col = person == 1 ? "#PAnrede" : "#PAnrede#PAnrede2";
			if ( dr[ col ] is int anrede ) {
				return ConvertAnredeToString((ANREDE)anrede);
			}
			return string.Empty;
		}

		/// <summary>
		/// Looks the title name up by id; a missing GBTitel row makes ExecuteScalar return null,
		/// which ends up as an empty string.
		/// </summary>
		private string GetPersonTitel( int person )
		{
			var col = person == 1 ? "#Titel" : "#Titel#Titel2";
			if ( dr[ col ] is int titelId ) {
				return GBDB.Instance.CreateCommand("select Name from GBTitel where ID=" + dr[col]).ExecuteScalar()?.ToString() ?? string.Empty;
			}
			return string.Empty;
		}

		private string GetPersonVorname( int person )
		{
			var col = person == 1 ? "Vorname" : "Vorname2";
			return dr[ col ].ToString();
		}

		private string GetPersonNachname( int person )
		{
			var col = person == 1 ? "Nachname" : "Nachname2";
			return dr[ col ].ToString();
		}

		/// <summary>
		/// Parameter 0 picks the field, case-insensitively: a salutation, t title, v first name, n
		/// last name; any other letter gives an empty string. Parameter 1 is appended only to a
		/// non-empty value, so "v" with ", " gives "Anna, " but adds no stray separator when the
		/// first name is missing.
		/// </summary>
		private string GetPersonValue(ObjektSymbol s, int person)
		{
			string kennung = (string)s.GetParameter(0);
			string suffix = string.Empty;
			switch ( kennung.ToLower() ) {
				case "a":
					suffix = GetPersonAnrede( person );
					break;
				case "t":
					suffix = GetPersonTitel( person );
					break;
				case "v":
					suffix = GetPersonVorname( person );
					break;
				case "n":
					suffix = GetPersonNachname( person );
					break;
				default:
					break;
			}

			if ( s.ParameterDefined( 1 ) && suffix.Length > 0 )
				suffix += (string)s.GetParameter( 1 );
			return suffix;
		}

		public string AdressFirma(ObjektSymbol s)
		{
			return dr["Firma"].ToString();
		}

		/// <summary>
		/// Trace with Name "N", Strasse "Musterweg", Hausnr "5", Ort "Ort": "N, " + "Musterweg" + "
		/// " + "5, " + "Ort" gives "N, Musterweg 5, Ort". The space after the street is always
		/// written, even when the street is empty.
		/// </summary>
		public string Anschrift()
		{
			StringBuilder sb = new StringBuilder();
			append( sb, "Name" );
			append( sb, "Strasse", false );
			sb.Append( " " );
			append( sb, "Hausnr" );
			append( sb, "Ort", false );
			return sb.ToString();
		}

		private void append(StringBuilder sb, string name)
		{
			append( sb, name, true );
		}

		/// <summary>
		/// The "as string" cast turns DBNull and non-string values into null, so such columns and
		/// empty strings add neither a value nor a comma.
		/// </summary>
		private void append(StringBuilder sb, string name, bool appendKomma)
		{
			var wert = dr[ name ] as string;
			if ( wert != null && wert.Length > 0 ) {
				sb.Append( wert );
				if ( appendKomma )
					sb.Append( ", " );
			}
		}

		/// <summary>
		/// Parameter 0 "k" selects short names. Parameter 1 is inverted: false means only the first
		/// type. Parameter 2 adds the main order, and parameter 3 limits the result to a list of
		/// short names.
		/// </summary>
		public string AdressTyp(ObjektSymbol s)
		{
			bool kurz = false;
			bool nureiner = false;
			bool auchÜbergeordnete = false;
			string relevanteTypen = string.Empty;

			if ( s.ParameterDefined( 0 ) && ( (string)s.GetParameter( 0 ) ).ToLower() == "k" )
				kurz = true;
			if ( s.ParameterDefined( 1 ) ) nureiner = !(bool)s.GetParameter( 1 );
			if ( s.ParameterDefined( 2 ) ) auchÜbergeordnete = (bool)s.GetParameter( 2 );
			if ( s.ParameterDefined( 3 ) ) relevanteTypen = (string)s.GetParameter( 3 );
			return AdressTyp( s.Schrift, kurz, nureiner, auchÜbergeordnete, relevanteTypen );
		}

		/// <summary>
		/// Builds one branch of the area-level query: area links joined to the address's link table
		/// on the given level column and to the order's parcels, limited to this instance's ID. The
		/// caller adds the order filter.
		/// </summary>
		private Query CreateGemarkungsQuery(GBSchriftverkehrAssistent schrift, string tabelle, string column1, string column2)
		{
			return new Query()
				.Select("GBGemarkungsLinks.#Gemarkung", tabelle + ".#Adresse", tabelle + ".#Adresstyp", tabelle + ".Bemerkung")
				.From("GBGemarkungsLinks")
				.Join( tabelle, column1, column2 )
				.Join( "gbauftraggemarkung", "gbauftraggemarkung.#Gemarkung", "GBGemarkungsLinks.#Gemarkung" )
				.Where( tabelle + ".#Adresse", ID );
		}

		/// <summary>
		/// Collects type ids from the direct order links and from the five area levels (land,
		/// district, county, municipality, parcel area), each filtered to the order and optionally
		/// its main order. The union without ALL removes repeated ids. The outer query joins
		/// gbadresstyp and sorts by absolute sortierung, then id, and returns the names joined by
		/// ", ".
		/// </summary>
		public string AdressTyp(GBSchriftverkehrAssistent schrift, bool kurz, bool nureiner, bool auchÜbergeordnete, string relevanteTypen)
		{
			// Without a saved order there is nothing to match the links against, so no type is
			// printed.
			if ( schrift.Auftrag.ID <= 0 )
				return string.Empty;

			Query auftragsquery = new Query()
				.Select( "#Adresstyp" )
				.From("GBAuftragAdresse")
				.Where("#Adresse", ID);
			AddAuftragFilter(auftragsquery, schrift, auchÜbergeordnete);

			Query gemarkungsLand = CreateGemarkungsQuery(schrift, "GBGemarkungsLandAdresse", "GBGemarkungsLandAdresse.#GemarkungsLand", "GBGemarkungsLinks.#GemarkungsLand");
			AddAuftragFilter(gemarkungsLand, schrift, auchÜbergeordnete);

			Query gemarkungsBezirk = CreateGemarkungsQuery(schrift, "GBGemarkungsBezirkAdresse", "GBGemarkungsBezirkAdresse.#GemarkungsBezirk", "GBGemarkungsLinks.#GemarkungsBezirk");
			AddAuftragFilter(gemarkungsBezirk, schrift, auchÜbergeordnete);

			Query gemarkungsKreis = CreateGemarkungsQuery(schrift, "GBGemarkungsKreisAdresse", "GBGemarkungsKreisAdresse.#GemarkungsKreis", "GBGemarkungsLinks.#GemarkungsKreis");
			AddAuftragFilter(gemarkungsKreis, schrift, auchÜbergeordnete);

			Query gemarkungsGemeinde = CreateGemarkungsQuery(schrift, "GBGemarkungsGemeindeAdresse", "GBGemarkungsGemeindeAdresse.#GemarkungsGemeinde", "GBGemarkungsLinks.#GemarkungsGemeinde");
			AddAuftragFilter(gemarkungsGemeinde, schrift, auchÜbergeordnete);

			Query gemarkungsGemarkung = CreateGemarkungsQuery(schrift, "GBGemarkungAdresse", "GBGemarkungAdresse.#Gemarkung", "GBGemarkungsLinks.#Gemarkung");
			AddAuftragFilter(gemarkungsGemarkung, schrift, auchÜbergeordnete);

			var gemarkungsAdressenTypen = gemarkungsLand.Union(gemarkungsBezirk, false).Union(gemarkungsKreis, false)
			                           .Union(gemarkungsGemeinde, false).Union(gemarkungsGemarkung, false);
			var gemarkungenQuery = new Query()
				.Select( "#Adresstyp" )
				.From(gemarkungsAdressenTypen, "gemarkungen");

			// The area union is attached to the order query, so the outer query reads both sources
			// under the alias adrtyp.
			auftragsquery.Union(gemarkungenQuery, false);

			Query query = new Query();
			// Limiting to one row and breaking after the first read both keep "only one" to the
			// top type in sort order.
			if ( nureiner )
				query.Limit( 1 );

			// Query join auf GBAdresstyp um auf Name oder Kurzname zugreifen zu können
			var joinedQuery = query.From( auftragsquery, "adrtyp" )
			                       .Join( "gbadresstyp", "#adresstyp", "gbadresstyp.id" )
			                       .OrderByRaw( "abs(gbadresstyp.sortierung)" ).OrderBy( "gbadresstyp.id" );

			if ( kurz )
				joinedQuery.Select( "gbadresstyp.kurzname" );
			else
				joinedQuery.Select( "gbadresstyp.name" );

			// Splitting "VM, EG" on space and comma gives "VM", "" and "EG"; the empty entry stays
			// in the IN list and matches only an empty short name.
			if ( relevanteTypen.Length > 0 ) {
				string[] relvTypen = relevanteTypen.Split( new char[] { ' ', ',' } );
				joinedQuery.WhereIn( "gbadresstyp.kurzname", relvTypen );
			}

			using ( var cmd = GBDB.Instance.CreateCommand( joinedQuery ) )
			using ( var reader = cmd.ExecuteReader() ) {
				StringBuilder result = new StringBuilder();
				while ( reader.Read() ) {
					if ( result.Length > 0 )
						result.Append( ", " );
					result.Append( reader.GetString( 0 ) );
					if ( nureiner )
						break;
				}
				return result.ToString();
			}
		}

		/// <summary>
		/// Always filters on the letter's order; the main order is added only when requested and
		/// its column holds an int, so DBNull is skipped and the list then has one entry.
		/// </summary>
		private void AddAuftragFilter(Query query, GBSchriftverkehrAssistent schrift, bool auchÜbergeordnete)
		{
			List<int> auftragIds = new List<int>();
			auftragIds.Add( schrift.Auftrag.ID );
			if ( auchÜbergeordnete ) {
				var value = schrift.Auftrag.DataRow[ "#Auftrag#Hauptauftrag" ];
				if ( value is int intValue )
					auftragIds.Add( intValue );
			}
			query.WhereIn( "#Auftrag", auftragIds );
		}

		/// <summary>
		/// Reads the info notes of this address in the letter's order. With parameter 1, an EXISTS
		/// subquery keeps the notes only when the address has a type whose short name matches that
		/// LIKE pattern in the same order.
		/// </summary>
		public string AdressInfo(ObjektSymbol s)
		{
			string sep = string.Empty;

			if ( s.ParameterDefined( 0 ) )
				sep = s.GetParameter( 0 ).ToString();

			var query = new Query()
				.Select("gbauftragadresseInfo.Bemerkung")
				.From("gbauftragadresseInfo")
				.Where("#Adresse", ID)
				.Where("#Auftrag", s.Schrift.Auftrag.ID);

			if ( s.ParameterDefined( 1 ) ) {
				string typ = s.GetParameter( 1 ).ToString();
				var subQuery = new Query()
					.Select("GBAuftragAdresse.ID")
					.From("GBAuftragAdresse")
					.Join("GBAdresstyp", "GBAdresstyp.ID", "GBAuftragAdresse.#Adresstyp")
					.Where("#Adresse", ID)
					.Where("#Auftrag", s.Schrift.Auftrag.ID)
					.WhereLike("GBAdresstyp.kurzname", typ);

				query.WhereExists(subQuery);
			}

			StringBuilder sb = new StringBuilder();
			using ( OleDbCommand cmd = GBDB.Instance.CreateCommand( query ) )
			using ( OleDbDataReader dr = cmd.ExecuteReader() ) {
				// With a separator, only the text after its first occurrence is kept: "Intern:
				// Zugang Hof" with ": " gives "Zugang Hof". A note without the separator is
				// dropped, and so are null or empty results; the rest are joined with ", ".
				var handleSeperator = sep.Length > 0;
				while ( dr.Read() ) {
					if ( dr.IsDBNull( 0 ) )
						continue;

					string info = dr.GetString( 0 );

					if ( handleSeperator ) {
						int pos = info.IndexOf( sep );
						info = pos > -1 ? info.Substring( pos + sep.Length ) : null;
					}

					if ( string.IsNullOrEmpty( info ) )
						continue;

					if ( sb.Length != 0 )
						sb.Append( ", " );
					sb.Append( info );
				}

				return sb.ToString();
			}
		}

		/// <summary>
		/// Same output rules as AdressInfo, but the notes come from the type links themselves. The
		/// type filter joins GBAdresstyp directly, so each matching link contributes its own note.
		/// </summary>
		public string AdresstypInfo(ObjektSymbol s)
		{
			string sep = string.Empty;

			if ( s.ParameterDefined( 0 ) )
				sep = s.GetParameter( 0 ).ToString();

			var query = new Query()
				.Select("gbauftragadresse.Bemerkung")
				.From("gbauftragadresse")
				.Where("#Adresse", ID)
				.Where("#Auftrag", s.Schrift.Auftrag.ID);
			if ( s.ParameterDefined( 1 ) ) {
				string typ = s.GetParameter( 1 ).ToString();
				query.Join("GBAdresstyp", "GBAdresstyp.ID", "GBAuftragAdresse.#Adresstyp")
					.WhereLike("GBAdresstyp.kurzname", typ);
			}

			StringBuilder sb = new StringBuilder();
			using ( OleDbCommand cmd = GBDB.Instance.CreateCommand( query ) )
			using ( OleDbDataReader dr = cmd.ExecuteReader() ) {
				var handleSeperator = sep.Length > 0;
				while ( dr.Read() ) {
					if ( dr.IsDBNull( 0 ) )
						continue;

					string info = dr.GetString( 0 );

					if ( handleSeperator ) {
						int pos = info.IndexOf( sep );
						info = pos > -1 ? info.Substring( pos + sep.Length ) : null;
					}

					if ( string.IsNullOrEmpty( info ) )
						continue;

					if ( sb.Length != 0 )
						sb.Append( ", " );
					sb.Append( info );
				}

				return sb.ToString();
			}
		}

		/// <summary>
		/// Parameter 1 picks another address: a non-int falls back to this ID and 0 prints nothing.
		/// The object initializer sets PersonAuswahl before ID, which matters because the ID setter
		/// reads the selection while loading. Parameter 2 overrides the person selection and
		/// otherwise inherits this instance's.
		/// </summary>
		public string AdresseVar(ObjektSymbol sy)
		{
			if ( sy.ParameterDefined( 1 ) || sy.ParameterDefined( 2 ) ) {
				var id = sy.GetParameter( 1 );
				if ( id is int == false )
					id = ID;
				else if ( (int)id == 0 )
					return "";

				var ad = new Adresse {
					PersonAuswahl = sy.ParameterDefined( 2 ) ? (int)sy.GetParameter( 2 ) : PersonAuswahl,
					ID = (int)id
				};
				return ad.AdresseVarIntern( sy );
			}
			return AdresseVarIntern( sy );
		}

		public string AdresseVarIntern(ObjektSymbol sy)
		{
			// A missing format becomes "", which AdresseFormat replaces with its default
			// full-address format.
			string format = sy.ParameterDefined(0) ? (string)sy.GetParameter(0) : "";
			return AdresseFormat(dr, format);
		}

		/// <summary>
		/// siehe AdresseFormat
		/// </summary>
		public string Format(string format)
		{
			return AdresseFormat(dr, format);
		}

		/// <summary>
		/// siehe AdresseFormat
		/// </summary>
		public string Format(DataRow row, string format)
		{
			return AdresseFormat(row, format);
		}

		/// <summary>
		/// Searches the whole lowercased format, literal text and separators included, for f, h, j,
		/// m, x or y. Any hit loads the communication table, which costs one query even if the
		/// letter is not a code.
		/// </summary>
		private static bool hasKommunikationsVariable( string format )
		{
			format = format.ToLower();
			return format.Contains("f") ||
				format.Contains("h") ||
				format.Contains("j") ||
				format.Contains("m") ||
				format.Contains("x") ||
				format.Contains("y");
		}

		/// <summary>
		/// Formatiert die Adresse.
		/// </summary>
		/// <param name="dr">Datarow einer Adresse</param>
		/// <param name="format">Formatstring</param>
		/// <returns>formatierte Adresse</returns>
		/// <remarks>Verfügbare Formatzeichen:
		/// a: Kontonummer
		/// b: Geburtsdatum
		/// c: Name des Landes in Großbuchstaben
		/// 1: Bundesland statt Land
		/// -: Kurzname
		/// d: Kreditrahmen mit MoneyFormat
		/// e: Bemerkung
		/// f: Kommunikation vom Typ Telefon
		/// g: Kontonr
		/// h: Funktion
		/// i: dauernd (J/N)
		/// j: Kommunikation vom Typ email
		/// k: Kurzname, wenn laut Einstellungen anzuzeigen
		/// l: Id
		/// m: Kommunikation vom Typ Handy
		/// n: Namenszeile gesamt, fertig formatiert
		/// 1-5: Nummer der Zeile
		/// #: Ehepaar in einer Zeile
		/// !: Nachname zuerst
		/// -: Anrede verbergen
		/// +: "Herrn" statt "Herr"
		/// &lt;: nur Vorname, &gt;: nur Nachname
		/// o: Postleitzahl und Ort getrennt durch Leerzeichen
		/// !/-: nur Ort
		/// +: nur Postleitzahl
		/// p: Postfach
		/// q: Postfach PLZ
		/// r: Briefanrede
		/// s: Strasse und Hausnummer bzw. Postfach
		/// +: nur Hausnummer
		/// -: nur Strasse
		/// t: Anrede
		/// +: "Herrn" statt "Herr"
		/// &lt;: Anrede der ersten Person, &lt;2: Anrede der zweiten Person
		/// &gt;: Titel, &gt;2: Titel der zweiten Person
		/// u: Kundennummer
		/// v: Postfach Ort
		/// w: Geburtsname / Geburtsort
		/// +: nur Geburtsname
		/// -: nur Geburtsort
		/// x: Kommunikation vom Typ Fax
		/// y: Kommunikation vom Typ Internet
		/// z: Bankleitzahl bzw. BIC und Bank
		/// +: nur Bank
		/// -: nur Bankleitzahl bzw. BIC
		/// 
		/// Großbuchstabe: vorher Trennzeichen (Zeilenumbruch oder in [] angegeben)
		/// 
		/// Kommunikation vom Typ Telefon, Internet, Handy, Email, Fax
		/// optionen:
		/// + schreibt den Wert und den Namen
		/// n nur der n-te Eintrag
		/// </remarks>
		public static string AdresseFormat(DataRow dr, string format)
		{
			bool anredeAusgegeben = false;
			// nameZeilen is static and filled lazily by the first "n" code, so it is cleared here
			// and at the end to keep name lines from bleeding over from an earlier row.
			nameZeilen = null;

			if ( format == null || format.Length == 0 )
				format = "$PF%+T%+1N%+2N%3N%4N%5N%S%O%[\n\n]C";

			// The null check comes after the default is chosen, so a null row gives an empty
			// string whatever the format.
			if ( dr == null )
				return string.Empty;

			StringBuilder s = new StringBuilder();
			status st = status.SuchProzent;
			string opts = null;
			string notiz = null;
			bool postfach = false;
			// The "$PF" prefix switches on post-box mode only when Postfach or PostfachPLZ has
			// text; the three prefix characters are cut off either way.
			if ( format.StartsWith( "$PF" ) ) {
				if ( dr[ "Postfach" ].ToString().Length > 0 || dr[ "PostfachPLZ" ].ToString().Length > 0 ) {
					postfach = true;
					UsePostfach = true;
				}

				format = format.Substring( 3 );
			}

			DataTable komTable = null;
			if ( hasKommunikationsVariable( format ) )
				komTable = AdressDataReader.GetKommunikationsTableFor( dr[ "ID" ].ToString() );

			// Three-state scanner. Trace "%+2N": "%" starts a code and sets the separator to
			// newline; "+" and "2" are collected as options; "N" calls getvalue('n', "+2").
			// Because "N" is upper case, a newline goes in first when output exists and does not
			// already end with one.
			foreach ( char c in format ) {
				switch ( st ) {
					case status.SuchProzent:
						if ( c == '%' ) {
							st = status.SuchVar;
							opts = string.Empty;

							// Separator ist Zeilenumbruch, ausser man überschreibt das
							notiz = "\n";
						}
						else
							s.Append( c );
						continue;

					// Inside "[...]" every character up to "]" is collected as the separator, so
					// "%[, ]C" prints ", " before the country instead of a newline.
					case status.SuchTrenn:
						if ( c == ']' )
							st = status.SuchVar;
						else
							notiz += c;
						continue;

					case status.SuchVar:
						break;

					default:
						continue;
				}
				// "[" starts a custom separator and option characters accumulate. Any other
				// character is treated as the code letter and ends the code, even when no option
				// was given.
				if ( c == '[' ) {
					st = status.SuchTrenn;
					notiz = string.Empty;
				}
				else if ( checkopts( c ) )
					opts += c;
				else {
					object value = getvalue( Char.ToLower( c ), opts, postfach, dr, komTable, ref anredeAusgegeben );
					// Only a non-empty value gets the separator, so an empty or DBNull field
					// (whose ToString is empty) adds neither text nor an extra line.
					if ( value != null ) {
						string valueString = value.ToString();
						if ( Char.IsUpper( c ) &&
							valueString != null && valueString.Length > 0 &&
							s.Length > 0 && s[ s.Length - 1 ] != '\n' ) {
							s.Append( notiz );
						}
						s.Append( valueString );
					}
					st = status.SuchProzent;
				}
			}
			nameZeilen = null;

			komTable?.Dispose();

			return s.ToString();
		}

		/// <summary>
		/// Digits and "!#+-&lt;&gt;" are options. "[" is handled before this check, so any other
		/// character after "%" reaches getvalue as a code letter.
		/// </summary>
		private static bool checkopts(char c)
		{
			if ( Char.IsDigit( c ) )
				return true;

			switch ( c ) {
				case '!':
				case '#':
				case '+':
				case '-':
				case '<':
				case '>':
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Digits left after removing "+-&lt;&gt;!" pick the nth entry of the type. Trace "+2":
		/// count 2, currentRow 0; the first matching row makes currentRow 1, the second makes it 2
		/// and is written as "Wert Name". Without digits both counters stay -1 and match every
		/// entry. Each entry ends with a newline, and the last one is cut off.
		/// </summary>
		private static string getKomText(Kommunikationstyp typ, DataTable komTable, string opts)
		{
			if ( komTable != null ) {
				var s = new StringBuilder();

				var noPlusOptions = opts.Replace("+", "")
									.Replace("-", "")
									.Replace("<", "")
									.Replace(">", "")
									.Replace("!", "")
									.Trim();

				int count = -1;
				int currentRow = -1;				
				if ( noPlusOptions.Length > 0 ) {
					count = int.Parse(noPlusOptions);
					currentRow = 0;
				}

				foreach ( DataRow row in komTable.Rows ) {
					if ( (int)typ == (int)row[ "Typ" ] ) {
						if ( count > -1 )
							currentRow++;

						if ( currentRow == count ) {
							s.Append( row[ "Wert" ] );
							string name = row[ "Name" ].ToString();
							if ( name.Length > 0 ) {
								if ( opts.IndexOf( '+' ) >= 0 ) {
									s.Append( " " );
									s.Append( name );
								}
							}
							s.Append( Environment.NewLine );
						}
					}
				}

				if ( s.Length > 0 )
					s.Length -= Environment.NewLine.Length;
				return s.ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// Static cache of the split name lines: built by the first "n" code of an AdresseFormat
		/// call and shared by every "n" code after it. So the options of that first code, such as
		/// "#" or "!", decide the lines for the whole format.
		/// </summary>
		private static string[] nameZeilen = null; //zwischenspeicher!
		/// <summary>
		/// A company contributes Firma and Abteilung as the first lines, then both person lines
		/// follow; for a private address Abteilung comes last. Splitting with RemoveEmptyEntries
		/// drops empty lines, so a missing person 2 or department moves the later lines up.
		/// </summary>
		private static void createNameZeilen(DataRow row, string opts, bool anredeAusgegeben)
		{
			StringBuilder s = new StringBuilder();
			bool istFirma = !row.IsNull( "Firma" );
			if ( istFirma ) {
				s.Append( row[ "Firma" ] );
				s.Append( '\n' );
				s.Append( row[ "Abteilung" ] );
				s.Append( '\n' );
			}

			//Ehepaar prüfen!
			bool ehepaar = ( !istFirma &&
				opts.IndexOf( '#' ) >= 0 &&
				!row.IsNull( "Nachname" ) &&
				row[ "Nachname" ].Equals( row[ "Nachname2" ] ) );
			s.Append(getPersonZeile(istFirma, row, "", ehepaar, opts, anredeAusgegeben));
			s.Append( ehepaar ? ml.ml_string( 2013, " und " ) : "\n" );
			s.Append(getPersonZeile(istFirma, row, "2", ehepaar, opts, anredeAusgegeben));

			if ( !istFirma ) {
				s.Append( '\n' );
				s.Append( row[ "Abteilung" ] );
			}

			nameZeilen = s.ToString().Split( Environment.NewLine.ToCharArray(),
												StringSplitOptions.RemoveEmptyEntries );
		}

		/// <summary>
		/// The enum value is turned into text by the type converter registered for ANREDE.
		/// </summary>
		private static string ConvertAnredeToString(ANREDE anrede)
		{
			return TypeDescriptor.GetConverter( anrede, true ).ConvertToString( anrede );
		}

		/// <summary>
		/// Builds one person line as salutation, title, first name and last name. For a couple the
		/// last name is written only once, on the second person in normal order or on the first
		/// person in "!" order.
		/// </summary>
		private static string getPersonZeile(bool istFirma, DataRow row, String suffix, bool ehepaar, string opts, bool anredeAusgegeben)
		{
			string s = string.Empty;
			string vorname = row[ "Vorname" + suffix ] as string;
			object titel = row[ "#Titel" + ( suffix.Length == 0 ? "" : "#Titel2" ) ];

			// Anrede wenn weder Vorname noch Titel angegeben werden oder die Anrede nicht verborgen und noch nicht ausgegeben wurde
			// man kann die Anrede in der RTF-Datei unabhängig mit %t1 / %t2 ausgeben
			bool anredeVerbergen = opts.IndexOf( '-' ) >= 0; // seltsame Semantik aus Kompatibilität
			// && binds tighter than ||, so the salutation shows when the person has neither first
			// name nor title, even with "-"; otherwise it shows when not hidden and either a
			// company or no salutation was printed yet by "%t".
			if ( vorname == null && !( titel is int ) || !anredeVerbergen && ( istFirma || !anredeAusgegeben ) ) {
				object anrede = row[ "#PAnrede" + ( suffix.Length == 0 ? "" : "#PAnrede2" ) ];
				if ( anrede is int )
					s += ConvertAnredeToString((ANREDE)anrede) + " ";
			}

			if ( titel is int ) {
				s += GBDB.Instance.CreateCommand("select Name from GBTitel where ID=" + titel).ExecuteScalar()?.ToString() + " ";
			}

			var nachname = row[ "Nachname" + suffix ] as String;

			// Trace of "!" for a couple: person 1 becomes "Nachname, Herr Vorname1" and person 2
			// "Frau Vorname2", because person 2's last name is left out.
			if ( opts.IndexOf( '!' ) >= 0 ) {
				if ( nachname != null ) {
					if ( suffix.Length == 0 || !ehepaar )
						s = nachname + ", " + s;
				}
				if ( vorname != null )
					s = s + vorname;
			}
			else {
				if ( vorname != null )
					s = s + vorname + " ";
				if ( nachname != null ) {
					if ( suffix.Length > 0 || !ehepaar )
						s += nachname;
				}
			}

			return s.TrimEnd();
		}




		/// <summary>
		/// Returns the raw value for one lowercase code letter. DBNull values pass through and
		/// print as empty text, and the "+" rewrite to "Herrn" is applied at the end for "n" and
		/// "t".
		/// </summary>
		private static object getvalue(char c, string opts, bool postfach, DataRow dr, DataTable komTable, ref bool anredeAusgegeben)
		{
			// In post-box mode the "o" code reads PostfachPLZ/PostfachOrt first and falls back to
			// the normal columns through isPfNull.
			string prefix = postfach ? "Postfach" : "";
			object value= string.Empty;

			switch ( c ) {
				case 'a':
					value = dr[ "Kontonr" ];
					break;
				case 'b':
					value = dr[ "GebDatum" ];
					// A string birth date is parsed with the current culture and, like a DateTime
					// value, printed as a short date.
					if ( value != null && value is string )
						value = DateTime.Parse( value.ToString() );
					if ( value != null && value is DateTime )
						value = ( (DateTime)value ).ToShortDateString();
					break;
				case 'c':
					// "-" selects the short name. "1" reads the federal state as stored; otherwise
					// the country name is upper-cased. A missing lookup row becomes an empty
					// string.
					string col = opts.IndexOf( '-' ) >= 0 ? "Kurzname" : "Name";
					if ( opts.Contains("1") ) {
						if ( dr[ "#Bundesland" ] is int )
							value = GBDB.Instance.CreateCommand("select " + col + " from GBBundesland where ID=" + dr[ "#Bundesland" ] ).ExecuteScalar();
					} else {
						if ( dr[ "#Land" ] is int ) {
							value = GBDB.Instance.CreateCommand("select " + col + " from GBLand where ID=" + dr["#Land"] ).ExecuteScalar();
							if ( value != null )
								value = value.ToString().ToUpper();
						}
					}
					if ( value == null )
						value = string.Empty;
					break;
				case 'd':
					value = Objekt.MoneyFormat( dr[ "Kreditrahmen" ] );
					break;
				case 'e':
					value = dr[ "Bemerkung" ];
					break;
				case 'g':
					value = dr[ "Konto" ];
					break;
				case 'f':	// Kommunikation!
					value = getKomText(Kommunikationstyp.Telefon, komTable, opts);
					break;
				case 'h':
					if ( !dr.IsNull( "#Funktion" ) ) {
						value = GBDB.Instance.CreateCommand("select Name from GBFunktion where ID=" + dr[ "#Funktion" ]).ExecuteScalar();
					}
					break;
				case 'i':
					value = (bool)dr[ "dauernd" ] ? "J" : "N";
					break;
				case 'j':	//	Email!
					value = getKomText(Kommunikationstyp.Email, komTable, opts);
					break;
				case 'k':
					value = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor( "GBAdresse" ) ? dr[ "Kurzname" ] : string.Empty;
					break;
				case 'l':
					value = dr[ "ID" ];
					break;
				case 'm':	//	Handy
					value = getKomText(Kommunikationstyp.Handy, komTable, opts);
					break;
				// The first digit 1 to 5 in the options picks the line, default "1". With "<" or
				// ">", "1" maps to Vorname/Nachname and "2" to Vorname2/Nachname2. Otherwise line
				// n is nameZeilen[n-1], and a line beyond the array leaves the value empty.
				case 'n':
					int znr = opts.IndexOfAny( new char[] { '1', '2', '3', '4', '5' } );
					char zinr = znr < 0 ? '1' : opts[znr];
					if ( opts.IndexOf( '<' ) >= 0 )
						value = dr[ "Vorname" + zinr.ToString().Replace( "1", "" ) ];
					else if ( opts.IndexOf( '>' ) >= 0 )
						value = dr[ "Nachname" + zinr.ToString().Replace( "1", "" ) ];
					else {
						if ( nameZeilen == null )
							createNameZeilen( dr, opts, anredeAusgegeben);
						int i = zinr - '1';
						if ( i < nameZeilen.Length )
							value = nameZeilen[ i ];
					}
					break;
				case 'o':
					// "!" or "-" gives only the place and "+" only the postcode; otherwise "PLZ
					// Ort". The result is upper-cased whenever the row has a set #Land column.
					if ( opts.IndexOf( '!' ) >= 0 || opts.IndexOf( '-' ) >= 0 )
						value = isPfNull( dr, prefix, "Ort" );
					else if ( opts.IndexOf( '+' ) >= 0 )
						value = isPfNull( dr, prefix, "PLZ" );
					else
						value = isPfNull( dr, prefix, "PLZ" ) + " " + isPfNull( dr, prefix, "Ort" );

					if ( dr.Table.Columns.Contains( "#Land" ) && !dr.IsNull( "#Land" ) )
						value = value.ToString().ToUpper();
					break;
				case 'p':
					value = dr[ "Postfach" ];
					break;
				case 'q':
					value = dr[ "PostfachPLZ" ];
					break;
				case 'r':
					value = dr[ "Briefanrede" ];
					// An empty letter salutation is replaced by the default built from the
					// settings for this row.
					if ( value.ToString() == "" )
						value = GEObüroMain.GBEinstellungen.BriefanredenDef.GetAnrede( dr );
					break;
				case 's':
					// In post-box mode the street code prints the localized post-box text.
					// Otherwise "+" gives the house number, "-" the street, and the default
					// "Strasse Hausnr"; a missing street leaves just the house number.
					if ( postfach ) {
						value = string.Format( ml.ml_string( 12320, "Postfach {0}" ), dr[ "Postfach" ] );
					}
					else {
						string hausnr = "";
						if ( dr[ "Hausnr" ] is string )
							hausnr = (string)dr[ "Hausnr" ];
						value = dr[ "Strasse" ];
						if ( opts.IndexOf( '+' ) > -1 )
							value = hausnr;
						else if ( opts.IndexOf( '-' ) == -1 ) {
							if ( value is string )
								value = value + " " + hausnr;
							else
								value = hausnr;
						}
					}
					break;
				case 't':
					// "<" returns the stored salutation column ("<2" for the second person) and
					// ">" the title column with the rest of the options appended, so ">2" reads
					// Titel2. Without these, a missing Anrede for a single private person with
					// first name or title is built from #PAnrede plus a space.
					if ( opts.StartsWith( "<" ) ) {
						if ( opts.Substring( 1 ) == "2" )
							value = dr[ "#PAnrede#PAnrede2" ];
						else
							value = dr[ "#PAnrede" ];
					}
					else if ( opts.StartsWith( ">" ) ) {
						string col_end = opts.Substring( 1 );
						value = dr[ "Titel" + col_end ];
					}
					else {
						value = dr[ "Anrede" ] as string;
						if ( value == null && dr.IsNull( "Firma" )
											&& dr.IsNull( "Nachname2" ) ) {
							if ( !dr.IsNull( "Vorname" ) || !dr.IsNull( "#Titel" ) ) {
								object anrede = dr[ "#PAnrede" ];
								if ( anrede is int )
									value = ConvertAnredeToString((ANREDE)anrede) + " ";
							}
						}
					}

					// Setting anredeAusgegeben matters only if the name lines are built later in
					// the same format; getPersonZeile then leaves out a salutation already printed
					// by "%t".
					if ( value != null )
					{
						value = value.ToString();
						anredeAusgegeben = true;
					}
					break;
				case 'u':
					value = dr[ "Kundennummer" ];
					break;
				case 'v':
					value = dr[ "PostfachOrt" ];
					break;
				case 'w':
					if ( opts.IndexOf( '+' ) >= 0 )
						value = dr[ "Gebname" ];
					else if ( opts.IndexOf( '-' ) >= 0 )
						value = dr[ "Gebort" ];
					else
						value = dr[ "Gebname" ] + " / " + dr[ "Gebort" ];
					break;
				case 'x':	// Fax
					value = getKomText(Kommunikationstyp.Fax, komTable, opts);
					break;
				case 'y':	// Webseite
					value = getKomText(Kommunikationstyp.URL, komTable, opts);
					break;
				case 'z':
					if ( opts.IndexOf( '-' ) >= 0 )
						value = GetBankNummer( dr );
					else if ( opts.IndexOf( '+' ) >= 0 )
						value = dr[ "Bank" ];
					else
						value = $"{GetBankNummer(dr)} {dr["Bank"]}";
					break;

				default:
					throw new ApplicationException( $"Adresse: ungültiges Formatzeichen: {c}" );
			}

			// With "+", "Herr" becomes "Herrn" and a text beginning "Herr " has that word
			// replaced, so "Herr Dr. X" becomes "Herrn Dr. X". The comparison texts come from
			// localized strings.
			if ( c == 'n' || c == 't' ) {
				var text = value as string;
				if ( text != null && opts.IndexOf('+') >= 0 ) {
					if ( text == ml.ml_string( 1964, "Herr" ) )
						value = ml.ml_string( 4572, "Herrn" );
					else if ( text.StartsWith( ml.ml_string( 4573, "Herr " ) ) )
						value = text.Replace( ml.ml_string( 4573, "Herr " ), ml.ml_string( 4574, "Herrn " ) );
				}
			}
			return value;
		}

		/// <summary>
		/// An account number that starts with a letter selects the BIC; a numeric or empty one
		/// selects the #Blz column.
		/// </summary>
		private static object GetBankNummer(DataRow dr)
		{
			string kontonr = dr[ "Kontonr" ].ToString();
			if ( kontonr.Length > 0 && !Char.IsDigit( kontonr[ 0 ] ) )
				return dr[ "BIC" ];
			return dr[ "#Blz" ];
		}

		/// <summary>
		/// Reads the prefixed column and falls back to the plain one when it is empty. With an
		/// empty prefix both reads hit the same column.
		/// </summary>
		private static string isPfNull(DataRow dr, string pf, string col)
		{
			string s = dr[ pf + col ].ToString();
			if ( s.Length == 0 )
				s = dr[ col ].ToString();
			return s;
		}

		private static string GetPostfix(bool zweitePerson)
		{
			var postfix = "";
			if ( zweitePerson )
				postfix = "2";
			return postfix;
		}

		/// <summary>
		/// Parameter 0, the type short name, is bound to both "?" placeholders in order. Parameter
		/// 1 picks the nth hit, default 1. Rows for the letter's own address sort first. The main
		/// order is added only for a section, one with Abschnitt set. If fewer than n rows exist,
		/// "0" is returned; for n = 2 the second row's address id is returned.
		/// </summary>
		public string AdressSuche(ObjektSymbol s)
		{
			// n-te Adresse des Typs
			int hit = s.ParameterDefined(1) ? (int)s.GetParameter(1) : 1;
			var sortorder = "case when t.#adresse=" + s.Schrift.Adresse.ID.ToString() + " then 0 else 1 end sort ";
			var sql = "select t.#adresse, " + sortorder + "from gbauftragadresse t join gbadresstyp on t.#adresstyp=gbadresstyp.id  where #auftrag in ({0}{1}) and gbadresstyp.kurzname=? union select t.#adresse, " + sortorder + "from GBLinkGemarkungAdresse t join GBAuftragGemarkung on t.#Gemarkung=GBAuftragGemarkung.#Gemarkung join GBAdresstyp on #Adresstyp=GBAdresstyp.ID where #auftrag in ({0}{1}) and gbadresstyp.kurzname=? order by sort";
			var hauptauftrag = string.Empty;
			if ( s.Schrift.Auftrag.DataRow.IsNull( "Abschnitt" ) == false )
				hauptauftrag = "," + s.Schrift.Auftrag.DataRow["#Auftrag#Hauptauftrag"];
			sql = string.Format(sql, s.Schrift.Auftrag.ID, hauptauftrag);
			OleDbCommand cmd = GBDB.Instance.CreateCommand(sql);
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(s.GetParameter(0)));
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(s.GetParameter(0)));
			int adrid;
			using ( var dr = cmd.ExecuteReader() ) {
				while ( hit-- > 0 ) {
					if (!dr.Read()) {
						dr.Close();
						return "0";
					}
				}

				adrid = dr.GetInt32( 0 );
				dr.Close();
			}
			return adrid.ToString();
		}

		// Adresse an der gbadressliste hängt. Parameter: Name der Adressliste,
		// der Parameter ID bestimmt die gewaehlte Adresse. (1)
		public string AdresseInListe(ObjektSymbol s)
		{
			var adrid = s.ParameterDefined(1) ? (int)s.GetParameter(1) : ID;
			string sql = "select #adresse from gbadresseadressliste " +
				"join gbadressliste on gbadresseadressliste.#adressliste=gbadressliste.id " +
				"where #adresse=? and gbadressliste.name=?";

			OleDbCommand cmd = GBDB.Instance.CreateCommand(sql);
			// Mögliche Parameter definieren
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(adrid));
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(s.GetParameter(0)));
			if ( !( cmd.ExecuteScalar() is int ) )
				return "n";
			return "j";
		}

		/// <summary>
		///    Eine Funktion, die rekursiv alle IDs von untergeordneten Adressen ermittelt
		/// </summary>
		/// <param name="aktId">Übergeordnete Adresse</param>
		/// <returns>Alle untergeordneten Adressen</returns>
		private int[] getAdressIds(int aktId)
		{
			// Direct children come first and then each child's descendants are appended: with 1
			// above 2 and 3, and 2 above 4, the result is 2, 3, 4.
			var idList = new ArrayList();
			string sql = "SELECT id FROM gbadresse WHERE #Adresse#übergeordnet= " +
					aktId.ToString();
			using ( var dr = GBDB.Instance.CreateCommand(sql).ExecuteReader() ) {
				while ( dr.Read() )
					idList.Add( dr[ "id" ] );
			}

			var l = new ArrayList();
			foreach ( int id in idList )
				l.AddRange( getAdressIds( id ) );
			idList.AddRange( l );
			return (int[])idList.ToArray( typeof( int ) );
		}

		/// <summary>
		/// Builds the filter for the address selection dialog, hands it to the letter through
		/// OnDialog and returns the dialog's Result. Parameter 0 is the hint text. With parameter 2
		/// the filter is that id plus all its descendants, e.g. "ID IN (5,7,9)". Otherwise, with
		/// types and a saved order, it is the linked addresses; with neither, it stays empty.
		/// </summary>
		public string AdressAuswahl(ObjektSymbol s)
		{
			DialogEventParameters adrliste = new DialogEventParameters();

			adrliste.DialogTyp = DialogEventParameters.DialogTypen.Adressauswahl;
			adrliste.Hinweis = (string)s.GetParameter( 0 );
			string auswahl = "";
			// bei übergebener id sollen auch untergeordnete Adressen angezeigt werden
			if ( s.ParameterDefined( 2 ) ) {
				int[] ids = getAdressIds( (int)s.GetParameter( 2 ) );
				var sb = new StringBuilder();
				sb.Append( s.GetParameter( 2 ) );
				if ( ids.Length > 0 ) {
					foreach ( int id in ids ) {
						sb.Append( "," );
						sb.Append( id );
					}
				}

				auswahl = "ID IN (" + sb.ToString() + ")";
			}
			else if ( s.ParameterDefined( 1 ) && s.Schrift.Auftrag.ID > 0 ) {
				string sql = @"	select #adresse from (select #adresse, #adresstyp from gbauftragadresse where #auftrag={0} or #Auftrag=(select #Auftrag#Hauptauftrag from GBAuftrag where abschnitt is not null and id={0})union select GBLinkGemarkungAdresse.#adresse, #adresstyp from GBLinkGemarkungAdresse join gbauftraggemarkung on GBLinkGemarkungAdresse.#gemarkung=gbauftraggemarkung.#gemarkung where #auftrag={0} or #Auftrag=(select #Auftrag#Hauptauftrag from GBAuftrag where abschnitt is not null and id={0})) a join gbadresstyp on gbadresstyp.id=#adresstyp {1}";

				// "VM,EG" becomes two placeholders "?,?" bound to those values in the same order;
				// "*" as first entry means any type and adds no where clause.
				string[] st = ( s.ParameterDefined( 1 ) ? (string)s.GetParameter( 1 ) : "" ).Split( new char[] { ' ', ',' } );
				string adressTyp = string.Empty;
				if ( st.Length > 0 && st[ 0 ] != "*" ) {
					string kriterium = string.Empty;
					foreach ( string t in st ) {
						kriterium = kriterium + ",?";
					}

					adressTyp = "where kurzname in (" + kriterium.Substring( 1 ) + ")";
				}

				sql = string.Format(sql, s.Schrift.Auftrag.ID, adressTyp);

				OleDbCommand cmd = GBDB.Instance.CreateCommand(sql);
				if ( adressTyp.Length > 0 ) {
					foreach ( string t in st )
						cmd.Parameters.Add( GBDB.Instance.CreateParameter( t ) );
				}
				using ( var dr = cmd.ExecuteReader() ) {
					// Starting the list with -1 keeps "id in (...)" valid when no address matches,
					// and it then matches nothing.
					string ids = "-1";
					while ( dr.Read() )
						ids += "," + dr[ 0 ];

					auswahl = "id in (" + ids + ")";
				}
			}

			adrliste.Parameter = new string[] { auswahl };

			s.Schrift.OnDialog( adrliste );
			return adrliste.Result;
		}

		public string Adressdaten(ObjektSymbol s)
		{
			// Reads user-defined address fields through the base helper, with the user table and
			// its link column to the address.
			return Userdaten( s, "GBAdresseUserdaten", "_#Adresse" );
		}

		public OleDbCommand Vorgangstabelle(string[] Parameter)
		{
			// Tabelle zunächst einmal berechnen:
			string bezahlt;
			// Without the right to see amounts, the payment subquery is a single null row that
			// joins no invoice, so amount and paid columns come out null.
			if ( !GEObüroMain.meineRechte.Keine_Geldbeträge )
				bezahlt = "select #rechnung, sum(case when #Buchungsart between 0 and 200 then betrag else 0 end) Summe, " +
						"sum(case when #Buchungsart=-1 then -betrag else 0 end) gezahlt from gbbuchung group by #rechnung";
			else
				bezahlt = "select null #rechnung, null Summe, null gezahlt";

			AdressDataManager adrManager = new AdressDataManager();
			string adrName = string.Format(adrManager.AdressName, "', ' +");
			// The Uhrzeit column pads hour and minute to two digits, so 9:05 becomes "09:05".
			return Objekt.CreateCommand( @"
select case when GBVorgang.#Dokument is null then 'n' else 'j' end Dokument,
			GBVorgang.Datum, GBVorgang.Frist, GBVorgang.Ende, " + SqlVorgangsStatus.GetColumnQuery( "GBVorgang", true ) + @", GBVorgangsart.Kurzname+' '+GBVorgangsart.Name, GBVorgang.Korrespondenznr, 
			GBAuftrag.Nummer, a.Betrag, a.Bezahlt, 
			GBVorgang.Bemerkung, a.Buchungszeichen, GBVorgangsart.Kurzname, GBVorgangsart.Name, GBAdresse.Kurzname,
			" + adrName + @"
			Name ,
			" + adrManager.FirmaOderPerson + @"  as Name1, GBBenutzer.Kurzname bearbeiter, GBAuftrag.ID, GBAuftrag.Abschnittname Abschnitt, 
			case when datepart (HH,GBVorgang.Datum) < 10 then '0' + convert(varchar,datepart (HH,GBVorgang.Datum)) else convert(varchar,datepart (HH,GBVorgang.Datum)) end + ':' + case when datepart (mi,GBVorgang.Datum) < 10 then '0' + convert(varchar,datepart (MI,GBVorgang.Datum)) else convert(varchar,datepart (MI,GBVorgang.Datum)) end Uhrzeit 
from GBVorgang 
join GBVorgangsart on GBVorgang.#Vorgangsart=GBVorgangsart.ID 
left join GBAdresse on GBVorgang.#Adresse=GBAdresse.ID 
left join (select #vorgang, convert (money, t.Summe) Betrag, convert (money, t.gezahlt) Bezahlt , Buchungszeichen from GBRechnung 
join (" + bezahlt + @") t on GBRechnung.id=t.#rechnung) a on GBVorgang.ID=a.#Vorgang 
join GBAuftrag on #auftrag=GBAuftrag.id 
left join GBBenutzer on GBBenutzer.ID = GBVorgang.#Benutzer#Bearbeiter",
				ID, Parameter, "GBVorgangsart.Kurzname", "datum", true, false );
		}

		/// <summary>
		/// Abfrage der Flurstücke einer Adresse.
		/// Ist Parameter 1 gesetzt, nur Aufträge, an denen die Adresse mit diesem Adresstyp hängt, dann Join!
		/// </summary>
		/// <param name="Parameter">Parameter der Tabelle</param>
		/// <returns></returns>
		public OleDbCommand Flurstücktabelle(string[] Parameter)
		{
			string sql = @"
SELECT distinct GBGemarkung.Name Gemarkung, GBGemarkung.Schlüssel, Flur, Flurstück, GBAuftrag.Nummer + isnull('\n'+GBAuftrag.Abschnittname,'') Auftrag 
	, Grundbuchblatt
	, Buchungsnr
FROM GBAuftragGemarkung 
JOIN GBGemarkung ON GBGemarkung.ID = GBAuftragGemarkung.#Gemarkung 
LEFT JOIN GBAuftrag ON GBAuftrag.ID = GBAuftragGemarkung.#Auftrag ";
			// Parameter must have at least two entries. A type in slot 1 adds the join and limits
			// the rows to orders where this address has that type, and the type is passed on in
			// slot 3 of the filter array.
			if ( Parameter[ 1 ] != string.Empty ) {
				sql += string.Format( @"
join GBAuftragAdresse on GBAuftragAdresse.#Auftrag=GBAuftrag.ID join GBAdresstyp on GBAuftragAdresse.#Adresstyp=GBAdresstyp.ID
where GBAuftragGemarkung.#Adresse = {0} and GBAuftragAdresse.#Adresse = {1} ", ID, ID );
				return Objekt.CreateCommand( sql, ID, new string[] { null, null, null, Parameter[1], null }, "GBAdresstyp.Kurzname", "Gemarkung" );
			}
			return Objekt.CreateCommand( sql, ID, Parameter, "", "Gemarkung", true, false );
		}

		/// <summary>
		/// The recursive CTE starts at the order and climbs to main orders while the current row is
		/// a section. With separate spouses, every address gives a person-1 row and, if a second
		/// person exists, a person-2 row. A process note "Person 1" yields its 8th character "1" as
		/// _person, and other notes yield "0".
		/// </summary>
		string GetGrenzterminSelect(int vorgangIDübergeordnet, int auftragID, bool eheleuteGetrenntAusgeben, string adresstyp)
		{
			string adressName = eheleuteGetrenntAusgeben
				? @"(
SELECT p1.ID,p1.Nachname Nachname, p1.Firma as Firma, p1.Vorname Vorname , '1' person
FROM GBAdresse p1 
union ALL 
select p2.ID ,p2.Nachname2, p2.Firma, p2.Vorname2, '2' person  
FROM GBAdresse p2 
where p2.Vorname2 is not null or p2.Nachname2 is not null
)"
				: "(Select ID,Nachname, Firma, Vorname , '0' person from GBAdresse)";

			// The type is compared case-insensitively and its quotes are doubled so it stays one
			// string literal.
			var where = !string.IsNullOrEmpty( adresstyp ) ? $"where LOWER(a.Adresstyp) = LOWER('{adresstyp.Replace( "'", "''" )}')" : string.Empty;

			return $@"
with auftragHierarchie as
(

	select GBAuftrag.ID, GBAuftrag.#Auftrag#Hauptauftrag, GBAUftrag.Abschnitt
	from GBAuftrag where GBAuftrag.ID = {auftragID}
	UNION ALL
	(
		select GBAuftrag.ID, GBAuftrag.#Auftrag#Hauptauftrag, GBAUftrag.Abschnitt
		from GBAuftrag
		join auftragHierarchie on auftragHierarchie.#Auftrag#Hauptauftrag = GBAuftrag.ID and auftragHierarchie.Abschnitt IS NOT NULL
	)
)

select 
	v.#Adresse,
	geladen,
	zugestimmt,
	Gemarkung,
	Flur,
	Flurstück,
	Adresstyp,
	ai.Bemerkung AdressInfo,	
	Adresstypname, 
	case when _person <> '0' THEN _person ELSE adresse.person END _person,
	g.FlurstücksinfoKurz,
	g.FlurstücksinfoLang,
	g.ID,
	a.Bemerkung AdresstypInfo
from
(
	select
		#adresse,
		min(Datum) geladen,
		min(ende) zugestimmt,
		cast(case when bemerkung like 'Person%' then substring (bemerkung, 8, 1) else '0' end as varchar) _person 
	from gbvorgang 
	where #adresse is not null and #vorgang#übergeordnet={vorgangIDübergeordnet} 
	group by #adresse, cast(case when bemerkung like 'Person%' then substring (bemerkung, 8, 1) else '0' end as varchar)
) v  

left join {adressName} adresse on adresse.ID=v.#adresse 

left join
(
	select gbauftraggemarkung.ID, #adresse, GBGemarkung.Name Gemarkung, Flur, Flurstück, gbflurstücksinfo.Kurzname as FlurstücksinfoKurz, gbflurstücksinfo.Name as FlurstücksinfoLang 
	from gbauftraggemarkung 
	join gbgemarkung on gbauftraggemarkung.#gemarkung=gbgemarkung.id 
	left join gbflurstücksinfo on gbauftraggemarkung.#Flurstücksinfo = gbflurstücksinfo.ID 
	where #auftrag in (select ID from auftragHierarchie)
) g on v.#adresse = g.#adresse 

left join
(
	select #adresse, gbadresstyp.Kurzname Adresstyp, gbadresstyp.Name Adresstypname, Bemerkung 
	from gbauftragadresse 
	join gbadresstyp on gbauftragadresse.#adresstyp=gbadresstyp.id 
	where #auftrag in (select ID from auftragHierarchie)
) a on v.#adresse = a.#adresse 

left join
(
	select #adresse, #Auftrag, Bemerkung 
	from gbauftragadresseInfo
	where #auftrag in (select ID from auftragHierarchie)
) ai on v.#adresse = ai.#adresse 

{where}
order by Firma, Nachname, Vorname
";
		}

		DataTable GetGrenzterminDataTable(string sql)
		{
			LogWriter.Trace( Logger, this, sql );
			DataTable dt = new DataTable();
			using ( OleDbDataAdapter adapt = GBDB.Instance.CreateDataAdapter(sql) ) {
				adapt.Fill(dt);
			}
			return dt;
		}

        /// <summary>
        /// Sorts by address, parcel ID and _person descending, then walks the rows. A row with the
        /// same address, parcel and person merges its texts into the kept row and is deleted.
        /// Person "both" or "empty" after a person-1 row is deleted. Anything else starts a new
        /// group.
        /// </summary>
        private void RemoveDoppelteZeilen(DataTable t)
        {
            DataRow lastRow = null;
			t.Select();
			System.Data.DataView dv = new DataView(t) {Sort = "#Adresse, ID, _person desc"};
			var mergeDict = new Dictionary<string, List<string>>();

			foreach (System.Data.DataRowView drv in dv) {
				System.Data.DataRow r = drv.Row;
				// adresse noch nicht vorhanden oder gleiche Adresse & gleiches Flurstück?
				AdressenAnalyse(lastRow, r, 
					() => {
						MergeRows(lastRow, r, mergeDict);
						
						if(IsFirstAdressInTable(lastRow)) {
							SetPerson(r);
							lastRow = r;
						}
						else {
							DeleteRow(r);
						}
					}, 
					() => {
						DeleteRow(r);
					}, 
					() => {
						// A new group clears the seen values, records the new row's texts and
						// makes it the row later duplicates merge into.
						lastRow = ResetToFirstAdress(mergeDict);
						MergeRows(lastRow, r, mergeDict);
						SetPerson(r);
						lastRow = r;
					});
			}

            // Deleted rows are only marked until AcceptChanges removes them.
            t.AcceptChanges();
        }

		private DataRow ResetToFirstAdress(Dictionary<string, List<string>> mergeDict)
		{
			mergeDict.Clear();
			return null;
		}

		private void DeleteRow(DataRow r)
		{
			r.Delete();
		}

		private bool IsFirstAdressInTable(DataRow lastRow)
		{
			return lastRow == null;
		}

		private void AdressenAnalyse(DataRow lastRow, DataRow r, Action onFirstOrSameAdress, Action onExistAdresseAsFirstPerson, Action onNewAdress)
		{
			bool isSameAdresse = lastRow != null && IsSameAdresse(lastRow, r) && IsSameFlurstück(lastRow, r);
			// Equivalent to (same group and same person) or no kept row yet, because && binds
			// tighter than ||.
			if (isSameAdresse && IsSamePerson(lastRow, r) || lastRow == null)
			{
				onFirstOrSameAdress.Invoke();
			}
			else if (isSameAdresse && IsPerson1(lastRow) && (IsBeidePerson(r) || IsEmptyPerson(r)))
			{
				onExistAdresseAsFirstPerson.Invoke();
			}
			else
			{
				onNewAdress.Invoke();
			}
        }

		/// <summary>
		/// DataRow column lookup falls back to a case-insensitive match, so "AdresstypName" finds
		/// the query's "Adresstypname" column.
		/// </summary>
		private void MergeRows(DataRow lastRow, DataRow r, Dictionary<string, List<string>> mergeDict)
		{
			MergeRowColumn(lastRow, r, "AdressInfo", mergeDict);
			MergeRowColumn(lastRow, r, "Adresstyp", mergeDict);
			MergeRowColumn(lastRow, r, "AdresstypName", mergeDict);
			MergeRowColumn(lastRow, r, "AdresstypInfo", mergeDict);
		}

		private void SetPerson(DataRow r)
		{
			// A "-1" marker for both persons is replaced by the text of GrenzterminPerson.Empty.
			if (IsBeidePerson(r))
			{
				r["_person"] = $"{GrenzterminPerson.Empty}";
			}
		}
		/// <summary>
		/// _person is a varchar column, so these checks compare against the texts "-1", "0" and
		/// "1".
		/// </summary>
		private bool IsBeidePerson(DataRow r)
		{
			return r["_person"].Equals($"{-1}");
		}
		private bool IsEmptyPerson(DataRow r)
		{
			return r["_person"].Equals($"{0}");
		}

		private bool IsPerson1(DataRow r)
		{
			return r["_person"].Equals($"{1}");
		}

		private bool IsSamePerson(DataRow lastRow, DataRow r)
		{
			return r["_person"].Equals(lastRow["_person"]);
		}

		private bool IsSameFlurstück(DataRow lastRow, DataRow r)
		{
			return r["ID"].Equals(lastRow["ID"]);
		}

		private bool IsSameAdresse(DataRow lastRow, DataRow r)
		{
			return r["#Adresse"].Equals(lastRow["#Adresse"]);
		}

		/// <summary>
		/// Adjacent rows that match in every column except ID and Flurstück merge: the parcel
		/// numbers are joined with commas, so "12" then "13" gives "12,13". Only neighbours merge,
		/// so the SQL ordering decides what groups. Rows are unchanged after the earlier
		/// AcceptChanges, so Delete only marks them and the foreach over Rows keeps working.
		/// </summary>
		void GroupByFlurstücke(DataTable t)
		{
			DataRow lastRow = null;
			var columns = new List<string>();
			foreach(DataColumn c in t.Columns)
				columns.Add(c.ColumnName);

			columns.Remove("ID");
			columns.Remove("Flurstück");

			foreach(DataRow r in t.Rows) {
				// die values
				if ( lastRow != null &&
					columns.All(columnName=> lastRow[columnName].Equals( r[columnName] ))) {
					// in letzter Zeile einfügen
					lastRow["Flurstück"] = String.Join(",", new object[] { lastRow["Flurstück"], r["Flurstück"] });
					r.Delete();
				}
				else
					lastRow = r;
			}

			t.AcceptChanges();
		}

		/// <summary>
		/// mergeDict holds the values already seen per column for the current group. A new
		/// non-blank value is appended with a space, so "EG" plus "VM" gives "EG VM" and a later
		/// "EG" is ignored. With a null row the value is only recorded.
		/// </summary>
		protected internal void MergeRowColumn(DataRow row, DataRow mergingRow, string mergingColumnName, Dictionary<string, List<string>> mergeDict)
		{
			List<string> dictList;
			if(!mergeDict.TryGetValue(mergingColumnName, out dictList)) {
				dictList = new List<string>();
				mergeDict.Add(mergingColumnName, dictList);
			}

			var value = mergingRow[mergingColumnName] as string;
			if (!string.IsNullOrWhiteSpace(value) && !dictList.Contains(value)) {
				dictList.Add(value);
				if (row != null)
					row[mergingColumnName] = $"{row[mergingColumnName]} {value}".Trim();
			}
		}

		public IDataReader CreateGrenzterminReader( GBSchriftverkehrAssistent ass, bool eheleuteGetrenntAusgeben, string adressTyp, bool flurstückeZusammenfassen )
		{
			var sql = GetGrenzterminSelect( ass.Vorgangübergeordnet, ass.Auftrag.ID, eheleuteGetrenntAusgeben, adressTyp );
			LogWriter.Trace( Logger, this, sql );

			var t = GetGrenzterminDataTable( sql );

			// Duplicates are merged before grouping because grouping compares all columns,
			// including the merged texts. ID is removed only afterwards, since both steps read it.
			RemoveDoppelteZeilen(t);

			if(flurstückeZusammenfassen)
				GroupByFlurstücke( t );

			t.Columns.Remove("ID");

			return new GBSchriftverkehrAssistent.TableDataReader( t );
		}

		/// <summary>
		/// Reader over an order's addresses, built fully in the constructor. Read folds all rows
		/// with the same ID into one record. Every column is served as a string through GetString,
		/// by fixed index, format code or raw column; the typed getters return fixed defaults.
		/// </summary>
		public class AdressDataReader : IDataReader
		{
			/// <summary>
			/// Index of the current row, -1 until the first Read.
			/// </summary>
			int row;
			/// <summary>
			/// Per-record values combined by Read from all rows of one address.
			/// </summary>
			string adresstyp, adresstypl, adrinfo, adrtypInfo;
			/// <summary>
			/// Column names by index. The first 24 are fixed, and AddNamenSpalten appends every
			/// other table column, so later indices follow the query's column order. Index 10 is an
			/// empty placeholder served as adrinfo.
			/// </summary>
			List<string> namen = new List<string> { "adresstyp", "Name", "Name1",
													"Strasse Nr", "Ort", "Name2", "Telefon", 
													"Fax", "Handy", "sonst. Tel.", "", "Name3", 
													"Name4", "Name5", "E-Mail", "Internetadresse", 
													"adresstypl","Geburtsname/Ort", "GebName", "GebOrt",
													"#Land","#Bundesland",
													"ID", "Abschnittname"
			};
			/// <summary>
			/// Format codes by index, matching namen for the first 22 columns; "" means the raw
			/// column or a special field. Index 1 prints the short name and then the five name
			/// lines without salutation, each after a newline.
			/// </summary>
			string[] format = { "", "%K%-1N%-2N%3N%4N%5N", "%-1n", "%s", "%o", "%-2n", "%f", "%x", "%y", "%h", 
					"", "%-3n", "%-4n", "%-5n", "%m", "%j", "", 
					"%w", "%+w", "%-w", "%c", "%1c" };

			AdressDataManager adressDataManager = new AdressDataManager();

			/// <summary>
			/// Order of steps: area-linked rows, order-linked rows and info-only rows go into one
			/// table, namen is extended from its columns, and Table is cloned as schema only. Rows
			/// are then copied in sortierung order with their info, sub-addresses are inserted and
			/// everything is accepted.
			/// </summary>
			public AdressDataReader( int auftragId, string adresstypen, bool withHauptauftrag, bool withUntergeordneteAdressen )
			{
				var t = CreateGemarkungsDataTable(auftragId, adresstypen, withHauptauftrag);
				AddAuftragAdresse(t, auftragId, adresstypen, withHauptauftrag);
				AddAuftragAdresseInfo( t, adresstypen, auftragId, withHauptauftrag );
				AddNamenSpalten( t );

				Table = t.Clone();
				AddAdrInfoRowsToT( t, auftragId, withHauptauftrag, adresstypen);
				AddUnteradressenToT(withUntergeordneteAdressen);
				Table.AcceptChanges();

				row = -1;
			}

			private DataTable Table { get; set; }

			private Query GetGemarkungsadresseQuery()
			{
				// adrinfo is selected as a null varchar so this result has the same columns as the
				// order queries that fill the same table.
				return new Query()
					.Select("gbadresse.*", "gbadresstyp.kurzname AS adresstyp", "gbadresstyp.name AS adresstypl")
					.SelectRaw("convert(varchar, null) as adrinfo")
					.Select("Abschnittname", "sortierung")
					.SelectRaw(@"
			kommunikation._TelefonHinweis")
					.Select("kommunikation._HandyHinweis", "kommunikation._FaxHinweis", "kommunikation._EMailHinweis", "kommunikation._WebHinweis", "GBLinkGemarkungAdresse.Bemerkung as AdrtypInfo")
					.From( "GBAdresse" )
					.Join( "GBLinkGemarkungAdresse", "gbadresse.id", "GBLinkGemarkungAdresse.#adresse")
					.Join( "gbauftraggemarkung", "GBLinkGemarkungAdresse.#Gemarkung", "GBAuftragGemarkung.#Gemarkung")
					.Join( "GBAdresstyp", "#Adresstyp", "GBAdresstyp.ID")
					.Join( "GBAuftrag", "#auftrag", "gbauftrag.id")
					.LeftJoin(adressDataManager.AdressKommunikationsQuery.As("kommunikation"), j => j.On("kommunikation.#Adresse", "gbadresse.id"));
			}

			private Query GetAuftragAdresseQuery()
			{
				return new Query()
					.Distinct()
					.Select("gbadresse.*", "gbadresstyp.kurzname AS adresstyp", "gbadresstyp.name AS adresstypl", "gbauftragadresseInfo.bemerkung AS adrinfo",
						"Abschnittname", "sortierung",
						"kommunikation._TelefonHinweis", "kommunikation._HandyHinweis", "kommunikation._FaxHinweis", "kommunikation._EMailHinweis", "kommunikation._WebHinweis", "gbauftragadresse.Bemerkung as AdrtypInfo" )
					.From("GBAuftrag")
					.LeftJoin("gbauftragadresse", "GBAuftrag.id", "gbauftragadresse.#Auftrag")
					.LeftJoin("gbauftragadresseInfo", j => j.On("gbauftragadresse.#Auftrag", "gbauftragadresseInfo.#Auftrag")
							  .On("gbauftragadresse.#Adresse", "gbauftragadresseInfo.#Adresse"))
					.Join("gbadresstyp", "gbauftragadresse.#adresstyp", "gbadresstyp.id")
					.Join("GBAdresse", j => j.On("gbauftragadresse.#Adresse", "GBAdresse.id"))
					.LeftJoin(adressDataManager.AdressKommunikationsQuery.As("kommunikation"), j => j.On("kommunikation.#Adresse", "gbadresse.id"));
			}

			/// <summary>
			/// Picks info notes of addresses that have no type link in the order (the left join
			/// finds no link), with null type columns and sortierung 0.
			/// </summary>
			private Query GetAuftragAdresseQueryOnlyInfo()
			{
				return new Query()
					.Distinct()
					.Select("gbadresse.*")
					.SelectRaw("NULL AS adresstyp")
					.SelectRaw("NULL AS adresstypl")
					.Select("gbauftragadresseInfo.bemerkung AS adrinfo", "Abschnittname")
					.SelectRaw("0 sortierung")
					.Select("kommunikation._TelefonHinweis", "kommunikation._HandyHinweis", "kommunikation._FaxHinweis", "kommunikation._EMailHinweis", "kommunikation._WebHinweis")
					.SelectRaw("NULL as AdrtypInfo")
					.From("GBAuftrag")
					.LeftJoin("gbauftragadresseInfo", "GBAuftrag.id", "gbauftragadresseInfo.#Auftrag")
					.LeftJoin("gbauftragadresse", j => j.On("gbauftragadresse.#Auftrag", "gbauftragadresseInfo.#Auftrag")
							  .On("gbauftragadresse.#Adresse", "gbauftragadresseInfo.#Adresse"))
					.Join("GBAdresse", j => j.On("gbauftragadresseInfo.#Adresse", "GBAdresse.id"))
					.LeftJoin(adressDataManager.AdressKommunikationsQuery.As("kommunikation"), j => j.On("kommunikation.#Adresse", "gbadresse.id"))
					.WhereNull( "gbauftragadresse.#Auftrag" );
			}

			private DataView CreateSortedDataview(DataTable table)
			{
				return new DataView(table){Sort = "sortierung"};
			}

			private void AddAdrInfoRowsToT(DataTable tdt, int ID, bool addHauptauftrag, string adresstypen)
			{
				using ( DataTable adrInfoTable = CreateAdressInfoDataTable( ID, addHauptauftrag ) ) {
					using ( DataView dv = CreateSortedDataview( tdt ) ) {
						AddAdrInfoRowsToT(adrInfoTable, dv);
					}
				}
			}

			/// <summary>
			/// Each ID gets the first matching info note written into adrinfo, on its first row
			/// only. The whole row is then copied by ItemArray, which relies on Table being a
			/// schema clone with the same column order.
			/// </summary>
			private void AddAdrInfoRowsToT(DataTable adrInfoTable, DataView dv )
			{
				List<int> rowIds = new List<int>();
				foreach(DataRowView drv in dv) {
					int idRow = (int)drv.Row["id"];
					if ( !rowIds.Contains( idRow ) ) {
						rowIds.Add( idRow );
						var dra = adrInfoTable.Select("[#adresse]=" + idRow.ToString());
						if ( dra.Any() ) // gibt es auch Adressen ohne Eintrag der Info:
							drv.Row[ "adrinfo" ] = dra[ 0 ][ "bemerkung" ];
					}
					Table.Rows.Add(drv.Row.ItemArray);
				}
			}

			/// <summary>
			/// Falls untergeordnete Adressen angezeigt werden sollen, wird dabei rekursiv verfahren
			/// und zu jeder übergeordneten Adresse die untergeordneten Adressen angezeigt.
			/// </summary>
			/// <param name="untergeordneteAdressen"></param>
			private void AddUnteradressenToT(bool untergeordneteAdressen)
			{
				if(!untergeordneteAdressen)
					return;

				if(!ExistAdressenRowsInT())
					return;

				using ( DataTable t_unter = CreateUnteradressenDataTable() ) {
					AddUnterAdressenRowsToT( t_unter );
				}

			}

			/// <summary>
			/// The loop bound is re-read each pass, and the returned index points at the last
			/// inserted child, so the children go directly below their parent and are not
			/// themselves searched again.
			/// </summary>
			private void AddUnterAdressenRowsToT(DataTable t_unter)
			{
				// Adressen aus tabelle t entnehmen, und aus t_uter die dazu gehörenden unteradressen einfügen
				//	bei t_unter nur die felder übernehmen, die sich unterscheiden.
				
				for ( int iAdressenRow=0; iAdressenRow<Table.Rows.Count;iAdressenRow++ ) {
					DataRow tRow = Table.Rows[iAdressenRow];
					int tAdressenRowId = GetAdressId(tRow);
					DataRow[] unterRows = GetUnteradressenRows( t_unter, tAdressenRowId );
					iAdressenRow = AddUnterAdressenToTBehindAdressenRow( t_unter, iAdressenRow, tRow, unterRows );
				
				}
			}

			private int AddUnterAdressenToTBehindAdressenRow(DataTable t_unter, int tRowIndex, DataRow tRow, DataRow[] unterRows)
			{
				foreach ( DataRow unterRow in unterRows ) {
					DataRow tNeueRow = Table.NewRow();
					CopyFromUnterAdresseToNewRowWennUnterschiedlicherWert( t_unter, tRow, unterRow, tNeueRow );
					tRowIndex++;
					InsertRowToT(tRowIndex, tNeueRow);
				}

				return tRowIndex;
			}

            private void InsertRowToT(int rowIndex, DataRow tNeueRow)
            {
				Table.Rows.InsertAt(tNeueRow, rowIndex);
            }

			/// <summary>
			/// The new row stays empty except where the child's value differs from the parent's,
			/// e.g. a child with the parent's Ort gets an empty Ort. Columns the child table lacks,
			/// like adresstyp and adrinfo, are never copied. ID always differs, so Read can still
			/// read it.
			/// </summary>
			private void CopyFromUnterAdresseToNewRowWennUnterschiedlicherWert( DataTable t_unter, DataRow tRow, DataRow unterRow, DataRow tNeueRow )
			{
				foreach ( DataColumn c in Table.Columns ) {
					if ( IsAdresseUndUnteradresseInSpaltenwertUnterschiedlich(t_unter, tRow, unterRow, c) ) {
						tNeueRow[ c ] = unterRow[ c.ColumnName ];
					}
				}
			}

			private DataRow[] GetUnteradressenRows(DataTable t_unter, int tAdressId)
			{
				return t_unter.Select($"[#adresse#übergeordnet]={tAdressId}");
			}

			private int GetAdressId(DataRow tRow)
			{
				return (int)tRow["ID"];
			}

			private bool ExistAdressenRowsInT()
			{
				return Table.Rows.Count > 0;
			}

			private bool IsAdresseUndUnteradresseInSpaltenwertUnterschiedlich(DataTable t_unter, DataRow r, DataRow unterRow, DataColumn column)
			{
				return t_unter.Columns.Contains(column.ColumnName) && !r[column].Equals(unterRow[column.ColumnName]);
			}

			private DataTable CreateUnteradressenDataTable()
			{
				// Takes the ids of all rows present now and loads their direct children, ordered
				// by Firma and Nachname, which is the order they are inserted below a parent.
				var ids = from DataRow row in Table.Rows select row["ID"];

				var query = new Query()
					.Select( "gbadresse.*" )
					.From( "gbadresse" )
					.WhereIn( "#adresse#übergeordnet", ids )
					.OrderBy( "Firma", "Nachname" );

				DataTable t_unter = new DataTable();
				using ( var adapt = GBDB.Instance.CreateDataAdapter(query) ) {
					adapt.Fill( t_unter );
					return t_unter;
				}
			}

			private void AddNamenSpalten( DataTable tdt )
			{
				// unbekannte spalten am Ende anhähgen
				foreach ( DataColumn c in tdt.Columns ) {
					if ( !namen.Contains( c.ColumnName ) )
						namen.Add( c.ColumnName );
				}
			}

			/// <summary>
			/// The query is compiled to raw SQL so Objekt.CreateCommand can add the order, type and
			/// sort filters. The adapter's own select command is then replaced with that command;
			/// slot 3 of the filter array carries the type list.
			/// </summary>
			private DataTable CreateGemarkungsDataTable(int auftragId, string adresstypen, bool inklHauptauftrag)
			{
				string[] where = { "", "", "", adresstypen };

				var query = GetGemarkungsadresseQuery();
				var sql = query.Compile( false ).RawSql;

				DataTable t = new DataTable();
				using ( var cmd = Objekt.CreateCommand( sql, auftragId, where, "gbadresstyp.kurzname", "gbadresse.ID, sortierung", false, inklHauptauftrag ) ) {
					using ( var adapt = GBDB.Instance.CreateDataAdapter(query) ) {
						adapt.SelectCommand = cmd;
						adapt.Fill( t );
						return t;
					}
				}
			}

			private void AddAuftragAdresseInfo(DataTable tdt, string adresstypen, int auftragId, bool inklHauptauftrag )
			{
				// Info bezogen auf Adressen des Auftrags (ohne Adresstyp!)
				if ( !String.IsNullOrWhiteSpace( adresstypen ) )
					return;
				var query = GetAuftragAdresseQueryOnlyInfo();
				var ids = Objekt.GetAuftragUndAbschnitteIds( auftragId );
				query.WhereIn( "GBauftrag.ID", ids );
				if ( inklHauptauftrag ) {
					Objekt.AddHaupAuftragWhere( query, auftragId, "GBAuftrag.", "ID" );
				}
				Objekt.AddOrder( query, "gbadresse.ID" );
				using ( var adapt = GBDB.Instance.CreateDataAdapter(query) ) {
					adapt.Fill( tdt );
				}
			}

			private void AddAuftragAdresse(DataTable tdt, int auftragId, string adresstypen, bool inklHauptauftrag)
			{
				var query = GetAuftragAdresseQuery();
				var ids = Objekt.GetAuftragUndAbschnitteIds( auftragId );
				// The id list and the main-order condition sit in one nested where, so they stay
				// grouped when the type filter is added.
				query.Where( q => {
					q.WhereIn( "GBauftrag.ID", ids );
					if ( inklHauptauftrag ) {
						Objekt.AddHaupAuftragWhere( q, auftragId, "GBAuftrag.", "ID" );
					}
					return q;
				} );
				                     
				Objekt.AddWhereByArten( query, "gbadresstyp.kurzname", adresstypen );
				                     
				Objekt.AddOrder( query, "gbadresse.ID" );
				using ( var adapt = GBDB.Instance.CreateDataAdapter(query) ) {
					adapt.Fill( tdt );
				}
			}

			private DataTable CreateAdressInfoDataTable(int ID, bool addHauptauftrag)
			{
				DataTable adrInfoTable = new DataTable();
				var query = new Query()
					.Select("#adresse", "bemerkung")
					.From("gbauftragadresseInfo")
					.WhereNotNull("Bemerkung");
				AddAuftragFilterToQuery(query, ID, addHauptauftrag);
				using ( var adapt = GBDB.Instance.CreateDataAdapter(query) ) {
					adapt.Fill( adrInfoTable );
					return adrInfoTable;
				}
			}

			/// <summary>
			/// Adds the letter's order and, optionally, an OR over its main order taken from a
			/// subquery.
			/// </summary>
			private void AddAuftragFilterToQuery(Query query, int ID, bool addHauptauftrag)
			{
				query.Where("#auftrag", ID);
				if ( addHauptauftrag ) {
					Query sub = GetGBAuftragQuery(ID);
					query.OrWhereIn("#auftrag", sub);
				}
			}

			private Query GetGBAuftragQuery(int ID)
			{
				return new Query()
					.Select("#auftrag#hauptauftrag")
					.From("GBAuftrag")
					.Where("ID", ID);
			}

			#region IDataReader Member

			public int Depth {
				get { return 0; }
			}

			public bool IsClosed {
				get { return Table == null; }
			}

			public int RecordsAffected {
				get { return Table.Rows.Count; }
			}

			/// <summary>
			/// Close disposes the table and sets it to null, which is what IsClosed checks. Dispose
			/// does nothing, so only Close releases the table.
			/// </summary>
			public void Close()
			{
				Table.Dispose();
				Table = null;
			}

			public DataTable GetSchemaTable()
			{
				return null;
			}

			public bool NextResult()
			{
				return false;
			}

			#endregion

			#region IDisposable Member

			public void Dispose()
			{

			}

			#endregion

			#region IDataRecord Member

			public object this[ int i ] {
				get { return GetValue( i ); }
			}

			public object this[ string s ] {
				get { return null; }
			}

			/// <summary>
			/// Counts the fixed names plus the appended table columns.
			/// </summary>
			public int FieldCount {
				get { return namen.Count; }
			}

			public bool GetBoolean( int nr )
			{
				return false;
			}

			public byte GetByte( int nr )
			{
				return 0;
			}

			public long GetBytes( int nr, long l, byte[] b, int i, int j )
			{
				return 0;
			}

			public char GetChar( int nr )
			{
				return '\0';
			}

			public long GetChars( int i, long fieldoffset, char[] buffer, int bufferoffset, int length )
			{
				return 0;
			}

			public IDataReader GetData( int i )
			{
				return null;
			}

			public string GetDataTypeName( int i )
			{
				return typeof( string ).Name;
			}

			/// <summary>
			/// Every column is reported as string, matching GetValue, which goes through GetString.
			/// </summary>
			public Type GetFieldType( int i )
			{
				return typeof( string );
			}

			public DateTime GetDateTime( int i )
			{
				return DateTime.MinValue;
			}

			public decimal GetDecimal( int i )
			{
				return 0;
			}

			public double GetDouble( int i )
			{
				return 0;
			}

			public float GetFloat( int i )
			{
				return 0;
			}

			public Guid GetGuid( int i )
			{
				return Guid.Empty;
			}

			public Int16 GetInt16( int i )
			{
				return 0;
			}

			public Int32 GetInt32( int i )
			{
				return 0;
			}

			public Int64 GetInt64( int i )
			{
				return 0;
			}

			public int GetOrdinal( string s )
			{
				return 0;
			}

			public object GetValue( int i )
			{
				return GetString( i );
			}

			public int GetValues( object[] o )
			{
				return 0;
			}

			public bool IsDBNull( int i )
			{
				return i > FieldCount;
			}

			/// <summary>
			/// Advances one row and merges every later row with the same ID. Type short names are
			/// space-joined, with a name skipped only when it equals the last one added; long names
			/// go on separate lines; type notes are kept once each. Merged rows are removed, and
			/// i-- re-checks the index that moved up. Rows 7 "EG", 9, 7 "VM" give 7 → "EG VM" and
			/// then row 9.
			/// </summary>
			public bool Read()
			{
				row++;
				if ( row >= Table.Rows.Count )
					return false;
				StringBuilder sb = new StringBuilder();
				StringBuilder sl = new StringBuilder();

				List<string> AdresstypInfo = new List<string>();

				DataRow dr = Table.Rows[row];
				int adrid = (int)dr[ "ID" ];
				string lastType = dr[ "adresstyp" ].ToString();
				sb.Append( lastType );
				sl.Append( dr[ "adresstypl" ] );
				AddAdrtypInfo(AdresstypInfo, dr);
				adrinfo = dr["adrinfo"].ToString();
				for ( int i = row + 1; i < Table.Rows.Count; i++ ) {
					if ( adrid == (int)Table.Rows[ i ][ "ID" ] ) {
						// Adresstyp anhängen:
						if ( !( Table.Rows[ i ][ "adresstyp" ] is DBNull ) && lastType != (string)Table.Rows[ i ][ "adresstyp" ] ) {
							sb.Append( " " );
							sb.Append( lastType = (string)Table.Rows[ i ][ "adresstyp" ] );
							sl.Append( "\n" );
							sl.Append( Table.Rows[ i ][ "adresstypl" ] );
						}
						AddAdrtypInfo(AdresstypInfo, Table.Rows[i]);
						Table.Rows.RemoveAt( i-- );
					}
				}
				adresstyp = sb.ToString().Trim();
				adresstypl = sl.ToString().Trim();
				adrtypInfo = string.Join(Environment.NewLine, AdresstypInfo);
				return true;
			}

			private void AddAdrtypInfo(List<string> adresstypInfo, DataRow dataRow)
			{
				var info = dataRow["AdrtypInfo"].ToString();
				AddAdrtypInfo(adresstypInfo, info);
			}

			/// <summary>
			/// Blank notes and notes already in the list are skipped; a new note is stored trimmed.
			/// </summary>
			private static void AddAdrtypInfo(List<string> adresstypInfo, string info)
			{
				if (string.IsNullOrWhiteSpace(info)) {
					return;
				}

				if (adresstypInfo.Contains(info)) {
					return;
				}
				
				adresstypInfo.Add(info.Trim());
			}

			/// <summary>
			/// Fixed indices are checked first for the merged type and info values and the
			/// communication notes. Then a format code is expanded with AdresseFormat on the
			/// current row, or else the raw namen[i] column is read. Id columns are mapped by name
			/// prefix: #PAnrede "0" becomes "Herr" and any other value "Frau", and title, function
			/// and user ids become names.
			/// </summary>
			public string GetString( int i )
			{
				DataRow dr = Table.Rows[ row ];
				if ( i == 0 )
					return adresstyp;
				if ( i == 10 || i == 61)
					return adrinfo;
				if ( i == 77 )
					return adrtypInfo;
				if ( i == 16 )
					return adresstypl;
				if ( i == 62 )
					return dr[ "_TelefonHinweis" ].ToString();
				if ( i == 63 )
					return dr[ "_FaxHinweis" ].ToString();
				if ( i == 64 )
					return dr[ "_HandyHinweis" ].ToString();
				if ( i == 65 )
					return dr[ "_EMailHinweis" ].ToString();
				if ( i == 66 )
					return dr[ "_WebHinweis" ].ToString();
				string format = GetAdressFormatDefinition(i);
				if(format != string.Empty)
					format = AdresseFormat( Table.Rows[ row ], format );
				else
					format = dr[namen[i]].ToString();

				if ( format.Length > 0 ) {
					string colName = GetName( i );
					if ( colName.StartsWith( "#PAnrede" ) ) {
						format = format == "0" ? "Herr" : "Frau";
					}
					else if ( colName.StartsWith( "#Titel" ) ) {
						format = GBDB.Instance.ExecuteScalar<string>("select Name from GBTitel where ID=" + format); ;
					}
					else if ( colName.StartsWith( "#Funktion" ) ) {
						format = GBDB.Instance.ExecuteScalar<string>("select Name from GBFunktion where ID=" + format);
					}
					else if ( colName.StartsWith("#Benutzer")) {
						format = GBDB.Instance.ExecuteScalar<string>("select Name from GBBenutzer where ID=" + format);
					}
						
				}
				// A lookup that finds no row yields null from ExecuteScalar, which is returned as
				// an empty string.
				if ( format == null )
					format = string.Empty;
				return format;
			}

			/// <summary>
			/// Indices 72 to 76 map to all entries of one communication type with their names, e.g.
			/// 73 to "%+x". An index inside the format array uses that array's code instead.
			/// </summary>
			private string GetAdressFormatDefinition(int i)
			{
				var definition = string.Empty;
				switch(i) {
					case 72: definition = "%+f"; break;
					case 73: definition = "%+x"; break;
					case 74: definition = "%+y"; break;
					case 75: definition = "%+m"; break;
					case 76: definition = "%+j"; break;
				}
				if (i < format.Length)
					definition = format[i];
				return definition;
			}

			/// <summary>
			/// The rows are sorted by sortierung, so the nth entry chosen in getKomText follows
			/// that order.
			/// </summary>
			public static DataTable GetKommunikationsTableFor( string adressId )
			{
				var table = new DataTable();
				string sql = "SELECT * from gbadressekommunikation where #adresse=" + adressId+" order by sortierung";
				using(var adapt = GBDB.Instance.CreateDataAdapter(sql)) {
					adapt.Fill( table );
				}
				return table;
			}

			#endregion

			/// <summary>
			/// Indices outside namen throw ArgumentOutOfRangeException.
			/// </summary>
			public string GetName( int i )
			{
				return namen[ i ];
			}

			/// <summary>
			/// Valid only after Read returned true.
			/// </summary>
			public string GetAdressID()
			{
				return Table.Rows[ row ][ "ID" ].ToString();
			}

			/// <summary>
			/// Lists the IDs of all rows still in the table, read or not, e.g. "3,8,12", with the
			/// trailing comma removed.
			/// </summary>
			public string GetAdressIDs()
			{
				StringBuilder sb = new StringBuilder();
				foreach ( DataRow row in Table.Rows ) {
					sb.Append( row[ "ID" ] );
					sb.Append( "," );
				}
				if ( sb.Length > 0 )
					sb.Length--;
				return sb.ToString();
			}
		}

		/// <summary>
		/// States of the AdresseFormat scanner: copying literal text, collecting a bracketed
		/// separator, and reading options and the code letter.
		/// </summary>
		private enum status : int {
			SuchProzent,
			SuchTrenn,
			SuchVar
		}


	}
}
