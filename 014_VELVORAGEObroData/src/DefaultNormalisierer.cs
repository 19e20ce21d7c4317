/*
 * Turns address rows into a normalized form for word-based address search. Subclasses supply the
 * raw table; GetNormalizedTable copies it, adds a display text column and copies of street,
 * postcode and town, then rewrites the string columns through NormalizeValue and rebuilds Name
 * from the person and company fields. NormalizeLetters folds case, umlauts, accents and some
 * spelling variants so differently written names compare equal, and GetNormalizedWords cuts
 * normalized values into deduplicated prefixes of WortIndexLänge characters, skipping configured
 * ignore words. GBFunktion is loaded once in the constructor to resolve function ids to names.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;

namespace VELVORA.GEObüro.Data;

/// <summary>
/// Stellt die Funktionalität für die Adressfilter in Normalisierter Form
/// bereit.
/// </summary>
public abstract class DefaultNormalisierer : IAdressNormalisierer
{
    private readonly IDbConnector connector;

    /// <summary>
    /// Lowercased words from the constructor string; doubled separators produce empty entries,
    /// which IsIgnoreWord treats as ignored anyway.
    /// </summary>
    private string[] ignoreWords;
    private readonly int indexLänge;

    /// <summary>
    /// Copy of GBFunktion keyed by ID, used to turn a #Funktion id into its name.
    /// </summary>
    private DataTable funktionTable = new System.Data.DataTable();

    public int WortIndexLänge
    {
        get => indexLänge;
    }

    public DefaultNormalisierer(IDbConnector connector, string ignoreWords, int indexLänge)
    {
        this.indexLänge = indexLänge;

        // ignoreWords must not be null; e.g. "und;der, die" gives und, der, an empty entry and
        // die.
        this.ignoreWords = ignoreWords.ToLower().Split(new Char[] { ';', ',', ' ' });

        this.connector = connector;

        using (var da = connector.CreateDataAdapter("select * from GBFunktion"))
        {
            da.Fill(funktionTable);
        }

        // The primary key is what makes Rows.Find in NormalizeValue work.
        funktionTable.PrimaryKey = new DataColumn[] { funktionTable.Columns["ID"] };
    }

    public string ExtractHausnummer(string name)
    {
        string hausnummer = "";
        // Trimming guarantees a non-space last character, so pos + 1 stays inside the string; only
        // text after the last space that starts with a digit counts, e.g. "Lange Straße 12a" gives
        // "12a" and "Am Markt" gives "".
        name = name.Trim();
        int pos = name.LastIndexOf(" ");

        if (pos > 0 && char.IsDigit(name[pos + 1]))
        {
            hausnummer = name.Substring(pos + 1);
        }

        return hausnummer;
    }

    /// <summary>
    /// The returned table must contain Name, Vorname, Nachname, Vorname2, Nachname2, Firma,
    /// Abteilung, Strasse, PLZ and Ort, which the steps below index by name.
    /// </summary>
    protected abstract DataTable GetAdressTable(string wortFilter, bool nurHauptadressen, bool mitHausnummer, bool auchArchivierte);

    public DataTable GetNormalizedTable(string wortFilter, bool nurHauptadressen, bool mitHausnummer, bool auchArchivierte, Func<DataRow, string> getAdressDisplayText)
    {
        System.Data.DataTable adressTable = GetAdressTable(wortFilter, nurHauptadressen, mitHausnummer, auchArchivierte);
        // Working on a copy leaves the subclass's table unchanged.
        System.Data.DataTable normalisierterTable = adressTable.Copy();

        // Order matters: the display text and the *_original columns are taken from raw values
        // before NormalizeStringValues rewrites them, and those four columns are then excluded
        // from normalizing.
        AddAdresseColumn(normalisierterTable, getAdressDisplayText);
        CopyAnzeigeColumns(normalisierterTable);
        NormalizeStringValues(normalisierterTable);

        return normalisierterTable;
    }

    private void AddAdresseColumn(System.Data.DataTable adressTable, Func<DataRow, string> getAdressDisplayText)
    {
        System.Data.DataColumn colText = adressTable.Columns.Add("Adresse", typeof(string));

        foreach (System.Data.DataRow dr in adressTable.Rows)
        {
            dr[colText] = getAdressDisplayText(dr);
        }
    }

    private void NormalizeStringValues(System.Data.DataTable normalisierterTable)
    {

        StringBuilder sb = new StringBuilder();

        string[] columnNamesToCombine = new string[] { "Vorname", "Nachname", "Vorname2", "Nachname2", "Firma", "Abteilung" };
        string[] excludeColumns = { "Adresse", "PLZ_original", "Strasse_original", "Ort_original" };

        foreach (System.Data.DataRow dr in normalisierterTable.Rows)
        {
            dr["Name"] = "";

            foreach (DataColumn column in normalisierterTable.Columns)
            {
                // Every string column outside the exclusions is rewritten, and string columns
                // NormalizeValue does not know become empty; non-string columns keep their values.
                if (column.DataType == typeof(string) && !excludeColumns.Contains(column.ColumnName))
                {
                    dr[column] = NormalizeValue(column.ColumnName.ToLower(), dr[column]);
                }
            }

            sb.Length = 0;

            for (int i = 0; i < columnNamesToCombine.Length; i++)
            {
                object dbValue = dr[columnNamesToCombine[i]];

                // DBNull parts are skipped, so gaps leave no extra spaces; e.g. vorname "hans",
                // nachname "mueller" and the rest null give Name "hans mueller".
                if (dbValue is string)
                {
                    sb.Append(dbValue);
                    sb.Append(" ");
                }
            }

            dr["Name"] = sb.ToString().Trim();
        }

        // Accepting the changes makes the rewritten values the rows' unmodified state.
        normalisierterTable.AcceptChanges();
    }

    private void CopyAnzeigeColumns(DataTable adressTable)
    {
        DataColumn colStraße = adressTable.Columns["Strasse"];
        DataColumn colPlz = adressTable.Columns["PLZ"];
        DataColumn colOrt = adressTable.Columns["Ort"];

        DataColumn colOrigStr = adressTable.Columns.Add("Strasse_original", typeof(string));
        DataColumn colOrigPlz = adressTable.Columns.Add("PLZ_original", typeof(string));
        DataColumn colOrigOrt = adressTable.Columns.Add("Ort_original", typeof(string));

        foreach (System.Data.DataRow dr in adressTable.Rows)
        {
            dr[colOrigStr] = dr[colStraße];
            dr[colOrigPlz] = dr[colPlz];
            dr[colOrigOrt] = dr[colOrt];
        }
    }

    public ArrayList GetNormalizedWords(DataRow dr, bool mitAnschrift)
    {
        ArrayList woerter = new ArrayList();

        foreach (DataColumn column in dr.Table.Columns)
        {
            // Only columns known to NormalizeValue yield text; all others come back empty and are
            // skipped.
            string columnValue = NormalizeValue(column.ColumnName.ToLower(), dr[column].ToString());

            if (columnValue.Length > 0)
            {
                columnValue = columnValue.Replace("'", ""); // z. B. Namen mit Apostroph
                var columnWords = columnValue.Split(" ;/".ToCharArray());

                foreach (string wrd in columnWords)
                {
                    // Words are cut to WortIndexLänge characters, e.g. with 4, "Müller" normalizes
                    // to "mueller" and is indexed as "muel"; ignore words and duplicates are
                    // dropped, first-seen order is kept.
                    int length = Math.Min(wrd.Length, WortIndexLänge);
                    var subWrd = wrd.Substring(0, length).ToLower();

                    if (!IsIgnoreWord(subWrd) && !woerter.Contains(subWrd))
                    {
                        woerter.Add(subWrd);
                    }
                }
            }
        }

        return woerter;
    }

    public string NormalizeName(string name)
    {
        StringBuilder sb = new StringBuilder();
        string tokens = " -.," + Environment.NewLine;

        // Empty pieces between separators are dropped, so "Müller-Lüdenscheidt, Hans" becomes
        // "mueller luedenskheidt hans".
        foreach (var wort in name.Split(tokens.ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
        {
            var portion = wort;

            portion = NormalizeLetters(portion);
            portion = portion.Trim();
            sb.Append(portion + " ");
        }

        return sb.ToString().Trim();
    }

    public string[] NormalizeSearch(string name)
    {
        // Unlike NormalizeName, empty pieces are kept, so "Müller, Hans" yields mueller, an empty
        // string and hans.
        var portions = name.Split(" -.,".ToCharArray());

        for (int i = 0; i < portions.Length; i++)
        {
            var portion = portions[i];

            portion = NormalizeLetters(portion);
            portion = portion.Trim();
            portions[i] = portion;
        }

        return portions;
    }

    public string NormalizeStrasse(string name, bool hausnummerAbschneiden, bool strErgänzen)
    {
        name = name.Trim();

        StringBuilder sb = new StringBuilder();
        var portions = name.Split(" -.,".ToCharArray());

        for (int i = 0; i < portions.Length; i++)
        {
            var portion = portions[i];

            if (portion.Length == 0)
            {
                continue;
            }
            // With hausnummerAbschneiden a last piece starting with a digit is dropped, with
            // strErgänzen pieces ending in "str" get "asse" appended; e.g. "Hauptstr. 12" splits
            // into Hauptstr, an empty piece and 12 and becomes "hauptstrasse".
            if (hausnummerAbschneiden && i == portions.Length - 1 && char.IsDigit(portion[0]))
            {
                continue;
            }

            portion = NormalizeLetters(portion);

            if (strErgänzen && portion.EndsWith("str"))
            {
                sb.Append(portion + "asse ");
            }
            else
            {
                sb.Append(portion + " ");
            }
        }

        name = sb.ToString().Trim();

        return name;
    }

    public string NormalizeTelefon(string telefon)
    {
        // E.g. "(0711) 12-34/5" loses its parentheses here and its separators below, giving
        // "071112345".
        telefon = NormalizeLetters(telefon);
        telefon = telefon.Replace("\\", "");
        telefon = telefon.Replace("/", "");
        telefon = telefon.Replace("-", "");
        telefon = telefon.Replace(" ", "");
        telefon = telefon.Trim();

        return telefon;
    }

    private string NormalizeLetters(string wort)
    {
        // Lowercasing first lets the replacements list only lowercase forms. Order matters: "ck"
        // becomes "k" before "c" does, so "Beck" gives "bek", and ey, ai and ay all become ei, so
        // Meyer, Maier and Mayer all give "meier".
        wort = wort.ToLower();
        wort = wort.Replace("ß", "ss");
        wort = wort.Replace("ö", "oe");
        wort = wort.Replace("ä", "ae");
        wort = wort.Replace("ü", "ue");
        wort = wort.Replace("u. ", "und ");
        wort = wort.Replace("ey", "ei");
        wort = wort.Replace("ai", "ei");
        wort = wort.Replace("ay", "ei");

        wort = wort.Replace("(", "");
        wort = wort.Replace(")", "");
        wort = wort.Replace("&", "");
        wort = wort.Replace("\"", "");
        wort = wort.Replace("´", "");
        wort = wort.Replace("á", "a");
        wort = wort.Replace("é", "e");
        wort = wort.Replace("í", "i");
        wort = wort.Replace("ó", "o");
        wort = wort.Replace("ú", "u");
        wort = wort.Replace("ý", "y");
        wort = wort.Replace("`", "");
        wort = wort.Replace("à", "a");
        wort = wort.Replace("è", "e");
        wort = wort.Replace("ì", "i");
        wort = wort.Replace("ò", "o");
        wort = wort.Replace("ù", "u");
        wort = wort.Replace("^", "");
        wort = wort.Replace("â", "a");
        wort = wort.Replace("ê", "e");
        wort = wort.Replace("î", "i");
        wort = wort.Replace("ô", "o");
        wort = wort.Replace("û", "u");

        wort = wort.Replace("ck", "k");
        wort = wort.Replace("kk", "k");
        wort = wort.Replace("th", "t");
        wort = wort.Replace("c", "k");

        return wort;
    }

    /// <summary>
    /// Empty strings count as ignore words, so empty split pieces never reach the word list.
    /// </summary>
    private bool IsIgnoreWord(string s)
    {
        if (s.Length == 0)
        {
            return true;
        }

        foreach (var ignore in ignoreWords)
        {
            if (s == ignore)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// normalisiert einen wert
    /// </summary>
    private string NormalizeValue(string name, object val)
    {
        // Receives the lowercased column name; unknown columns return an empty string, which
        // callers treat as nothing to index or as a blanked value.
        switch (name)
        {
            case "#funktion":

                var funktion = "";
                // An empty value maps to -1 and a non-numeric one makes int.Parse throw; an id
                // without a GBFunktion row gives an empty name.
                int id = val.ToString() != "" ? int.Parse(val.ToString()) : -1;
                var drFunktion = funktionTable.Rows.Find(id);

                if (drFunktion != null)
                {
                    funktion = drFunktion["Name"].ToString();
                }

                return NormalizeName(funktion);

            case "nachname2":
            case "abteilung":
            case "anrede":
            case "kurzname":
            case "nachname":
            case "vorname2":
            case "vorname":
            case "firma":
            case "ort":
                return NormalizeName(val.ToString());

            case "strasse":
                // Street values lose a trailing house number and get "str" expanded, as
                // NormalizeStrasse does with both flags set.
                return NormalizeStrasse(val.ToString(), true, true);

            case "telefon":
                return NormalizeTelefon(val.ToString());

            case "hausnr":
            case "plz":
                // House number and postcode are returned as they are, without letter folding.
                return val.ToString();

            default:
                return string.Empty;
        }
    }
}
