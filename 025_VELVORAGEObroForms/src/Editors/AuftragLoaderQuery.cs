/*
 * Builds the SQL pieces (table, ID, column list, joins, where, order) of the GBAuftrag lookup
 * query. The visible Name column is the order number plus an optional section, followed by a tab
 * and text built from a display format that the auftragsDisplayAnzeige delegate supplies.
 * ParseDisplayColumn, AddBeginTextChar and AddCoalesce turn that format into a chain of SQL string
 * concatenations. Joins follow the flags of an AuftragDisplayParser. An extra integer column
 * classifies each row for the text colours of GBAuftragLookUpEditConfigurator. The format, sort
 * and where delegates are invoked on every read of the properties that use them.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.DAL.Auftrag;
using System;
using System.Text;

namespace VELVORA.GEObüro.Forms.Editors
{
	public class AuftragLoaderQuery : ILoaderQuery
	{
		private readonly Func<string> auftragsDisplayAnzeige;
		private readonly AuftragDisplayParser auftragDisplayParser;
		private readonly Func<bool> absteigendSortieren;
		private readonly Func<string> where;


		public AuftragLoaderQuery( Func<string> auftragsDisplayAnzeige, Func<bool> absteigendSortieren, Func<string> where )
		{
			this.where = where;
			this.absteigendSortieren = absteigendSortieren;
			this.auftragsDisplayAnzeige = auftragsDisplayAnzeige;
			// The parser receives the same format delegate; GetJoin reads its Show… flags to
			// decide which extra tables are joined, and the %v, %V and %G fields emitted by
			// ParseDisplayColumn reference those tables.
			auftragDisplayParser = new AuftragDisplayParser( auftragsDisplayAnzeige );
		}

		public string TabellenName => "GBAuftrag";
		public string IDName => "GBAuftrag.ID";

		/// <summary>
		/// Every column line ends with a % marker that the final Replace turns into the separating
		/// comma; Archiviert comes last and so gets no separator. Any other % in the built text
		/// would become a comma too.
		/// </summary>
		public string SpaltenOhneID
		{
			get
			{
				StringBuilder sb = new StringBuilder();

				AddDisplayNameColumn( sb );

				sb.AppendLine( "GBAuftrag.Nummer %" );
				sb.AppendLine( "GBAuftrag.Abschnitt %" );
				sb.Append( GetAuftragTextFarbeSpalte() );
				sb.Append( " AS " );
				sb.Append( VELVORA.Core.Forms.Editors.ColoredLookUpEditConfigurator.TextFarbeColumnName );
				sb.AppendLine( "%" );
				sb.AppendLine( "GBAuftrag.#Firma %" );
				sb.AppendLine( "GBAuftrag.#Mitarbeiter#verantwortlich %" );
				sb.AppendLine( "GBAuftrag.Archiviert" );

				string spalten = sb.ToString().Replace( "%", "," );

				return spalten;
			}
		}

		/// <summary>
		/// Name is Nummer alone when Abschnitt is NULL, otherwise, for example, Nummer 'A-12' with
		/// Abschnitt 3 gives 'A-12+3'. The generated display text is concatenated after a tab
		/// character (char(9)).
		/// </summary>
		private void AddDisplayNameColumn( StringBuilder builder )
		{
			builder.Append( @"
CASE WHEN GBAuftrag.Abschnitt IS NULL
	THEN GBAuftrag.Nummer
	ELSE GBAuftrag.Nummer + '+' + cast(GBAuftrag.Abschnitt as nvarchar(max))
END" );

			string displayColumn = GenerateDisplayNameColumn();

			if( !string.IsNullOrEmpty( displayColumn ) )
			{
				builder.Append( "+char(9)+" );
				builder.Append( displayColumn );
			}

			builder.AppendLine( " AS Name %" );
		}

		/// <summary>
		/// Example: format "%O - %L" parses into the lines "'", "GBAuftrag.Objekt", " - '" and
		/// "GBAuftrag.Lage". AddBeginTextChar turns the literal lines into "''" and "' - '",
		/// AddCoalesce wraps every line, and the join gives " + Coalesce('','') +
		/// Coalesce(GBAuftrag.Objekt,'') + Coalesce(' - ','') + Coalesce(GBAuftrag.Lage,'')". The
		/// parsed text always ends with a line break and holds at least one quote line, so even an
		/// empty format yields " + Coalesce('','')".
		/// </summary>
		private string GenerateDisplayNameColumn()
		{
			string format = auftragsDisplayAnzeige();
			string parsedFormat = ParseDisplayColumn( format );
			var split = parsedFormat.Split( Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries );
			AddBeginTextChar( split );
			AddCoalesce( split );
			parsedFormat = string.Join( " + ", split );

			if( !string.IsNullOrEmpty( parsedFormat ) )
			{
				parsedFormat = " + " + parsedFormat;
			}

			return parsedFormat;
		}

		private void AddCoalesce( string[] split )
		{
			for( int i = 0; i < split.Length; i++ )
			{
				split[i] = "Coalesce(" + split[i] + ",'')";
			}
		}

		/// <summary>
		/// Copies literal text and ends each literal run with a line holding a single quote, then
		/// puts the field expression on its own line; AddBeginTextChar later adds the matching
		/// opening quote. A % followed by an unlisted letter drops both characters, and a trailing
		/// % is dropped. Letters are case-insensitive except v and V, which select different
		/// expressions.
		/// </summary>
		private string ParseDisplayColumn( string format )
		{
			StringBuilder sb = new StringBuilder();
			int n = format.Length;

			for( int i = 0; i < n; i++ )
			{
				char c = format[i];

				if( c == '%' )
				{
					i++;
					if( i >= n )
						break;
					c = format[i];

					switch( c )
					{
						case 'N':
						case 'n':
							sb.AppendLine( "'" );
							sb.AppendLine( "GBAuftrag.Abschnittname" );
							break;

						case 'O':
						case 'o':
							sb.AppendLine( "'" );
							sb.AppendLine( "GBAuftrag.Objekt" );
							break;

						case 'L':
						case 'l':
							sb.AppendLine( "'" );
							sb.AppendLine( "GBAuftrag.Lage" );
							break;

						case 'B':
						case 'b':
							sb.AppendLine( "'" );
							// Takes the text of Betreff before the first line feed, or otherwise a
							// prefix of it. T-SQL substring starting at position 0 returns length
							// − 1 characters, so at most 39 characters remain.
							sb.AppendLine( "substring(substring(GBAuftrag.Betreff,0,IIF (CHARINDEX( CHAR(10),GBAuftrag.Betreff) > 0 , CHARINDEX( CHAR(10),GBAuftrag.Betreff),40)),0,40)" );
							break;

						case 'v':
							sb.AppendLine( "'" );
							sb.AppendLine( "GBMitarbeiter.Name" );
							break;

						case 'V':
							sb.AppendLine( "'" );
							sb.AppendLine( "ISNULL(GBAdresse.Nachname,'') + ISNULL(', ' + GBAdresse.Vorname,'')" );
							break;

						case 'G':
						case 'g':
							sb.AppendLine( "'" );
							sb.AppendLine( "ISNULL(GBGemarkung.Name,'')" );
							break;
					}

					continue;
				}

				// Literal single quotes are doubled so they stay inside the SQL string literal;
				// for example, it's becomes it''s.
				sb.Append( c == '\'' ? "''" : c.ToString() );
			}

			string parsed = sb.ToString();

			// Text after the last field is still an open literal, and this closing quote line ends
			// it. When the format ends with a field code, the text already ends with a line break
			// and nothing is added.
			if( !parsed.EndsWith( Environment.NewLine ) )
			{
				sb.AppendLine( "'" );
				parsed = sb.ToString();
			}

			return parsed;
		}

		/// <summary>
		/// Gives each literal line, recognised by its trailing quote, its opening quote. None of
		/// the field expressions in ParseDisplayColumn ends with a quote, so they are left
		/// unchanged.
		/// </summary>
		private void AddBeginTextChar( string[] split )
		{
			for( int i = 0; i < split.Length; i++ )
			{
				if( split[i].EndsWith( "'" ) )
				{
					split[i] = "'" + split[i];
				}
			}
		}

		/// <summary>
		/// Joins accumulate in this order; the gbadresse join uses gbmitarbeiter.#adresse, so it
		/// depends on the gbmitarbeiter join in front of it.
		/// </summary>
		private string GetJoin()
		{
			string join = string.Empty;

			if( auftragDisplayParser.ShowMitarbeiter )
			{
				join = " left outer join gbmitarbeiter WITH (NOLOCK) on gbmitarbeiter.ID=gbauftrag.#Mitarbeiter#verantwortlich";
			}

			if( auftragDisplayParser.ShowMitarbeiterName )
			{
				join += " left outer join gbadresse WITH (NOLOCK) on gbadresse.ID=gbmitarbeiter.#adresse";
			}

			if( auftragDisplayParser.ShowGemarkung )
			{
				// The derived table keeps only the lowest GBAuftragGemarkung ID per order, so an
				// order with several Gemarkungen still yields a single row.
				join += @" left outer join (select #Auftrag as 'AuftragId',min(ID) AuftragGemarkungId from GBAuftragGemarkung WITH (NOLOCK) group by #Auftrag) ag on ag.AuftragId=GBAuftrag.ID
										left outer join GBAuftragGemarkung WITH (NOLOCK) on GBAuftragGemarkung.ID=ag.AuftragGemarkungId
										left outer join GBGemarkung WITH (NOLOCK) on GBGemarkung.ID=GBAuftragGemarkung.#Gemarkung";
			}

			return join;
		}

		/// <summary>
		/// An archived row with a Hauptauftrag gets ArchivierterUnterauftrag and one without gets
		/// Archiviert. A non-archived row without one gets Stammauftrag, otherwise Unterauftrag.
		/// GBAuftragLookUpEditConfigurator.GetForeColor maps these enum numbers back to colours.
		/// </summary>
		private string GetAuftragTextFarbeSpalte()
		{
			return $@"
CASE WHEN GBAuftrag.Archiviert = 1 THEN 
	CASE WHEN GBAuftrag.#Auftrag#Hauptauftrag IS NOT NULL THEN {(int)Editors.GBAuftragLookUpEditConfigurator.TextFarbe.ArchivierterUnterauftrag} 
	ELSE {(int)Editors.GBAuftragLookUpEditConfigurator.TextFarbe.Archiviert} END 
ELSE 
	CASE WHEN GBAuftrag.#Auftrag#Hauptauftrag IS NULL THEN {(int)Editors.GBAuftragLookUpEditConfigurator.TextFarbe.Stammauftrag} 
	ELSE {(int)Editors.GBAuftragLookUpEditConfigurator.TextFarbe.Unterauftrag} END 
END";
		}

		public string Joins => GetJoin();
		/// <summary>
		/// Returns null when no where delegate was passed.
		/// </summary>
		public string Where => where?.Invoke();

		public string Order
		{
			get
			{
				// Descending order applies only to Nummer; Abschnitt stays ascending within each
				// number.
				if( absteigendSortieren() )
				{
					return $"gbauftrag.Nummer desc, gbauftrag.Abschnitt";
				}
				else
				{
					return $"gbauftrag.Nummer, gbauftrag.Abschnitt";
				}
			}
		}
	}
}
