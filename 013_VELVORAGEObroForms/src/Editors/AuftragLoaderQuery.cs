/*
 * Supplies the parts of a SQL SELECT over GBAuftrag to a lookup loader: table, ID column, column
 * list, joins, where clause and sort order. The column list holds fixed columns plus a display
 * name and extra columns built from a user format string. The auftragsDisplayAnzeige callback
 * supplies that string, and in it %-codes (N, O, L, B, v, V, G) stand for SQL expressions. Joins
 * for the employee, address and Gemarkung tables are added according to flags of an
 * AuftragDisplayParser fed by the same callback. Where and sort direction come from callbacks that
 * run each time the property is read.
 */
using System;
using System.Linq;
using System.Text;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.DAL.Auftrag;
using VELVORA.Core.Data;
using System.Security.AccessControl;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors
{
    public class AuftragLoaderQuery : ILoaderQuery
    {
        /// <summary>
        /// Returns the format string with %-codes; it is read again on every access to
        /// SpaltenOhneID or the display suffix.
        /// </summary>
        private readonly Func<string> auftragsDisplayAnzeige;
        private readonly AuftragDisplayParser auftragDisplayParser;
        private readonly Func<bool> absteigendSortieren;
        private readonly Func<string> where;

        public AuftragLoaderQuery(Func<string> auftragsDisplayAnzeige, Func<bool> absteigendSortieren, Func<string> where)
        {
            this.where = where;
            this.absteigendSortieren = absteigendSortieren;
            this.auftragsDisplayAnzeige = auftragsDisplayAnzeige;
            
            this.auftragDisplayParser = new AuftragDisplayParser(auftragsDisplayAnzeige);
        }

        public string TabellenName
        {
            get { return "GBAuftrag"; }
        }
        public string IDName
        {
            get { return "GBAuftrag.ID"; }
        }
        /// <summary>
        /// Each entry ends with "%" as a placeholder separator, and every % is turned into a comma
        /// at the end; the final Typ entry has none, so there is no trailing comma.
        /// </summary>
        public string SpaltenOhneID
        {
            get
            {
                //bei der Konfiguration der Columns im Editor beachten, dass eine Column mit 'Name' vorhanden ist
                var builder = new StringBuilder();

                AddDisplayNameColumn(builder);

                builder.AppendLine(@"GBAuftrag.Nummer %");
                builder.AppendLine(@"GBAuftrag.Abschnitt %");
                // Numeric color code computed in SQL, exposed under the column name the colored
                // lookup configurator reads.
                builder.Append(GetAuftragTextFarbeSpalte());
                builder.Append(" AS ");
                builder.Append(ColoredLookUpEditConfigurator.TextFarbeColumnName);
                builder.AppendLine("%");

                // Only the aliased user columns are returned here. For example, "%O %B" adds
                // GBAuftrag.Objekt and the Betreff expression as separate columns.
                var userDefinedDisplay = CreateColumnsFromUserDefinition();
                if (!string.IsNullOrWhiteSpace(userDefinedDisplay))
                {
                    builder.AppendLine(userDefinedDisplay + " %");
                }

                builder.AppendLine(@"GBProjekt.Name as Projekt %");
                builder.AppendLine(@"GBAuftrag.#Projekt %");
                builder.AppendLine(@"GBLagerort.Name as Lagerort %");
                builder.AppendLine(@"GBAuftragsart.Name as Auftragsart %");
                builder.AppendLine(@"GBAuftrag.#Firma %");
                builder.AppendLine(@"GBAuftrag.#Mitarbeiter#verantwortlich %");
                builder.AppendLine(@"GBAuftrag.Archiviert %");
                // Typ is 'Hauptauftrag' when there is no parent order, 'Abschnitt' when a section
                // is set, and 'Unterauftrag' otherwise.
                builder.AppendLine(@"CASE
WHEN #Auftrag#Hauptauftrag IS NULL THEN 'Hauptauftrag'
WHEN Abschnitt IS NOT NULL THEN 'Abschnitt'
ELSE 'Unterauftrag' END AS Typ");

                return builder.ToString().Replace("%", ",");
            }
        }

        /// <summary>
        /// Name is the number, or number '+' section; for example, Nummer A17 with Abschnitt 2
        /// gives 'A17+2', followed by the user suffix. _PrintName is the same value without the
        /// suffix.
        /// </summary>
        private void AddDisplayNameColumn(StringBuilder builder)
        {
            var displayColumnName =
@"
CASE WHEN GBAuftrag.Abschnitt IS NULL
	THEN GBAuftrag.Nummer
	ELSE GBAuftrag.Nummer + '+' + cast(GBAuftrag.Abschnitt as nvarchar(max))
END";
            
            var suffix = CreateCustomAuftragDisplaySuffix();

            builder.AppendLine(displayColumnName + suffix + " AS Name %");
            builder.AppendLine(displayColumnName + " AS _PrintName %");
        }

        private string CreateColumnsFromUserDefinition()
        {
            var definition = auftragsDisplayAnzeige();
            // Parses in column mode: literal text is dropped, and the '%' separators between
            // expressions become commas later. Leading and trailing spaces and % are trimmed so no
            // empty column is produced.
            return ParseDisplayColumn(definition, '%', true).Trim(" %".ToCharArray());
        }

        /// <summary>
        /// Trace for "%O - %L": parsing yields the lines "'", "GBAuftrag.Objekt", " - '" and
        /// "GBAuftrag.Lage". Quote prefixing turns these into "''" and "' - '". After Coalesce
        /// wrapping the suffix is " +char(9) + '' + Coalesce(GBAuftrag.Objekt,'') + Coalesce(' -
        /// ','') + Coalesce(GBAuftrag.Lage,'')".
        /// </summary>
        private string CreateCustomAuftragDisplaySuffix()
        {
            var format = auftragsDisplayAnzeige();

            var auftragColumns = ParseDisplayColumn(format, '\'');

            var split = SplitColumns(auftragColumns);

            AddBeginTextChar(split);

            AddCoalesce(split);

            return CombineToColumn(split);
        }

        private string CombineToColumn(string[] split)
        {
            var col = string.Join(" + ", split);
            if (!string.IsNullOrEmpty(col))
            {
                // A tab separates the base name from the user suffix; an empty suffix adds
                // nothing, not even the tab.
                col = " +char(9) + " + col; //Tabulatorabstand 9
            }

            return col;
        }

        private string[] SplitColumns(string value)
        {
            // Splits on each '\r' and '\n' character separately; RemoveEmptyEntries drops the
            // empty pieces between them.
            return value.Split(Environment.NewLine.ToArray(), StringSplitOptions.RemoveEmptyEntries);
        }

        private void AddCoalesce(string[] split)
        {
            for (int i = 0; i < split.Length; i++)
            {
                var item = split[i];

                // Every part except the empty and single-space literals is wrapped, so a NULL
                // column yields '' instead of turning the whole concatenation NULL.
                if (item != "' '" && item != "''")
                {
                    split[i] = $"Coalesce({item},'')";
                }
            }
        }

        /// <summary>
        /// In suffix mode, literal characters are copied with single quotes doubled for SQL string
        /// literals, and each code is preceded by a separator line that closes the text before it.
        /// In column mode, literal text is dropped and aliases are added for B, v, V and G. Unknown
        /// codes are ignored, and a lone trailing % ends the parse.
        /// </summary>
        private string ParseDisplayColumn(string format, char separator = '\'', bool addColumnName = false)
        {
            var builder = new StringBuilder();

            var length = format.Length;
            for (int i = 0; i < length; i++)
            {

                var c = format[i];
                if (c == '%')
                {
                    i++;
                    if (i >= length)
                    {
                        break;
                    }
                    c = format[i];

                    switch (c)
                    {
                        case 'N':
                        case 'n':
                            AddSeparator(separator, builder);
                            builder.AppendLine("GBAuftrag.Abschnittname");
                            break;

                        case 'O':
                        case 'o':
                            AddSeparator(separator, builder);
                            builder.AppendLine("GBAuftrag.Objekt");
                            break;

                        case 'L':
                        case 'l':
                            AddSeparator(separator, builder);
                            builder.AppendLine("GBAuftrag.Lage");
                            break;

                        case 'B':
                        case 'b':
                            AddSeparator(separator, builder);
                            // SQL Server SUBSTRING starting at 0 returns one character less than
                            // the length, so this yields the text before the first line feed, at
                            // most 39 characters.
                            builder.AppendLine("substring(substring(GBAuftrag.Betreff,0,IIF (CHARINDEX( CHAR(10),GBAuftrag.Betreff) > 0 , CHARINDEX( CHAR(10),GBAuftrag.Betreff),40)),0,40)");
                            if (addColumnName)
                            {
                                builder.AppendLine(" AS Betreff ");
                            }
                            break;

                        // Lower-case v and upper-case V select different columns, so they share no
                        // case label.
                        case 'v':
                            AddSeparator(separator, builder);
                            builder.AppendLine("GBMitarbeiter.Name");
                            if (addColumnName)
                            {
                                builder.AppendLine(" AS 'Verantwortlich (Kurzname)' ");
                            }
                            break;

                        case 'V':
                            AddSeparator(separator, builder);
                            builder.AppendLine("ISNULL(GBAdresse.Nachname,'') + ISNULL(', ' + GBAdresse.Vorname,'')");
                            if (addColumnName)
                            {
                                builder.AppendLine(" AS Verantwortlich ");
                            }
                            break;

                        case 'G':
                        case 'g':
                            AddSeparator(separator, builder);
                            builder.AppendLine("ISNULL(GBGemarkung.Name,'')");
                            if (addColumnName)
                            {
                                builder.AppendLine(" AS Gemarkung ");
                            }
                            break;
                    }

                    continue;
                }

                if (!addColumnName)
                {
                    builder.Append(c == '\'' ? "''" : c.ToString());
                }

            }

            var value = builder.ToString();

            // Trailing literal text is closed with a separator line so that it becomes its own
            // quoted piece; "%O x" ends as "' x'".
            if (!value.EndsWith(Environment.NewLine) && !addColumnName)
            {
                AddSeparator(separator, builder);
                value = builder.ToString();
            }

            return value;
        }

        private void AddSeparator(char separator, StringBuilder builder)
        {
            builder.Append(separator);
            builder.AppendLine();
        }

        /// <summary>
        /// A piece ending in a quote is literal text closed by the separator; the added leading
        /// quote opens it, turning " - '" into "' - '".
        /// </summary>
        private void AddBeginTextChar(string[] split)
        {
            for (int i = 0; i < split.Length; i++)
            {
                var item = split[i];

                if (item.EndsWith("'"))
                {
                    split[i] = "'" + item;
                }
            }
        }

        /// <summary>
        /// The three base joins are always present. The address join reads gbmitarbeiter.#adresse,
        /// so it depends on the employee join being added before it.
        /// </summary>
        private string GetJoin()
        {
            var joins =
 @"
LEFT JOIN GBProjekt WITH (NOLOCK) ON GBProjekt.ID=GBAuftrag.#Projekt
LEFT JOIN GBLagerort WITH (NOLOCK) ON GBLagerort.ID=GBAuftrag.#Lagerort
LEFT JOIN GBAuftragsart WITH (NOLOCK) ON GBAuftragsart.ID=GBAuftrag.#Auftragsart";


            if (auftragDisplayParser.ShowMitarbeiter)
            {
                joins += "\r\nleft outer join gbmitarbeiter WITH (NOLOCK) on gbmitarbeiter.ID=gbauftrag.#Mitarbeiter#verantwortlich";
            }
            if (auftragDisplayParser.ShowMitarbeiterName)
            {
                joins += "\r\nleft outer join gbadresse WITH (NOLOCK) on gbadresse.ID=gbmitarbeiter.#adresse";
            }
            if (auftragDisplayParser.ShowGemarkung)
            {
                // The derived table picks, for each order, the GBAuftragGemarkung row with the
                // lowest ID, so each order gets at most one Gemarkung and stays a single row.
                joins += 
@"
left outer join (
	select #Auftrag as 'AuftragId',min(ID) AuftragGemarkungId
	from GBAuftragGemarkung WITH (NOLOCK)
	group by #Auftrag
) ag on ag.AuftragId=GBAuftrag.ID
left outer join GBAuftragGemarkung WITH (NOLOCK) on GBAuftragGemarkung.ID=ag.AuftragGemarkungId
left outer join GBGemarkung WITH (NOLOCK) on GBGemarkung.ID=GBAuftragGemarkung.#Gemarkung";
            }

            return joins;
        }
        /// <summary>
        /// Archived sub-orders get ArchivierterUnterauftrag and archived main orders get
        /// Archiviert. Active main orders get Stammauftrag and active sub-orders get Unterauftrag.
        /// The enum's integer values are inlined into the SQL.
        /// </summary>
        private string GetAuftragTextFarbeSpalte()
        {
            return 
$@"
CASE WHEN GBAuftrag.Archiviert = 1 THEN 
	CASE WHEN GBAuftrag.#Auftrag#Hauptauftrag IS NOT NULL THEN {(int)GBAuftragLookUpEditConfigurator.TextFarbe.ArchivierterUnterauftrag} 
	ELSE {(int)GBAuftragLookUpEditConfigurator.TextFarbe.Archiviert} END 
ELSE 
	CASE WHEN GBAuftrag.#Auftrag#Hauptauftrag IS NULL THEN {(int)GBAuftragLookUpEditConfigurator.TextFarbe.Stammauftrag} 
	ELSE {(int)GBAuftragLookUpEditConfigurator.TextFarbe.Unterauftrag} END 
END";
        }

        public string Joins
        {
            get
            {
                return GetJoin();
            }
        }

        public string Where
        {
            get
            {
                // With no callback, the where clause is null.
                return where?.Invoke();
            }
        }

        public string Order
        {
            get
            {
                // Only Nummer is reversed; Abschnitt stays ascending within each number.
                if (absteigendSortieren.Invoke())
                {
                    return "gbauftrag.Nummer desc, gbauftrag.Abschnitt";
                }
                return "gbauftrag.Nummer, gbauftrag.Abschnitt";
            }
        }
    }
}
