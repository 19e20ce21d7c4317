/*
 * Builds SQL fragments and queries for address data, loads and saves GBAdresse rows through one
 * cached OleDb data adapter, and formats names, phone numbers and house numbers from address rows.
 * The communication queries reduce gbadressekommunikation to one row per address, with a value and
 * note column pair for each contact type. NewAdressTable must run before LoadAddressRow or
 * SaveTable, because it creates the adapter they share. Inserts made through that adapter get
 * their generated ID written back by the RowUpdating handler. Lookup tables for Land, Bundesland
 * and name suffixes are loaded on first use and then kept by the instance. AdressNormalisierer
 * overrides GetAdressTable of DefaultNormalisierer with rows selected through an address
 * combobox's search select.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;

using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

using SqlKata;

namespace VELVORA.GEObüro.Data;

public class AdressDataManager : IAdressDataManager, IDisposable
{
    /// <summary>
    /// Plain SQL form of AdressKommunikationsQuery. The inner select spreads each chosen
    /// communication row into the column pair of its type (0 Telefon, 1 Handy, 2 Fax, 3 eMail, 4
    /// Web), and the outer MAX per address collapses them into one row. Example: an address with a
    /// type 0 row "123" and a type 3 row "x@y" yields one row with Telefon "123", EMail "x@y" and
    /// the other columns null.
    /// </summary>
    public string AdressKommunikationSELECT
    {
        get
        {
            string onAdresseKommunikation = AdressKommunikationFirstSELECT;
            string selectAdresseKommunikation = $"SELECT #adresse, max(Telefon) as Telefon, max(Handy) as Handy,max(Fax) as Fax,max(email) as EMail,max(Web) as Web, MAX(_TelefonHinweis) AS _TelefonHinweis,MAX(_HandyHinweis) AS _HandyHinweis,MAX(_FaxHinweis) AS _FaxHinweis,MAX(_eMailHinweis) AS _eMailHinweis,MAX(_WebHinweis) AS _WebHinweis FROM(SELECT #adresse,CASE WHEN typ=0 THEN Wert ELSE NULL END AS Telefon,CASE WHEN typ=0 THEN Name ELSE NULL END AS _TelefonHinweis,CASE WHEN typ=1 THEN Wert ELSE NULL END AS Handy,CASE WHEN typ=1 THEN Name ELSE NULL END AS _HandyHinweis,CASE WHEN typ=2 THEN Wert ELSE NULL END AS Fax,CASE WHEN typ=2 THEN Name ELSE NULL END AS _FaxHinweis,CASE WHEN typ=3 THEN Wert ELSE NULL END AS eMail,CASE WHEN typ=3 THEN Name ELSE NULL END AS _eMailHinweis,CASE WHEN typ=4 THEN Wert ELSE NULL END AS Web,CASE WHEN typ=4 THEN Name ELSE NULL END AS _WebHinweis FROM({onAdresseKommunikation}) c) d group by d.#adresse";

            return selectAdresseKommunikation;
        }
    }

    /// <summary>
    /// SqlKata form of the same pivot. Each CASE column holds at most one non-null value per type
    /// unless two rows tie on the lowest Sortierung, in which case MAX keeps the larger value.
    /// </summary>
    public Query AdressKommunikationsQuery
    {
        get
        {
            var join = AdressKommunikationFirstQuery;
            var onAdresseKommunikation = new Query()
                .Select("#adresse")
                .SelectRaw("CASE WHEN typ=0 THEN Wert ELSE NULL END AS Telefon")
                .SelectRaw("CASE WHEN typ=0 THEN Name ELSE NULL END AS _TelefonHinweis")
                .SelectRaw("CASE WHEN typ=1 THEN Wert ELSE NULL END AS Handy")
                .SelectRaw("CASE WHEN typ=1 THEN Name ELSE NULL END AS _HandyHinweis")
                .SelectRaw("CASE WHEN typ=2 THEN Wert ELSE NULL END AS Fax")
                .SelectRaw("CASE WHEN typ=2 THEN Name ELSE NULL END AS _FaxHinweis")
                .SelectRaw("CASE WHEN typ=3 THEN Wert ELSE NULL END AS eMail")
                .SelectRaw("CASE WHEN typ=3 THEN Name ELSE NULL END AS _eMailHinweis")
                .SelectRaw("CASE WHEN typ=4 THEN Wert ELSE NULL END AS Web")
                .SelectRaw("CASE WHEN typ=4 THEN Name ELSE NULL END AS _WebHinweis")
                .From(join.As("c"));

            var selectAdresseKommunikation = new Query()
                .Select("#adresse")
                .SelectRaw("max(Telefon) as Telefon")
                .SelectRaw("max(Handy) as Handy")
                .SelectRaw("max(Fax) as Fax")
                .SelectRaw("max(email) as EMail")
                .SelectRaw("max(Web) as Web")
                .SelectRaw("MAX(_TelefonHinweis) AS _TelefonHinweis")
                .SelectRaw("MAX(_HandyHinweis) AS _HandyHinweis")
                .SelectRaw("MAX(_FaxHinweis) AS _FaxHinweis")
                .SelectRaw("MAX(_eMailHinweis) AS _eMailHinweis")
                .SelectRaw("MAX(_WebHinweis) AS _WebHinweis")
                .From(onAdresseKommunikation.As("d"))
                .GroupBy("d.#Adresse");

            return selectAdresseKommunikation;
        }
    }

    /// <summary>
    /// Query welche die Adress ID und die SortierungsID anhand des Sortierungs Type zusammenführt
    /// </summary>
    public Query AdressKommunikationFirstQuery
    {
        get
        {
            // Finds the lowest Sortierung per address and type.
            var joinQuery = new Query()
                .Select("#adresse", "typ")
                .SelectRaw("min(sortierung) as sortierung")
                .From("gbadressekommunikation")
                .GroupBy("#adresse", "typ");

            // Joining back on address, type and Sortierung keeps only the first-sorted row of each
            // type; rows tied on the lowest Sortierung all pass.
            var onAdresseKommunikation = new Query()
                .Select("a.id", "a.#adresse", "a.typ", "a.name", "a.wert", "a._Wert", "a.Sortierung")
                .From("gbadressekommunikation AS a")
                .Join(joinQuery.As("b"), join => join.On("a.#adresse", "b.#adresse", "=")
                                                     .On("a.typ", "b.typ", "=")
                                                     .On("a.sortierung", "b.sortierung", "="));

            return onAdresseKommunikation;
        }
    }
    public string AdressKommunikationFirstSELECT
    {
        get
        {
            // Same selection as AdressKommunikationFirstQuery as literal SQL, embedded by
            // AdressKommunikationSELECT.
            string onAdresseKommunikation = "select a.id, a.#adresse, a.typ, a.name, a.wert, a._Wert, a.Sortierung from gbadressekommunikation a inner join (select #adresse, typ, min(sortierung) as sortierung from gbadressekommunikation group by #adresse, typ) b on a.#adresse = b.#adresse and a.typ = b.typ and a.sortierung=b.sortierung";
            return onAdresseKommunikation;
        }
    }

    /// <summary>
    /// SQL expression for "Vorname Nachname". A null Vorname drops out together with its space,
    /// because + with null yields null. The result is null only when both parts are null, since a
    /// null Nachname becomes '' once a Vorname exists. Example: Vorname 'X' with Nachname null
    /// gives 'X '.
    /// </summary>
    public string Person => "isnull(Vorname+' ','') + isnull(Nachname,case when Vorname is null then null else '' end)";

    /// <summary>
    /// Same rule for the second person's columns.
    /// </summary>
    public string Person2 => "isnull(Vorname2+' ','') + isnull(Nachname2,case when Vorname2 is null then null else '' end)";

    /// <summary>
    /// Turns a multi-line Firma into one line, with CR LF becoming ", ".
    /// </summary>
    public string FirmaOhneLF => "replace( Firma, char(13) + char(10), ', ')";

    public string FirmaOderPersonOhneLF => $"case when Firma is not null then {FirmaOhneLF} else {Person} end";

    /// <summary>
    /// Firma wins whenever it is not null; otherwise the person expression is used.
    /// </summary>
    public string FirmaOderPerson => $"case when Firma is not null then Firma else {Person} end";

    /// <summary>
    /// Adds Hausnr after a space only when it holds text, so a null or empty Hausnr leaves Strasse
    /// alone.
    /// </summary>
    public string Strasse => "Strasse + case when Hausnr is not null and len(Hausnr)>0 then ' ' + Hausnr else '' end";

    public string AdressName
    {
        get
        {
            // The doubled braces leave literal {0} placeholders in the SQL for a later
            // string.Format; each sits right before a column expression inside isnull. Firms show
            // Firma, Abteilung and the person; other addresses show the first person, the second
            // person and Abteilung.
            string name = "case when Firma is not null then isnull(" + FirmaOhneLF +",'')"
                + $" + isnull({{0}}Abteilung, '') + isnull({{0}}{Person},'')"
                + $" else {Person} + isnull({{0}}{Person2},'') + isnull({{0}}Abteilung,'') end";

            return name;
        }
    }

    public string AdressNameColumns
    {
        get
        {   // Wird eingebunden in 'Select ID, {0}, ...' mit {0}=AdressName
            // Strasse here is the expression with Hausnr, aliased back to Strasse.
            return $"Kurzname,Firma,Abteilung,Vorname,Nachname,Vorname2,Nachname2, " + Strasse + " Strasse,Ort,Postfach";
        }
    }

    public bool ExistPartner(DataRow row)
    {
        // DBNull values are not strings, so this is true as soon as either second-person name
        // column holds a value.
        return row["Vorname2"] is string || row["Nachname2"] is string;
    }

    public object GetLandID(string land)
    {
        return getID("GBLand", "Name", land, ref landTable);
    }

    public object GetBundeslandID(string bundesland)
    {
        return getID("GBBundesland", "Name", bundesland, ref bundeslandTable);
    }

    /// <summary>
    /// Returns the ID of the first row whose column matches value under a DataTable LIKE filter. It
    /// returns DBNull.Value when value is null, blank or unmatched. The table is loaded once into
    /// the caller's field through ref and reused for later lookups. Single quotes are doubled so
    /// the value stays inside the filter literal.
    /// </summary>
    private object getID(string tableName, string columnName, string value, ref DataTable table)
    {
        object id = DBNull.Value;
        // Blank input returns DBNull without touching the database.
        if (value != null && value.Trim().Length > 0)
        {
            if (table == null)
            {
                table = new DataTable();

                using (var da = connector.CreateDataAdapter($"SELECT * FROM {tableName};"))
                {
                    da.Fill(table);
                }
            }

            DataRow[] rows = table.Select(string.Format("{0} like '{1}'", columnName, value.Replace("'", "''")));
            if (rows.Length > 0)
            {
                // The cast requires the ID column to be int.
                id = (int)rows[0]["ID"];
            }
        }
        return id;
    }

    /// <summary>
    /// Source of every adapter and command created here.
    /// </summary>
    private readonly IDbConnector connector;
    /// <summary>
    /// Cache filled by getID for GBLand lookups.
    /// </summary>
    private DataTable landTable;
    /// <summary>
    /// Cache filled by getID for GBBundesland lookups.
    /// </summary>
    private DataTable bundeslandTable;
    private AdressenWortIndexGenerator adressenWortIndexGenerator;
    /// <summary>
    /// Shared adapter created by NewAdressTable and used by LoadAddressRow and SaveTable.
    /// </summary>
    private OleDbDataAdapter da;
    private bool disposed;
    private CommandBuilder _cb;
    /// <summary>
    /// Loaded by GetAllNamenszusätze on first access, then kept.
    /// </summary>
    private Lazy<Dictionary<int, string>> namenszusätze;

    public AdressDataManager()
    {
        // Uses the GBDB singleton and builds its own word index generator.
        connector = GBDB.Instance;
        adressenWortIndexGenerator = new AdressenWortIndexGenerator(connector,new AdressNormalisierer());
        namenszusätze = new Lazy<Dictionary<int, string>>(() =>
        {
            return GetAllNamenszusätze();
        });
    }

    /// <summary>
    /// Lets callers supply the connector and the word index generator.
    /// </summary>
    public AdressDataManager(IDbConnector connector,AdressenWortIndexGenerator adressenWortIndexGenerator)
    {
        this.connector = connector;
        this.adressenWortIndexGenerator = adressenWortIndexGenerator;
        namenszusätze = new Lazy<Dictionary<int, string>>(() =>
        {
            return GetAllNamenszusätze();
        });
    }

    /// <summary>
    /// Swaps the adapter's select for a single ID and then restores it, so the row is appended to
    /// table without changing the adapter for later calls. Needs the adapter created by
    /// NewAdressTable.
    /// </summary>
    public void LoadAddressRow(DataTable table, int id)
    {
        string sql = da.SelectCommand.CommandText;
        da.SelectCommand.CommandText = "SELECT * FROM GBAdresse WHERE ID = " + id.ToString();
        da.Fill(table);
        da.SelectCommand.CommandText = sql;
    }

    public DataTable NewAdressTable()
    {
        // ID -1 selects no rows, so the result is an empty table with GBAdresse's schema.
        return NewAdressTable("SELECT * FROM GBAdresse WHERE ID = -1;");
    }

    public DataTable NewAdressTable(string select)
    {
        DataTable table = new DataTable();
        // A new adapter is built only when none exists or its select text differs; the old one is
        // disposed first.
        if (da == null || da.SelectCommand.CommandText != select)
        {
            if (da != null)
            {
                da.Dispose();
            }
            // The callback creates the CommandBuilder for the new adapter and keeps it in _cb.
            da = connector.CreateDataAdapter(select, d=> {  _cb = new CommandBuilder(d, true, false); });
            da.SelectCommand.CommandText = "SELECT * from gbadresse";
            da.SelectCommand.CommandText = select;
            // OnUpdating writes generated IDs back on insert.
            da.RowUpdating += OnUpdating;
            // AddWithKey loads primary key information together with the schema on fill.
            da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
        }
        da.Fill(table);
        // After filling, the select is reset to the whole-table text, which is what the next call
        // compares against.
        da.SelectCommand.CommandText = "SELECT * from gbadresse";
        return table;
    }

    /// <summary>
    /// For inserts into a table with an ID column, appends a query for the new identity, runs the
    /// command itself and writes the returned value into the row. AcceptChanges and SkipCurrentRow
    /// stop the adapter from running the insert a second time. Other statements pass through
    /// untouched.
    /// </summary>
    private void OnUpdating(object o, OleDbRowUpdatingEventArgs e)
    {
        if (e.StatementType == StatementType.Insert && e.Row.Table.Columns.Contains("ID"))
        {
            // Scope_Identity is tried first; @@IDENTITY is the fallback when it is null.
            e.Command.CommandText += $";Select coalesce(Scope_Identity(),@@IDENTITY);";

            object id = e.Command.ExecuteScalar();
            e.Row["ID"] = id;
            e.Row.AcceptChanges();
            e.Status = UpdateStatus.SkipCurrentRow;
        }
    }

    public void SaveTable(DataTable table)
    {
        // ID must be writable because OnUpdating assigns the generated key, and AddWithKey can
        // mark an identity column read-only.
        table.Columns["ID"].ReadOnly = false;
        da.Update(table);
    }

    /// <summary>
    /// Values starting with a letter or containing any of * ? . @ only lose their spaces;
    /// everything else is reduced to its digits. Example: "+49 (0) 12-3" gives "49012", and "a b@c"
    /// gives "ab@c".
    /// </summary>
    public string GetFormatedNumber(string number)
    {
        if (number.Length > 0 && (char.IsLetter(number[0]) || number.IndexOfAny("*?.@".ToCharArray()) >= 0))
        {
            return number.Replace(" ", "");
        }
        StringBuilder builder = new StringBuilder();
        foreach (char c in number)
        {
            if (char.IsDigit(c))
            {
                builder.Append(c);
            }
        }
        return builder.ToString();
    }

    public void SetAdressWortListe(DataRow dr, bool neu)
    {
        adressenWortIndexGenerator.SetAdressWortListe(dr,neu);
    }

    /// <summary>
    /// Reads the leading run of numeric characters of hausnr. Example: "12a" gives 12, while "a12"
    /// or " 12" give null because the run is empty. A null column also gives null.
    /// </summary>
    public int? GetHausnummer(DataRow r)
    {
        int? result = null;
        if (!r.IsNull("hausnr"))
        {
            string number = "";
            foreach (char c in r["hausnr"].ToString())
            {
                if (!char.IsNumber(c))
                {
                    break;
                }
                number += c;
            }
            int val = -1;
            if (int.TryParse(number, out val))
            {
                result = val;
            }
        }
        return result;
    }

    /// <summary>
    /// Strips leading digits and spaces and returns the rest. Example: "12 a" gives "a", and "12"
    /// gives an empty string, as does a null column.
    /// </summary>
    public string GetHausnummerZusatz(DataRow r)
    {
        string hausnr = "";
        if (!r.IsNull("hausnr"))
        {
            hausnr = r["hausnr"].ToString();

            while (hausnr.Length > 0)
            {
                if (!char.IsDigit(hausnr[0]) && hausnr[0] != ' ')
                {
                    break;
                }
                hausnr = hausnr.Remove(0, 1);
            }
        }
        return hausnr;
    }

    /// <summary>
    /// Formatiert einen Namen
    /// </summary>
    public string FormatName(string vorname, string nachname, bool nachnameZuerst)
    {
        // Delegates to the static GetName.
        return GetName(vorname, nachname, nachnameZuerst);
    }

    /// <summary>
    /// Joins the two names with ", " when the surname comes first and with a space otherwise. The
    /// separator appears only when both parts are non-empty, and null counts as empty. Example:
    /// ("X", "Y", true) gives "Y, X", and ("", "Y", false) gives "Y".
    /// </summary>
    public static string GetName(string vorname, string nachname, bool nachnameZuerst)
    {
        string komma = "";
        if (vorname == null)
        {
            vorname = "";
        }
        if (nachname == null)
        {
            nachname = "";
        }
        if (vorname.Length > 0 && nachname.Length > 0)
        {
            if (nachnameZuerst)
            {
                komma = ", ";
            }
            else
            {
                komma = " ";
            }
        }

        if (nachnameZuerst)
        {
            return nachname + komma + vorname;
        }
        else
        {
            return vorname + komma + nachname;
        }
    }

    public string GetNamensZusatz(int id)
    {
        // Throws KeyNotFoundException for an id that is not in GBNamenszusatz.
        return namenszusätze.Value[id];
    }

    /// <summary>
    /// Linear search for an exact text match; returns the first matching key, or null when none
    /// matches.
    /// </summary>
    public int? GetNamenszusatzId(string namenszusatz)
    {
        foreach (var keyValue in namenszusätze.Value)
        {
            if (keyValue.Value == namenszusatz)
            {
                return keyValue.Key;
            }
        }
        return null;
    }

    /// <summary>
    /// Trennt Namenszusatz und Nachname
    /// </summary>
    public void GetGetrenntenNamenszusatzNachname(string name, out string zusatz, out string nachname)
    {
        // Both outputs start empty so they are set on every path.
        zusatz = string.Empty;
        nachname = string.Empty;

        bool isSplit = false;

        // A suffix matches when the name starts with its trimmed text plus a space. The loop does
        // not stop, so the last matching entry wins, and zusatz keeps the stored text untrimmed.
        // Example: suffix "von" and name "von X" give zusatz "von" and nachname "X". With no
        // match, the whole name becomes nachname.
        foreach (var keyValue in namenszusätze.Value)
        {
            if (name.StartsWith(keyValue.Value.Trim() + " "))
            {
                isSplit = true;
                zusatz = keyValue.Value;
                nachname = name.Substring(keyValue.Value.Trim().Length + 1);
            }
        }

        if (!isSplit)
        {
            nachname = name;
        }

    }

    /// <summary>
    /// Loads every name suffix, ordered by Name, into an ID-keyed dictionary; runs once through the
    /// lazy field.
    /// </summary>
    private Dictionary<int, string> GetAllNamenszusätze()
    {
        Dictionary<int, string> result = new Dictionary<int, string>();

        string sql = "\r\nSelect ID, Name\r\nfrom GBNamenszusatz\r\norder by Name";

        using (OleDbDataReader reader = connector.CreateCommand(sql).ExecuteReader())
        {
            while (reader.Read())
            {
                result.Add((int)reader["ID"], reader["Name"].ToString());
            }
        }

        return result;
    }

    /// <summary>
    /// Generiert den Namen für eine Adresse aus den Spalten, die sich von der übergeordneten Adresse unterscheiden.
    /// </summary>
    /// <param name="row">Auftrag/Adresse-Datensatz</param>
    public static string GetAdressName(DataRow row, DataRow parent)
    {
        // Each part is appended with a trailing ", " and only when it differs from parent; a null
        // parent lists every non-empty part. Order: Kurzname if enabled for GBAdresse, Firma parts
        // and Abteilung for firms, persons, Funktion if the column exists, Abteilung for
        // non-firms, Strasse, Ort.
        StringBuilder builder = new StringBuilder();

        bool isFirma = !row.IsNull("Firma");
        var options = GEObüroMain.GBEinstellungen;
        if (options.ShouldShowKurznameFor("GBAdresse"))
        {
            strdiff(builder, parent, row, "Kurzname");
        }

        if (isFirma)
        {
            strdiffsplit(builder, parent, row, "Firma");
            strdiff(builder, parent, row, "Abteilung");
        }

        if (!row.IsNull("Nachname"))
        {
            // Null first names are filled with the salutation text from the ANREDE columns; this
            // writes into row itself.
            if(row.IsNull("Vorname"))
                row["Vorname"] = getAnrede(row, "#PAnrede");
            if(row.IsNull("Vorname2"))
                row["Vorname2"] = getAnrede(row, "#PAnrede#PAnrede2");

            // Example: Nachname "A", Vorname "B", Nachname2 "C", Vorname2 "D" gives "A, B und C,
            // D". With Nachname2 equal to Nachname it gives "A, B und D".
            string personen = row["Nachname"].ToString() + ", "
                + row["Vorname"]?.ToString();

            if (!row.IsNull("Nachname2"))
            {
                personen += " und ";
                if (!row["Nachname"].Equals(row["Nachname2"]))
                {
                    personen += row["Nachname2"]?.ToString() + ", ";
                }

                personen += row["Vorname2"]?.ToString();
            }
            // Persons are skipped only when a parent exists and its Nachname text equals this
            // combined string.
            if(parent == null || parent["Nachname"].ToString() != personen)
                builder.Append(personen+", ");
        }

        if (row.Table.Columns.Contains("Funktion"))
        {
            strdiff(builder, parent, row, "Funktion");
        }

        if (!isFirma)
        {
            strdiff(builder, parent, row, "Abteilung");
        }

        strdiff(builder, parent, row, "Strasse");
        strdiff(builder, parent, row, "Ort");

        // Drops the final ", " separator.
        if (builder.Length > 2)
        {
            builder.Length -= 2;
        }

        // When nothing differs from the parent, the full name built without comparison is returned
        // instead of an empty string.
        if (builder.Length == 0 && parent != null)
        {
            return GetAdressName(row, null);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Casts the column to ANREDE and returns its name; returns null for a DBNull column.
    /// </summary>
    private static string getAnrede(DataRow r, string col)
    {
        string anrede = null;
        if (!r.IsNull(col))
        {
            anrede = ((ANREDE)r[col]).ToString();
        }
        return anrede;
    }

    public static bool IsFirma(DataRow row)
    {
        return !row.IsNull("Firma");
    }

    public bool IsFirmaRow(DataRow row)
    {
        return IsFirma(row);
    }

    /// <summary>
    /// Compares comma-separated parts by position and appends each part of the row that differs
    /// from, or has no counterpart in, the parent. Example: parent "A,B" and row "A,C" append "C,
    /// ".
    /// </summary>
    private static void strdiffsplit(StringBuilder builder, DataRow x, DataRow y, string column)
    {
        string[] xx = x == null ? new string[0] : x[column].ToString().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        string[] yy = y[column].ToString().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < yy.Length; i++)
        {
            if (i >= xx.Length || xx[i] != yy[i])
            {
                builder.Append(yy[i].Trim());
                builder.Append(", ");
            }
        }
    }

    /// <summary>
    /// Compares trimmed text. A row value is appended only when it differs and is non-empty, so a
    /// value cleared relative to the parent adds nothing.
    /// </summary>
    private static void strdiff(StringBuilder builder, DataRow x, DataRow y, string column)
    {
        string s1 = x == null ? string.Empty : x[column].ToString().Trim();
        string s2 = y[column].ToString().Trim();

        if (s1 != s2 && s2.Length > 0)
        {
            builder.Append(s2.Trim());
            builder.Append(", ");
        }
    }

    #region IDisposable
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only an explicit Dispose releases the adapter; the finalizer path leaves managed objects
    /// alone.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!disposed)
        {
            if (disposing)
            {
                if (da != null)
                {
                    da.Dispose();
                }
            }
        }
        disposed = true;
    }

    ~AdressDataManager()
    {
        Dispose(false);
    }
    #endregion
}
/// <summary>
/// Its default constructor takes the connector, the Dubletten setting and the word index length
/// from the application singletons.
/// </summary>
public class AdressNormalisierer : DefaultNormalisierer
{
    private readonly IDbConnector connector;

    public AdressNormalisierer() : this(GBDB.Instance, GEObüroMain.GBEinstellungen.Dubletten, GEObüroMain.GBEinstellungen.AdressenWortIndexLänge)
    {
    }

    public AdressNormalisierer(IDbConnector connector, string dubletten, int wortLänge) : base(connector, dubletten, wortLänge)
    {
        this.connector = connector;
    }

    /// <summary>
    /// Takes the combobox's select for wortFilter, removes its leading "SELECT " and prepends the
    /// name columns and the parent reference, optionally adding Strasse under the alias Hausnummer.
    /// With nurHauptadressen, only rows without a parent address are kept; the condition is joined
    /// with and to an existing lowercase where.
    /// </summary>
    protected override DataTable GetAdressTable(string wortFilter, bool nurHauptadressen, bool mitHausnummer, bool auchArchivierte)
    {
        DataTable result = new DataTable();

        // Archived entries are excluded unless auchArchivierte is set.
        AdressFinderCombobox combo = new AdressFinderCombobox { ForceNurLaufendeEinträge = !auchArchivierte, Search = wortFilter };
        string select = combo.buildSelect(null).Substring("SELECT ".Length);

        string sql = $"SELECT Vorname, Nachname, Firma, {(mitHausnummer ? "Strasse AS Hausnummer," : "")}#Adresse#übergeordnet, {select}";

        if (nurHauptadressen)
        {
            if (sql.Contains("where"))
            {
                sql += " and ";
            }
            else
            {
                sql += " where ";
            }

            sql += "#Adresse#übergeordnet is null";
        }

        using (var da = connector.CreateDataAdapter(sql))
        {
            da.Fill(result);
        }

        return result;
    }

    /// <summary>
    /// Combobox used only to produce SQL. sqlActive is switched off, Typ is fixed to "Adresse" with
    /// a setter that ignores values, and Search exposes the protected search field.
    /// </summary>
    private class AdressFinderCombobox : GBComboBoxAdresse
    {
        public override string Typ { get => "Adresse"; set { } }

        public AdressFinderCombobox()
        {
            sqlActive = false;
        }

        public string SearchSELECT
        {
            get { return ProcessSearch(search); }
        }

        public string Search
        {
            get { return search; }
            set { search = value; }
        }
    }
}
