/*
 * Normalizes address rows for word-based searching and matching. A subclass supplies the raw
 * address table, and GetNormalizedTable works on a copy of it. It adds a display column and raw
 * copies of street, postal code and town, then rewrites the string columns in normalized form and
 * builds a combined Name. GetNormalizedWords splits a row into lower-case index words cut to
 * WortIndexLänge, skipping ignore words and duplicates. All text rules go through
 * NormalizeLetters, so stored data and search input get the same spelling folds.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;

namespace VELVORA.GEObüro.Data
{
    public abstract class DefaultNormalisierer : IAdressNormalisierer
    {
        public int WortIndexLänge => indexLänge;

        readonly IDbConnector connector;
        readonly string[] ignoreWords;
        readonly int indexLänge;
        DataTable funktionTable = new DataTable();

        public DefaultNormalisierer(IDbConnector connector, string ignoreWords, int indexLänge)
        {
            this.indexLänge = indexLänge;
            // Splitting on semicolon, comma and space can leave empty entries; for example, "und,
            // der" gives "und", "" and "der". IsIgnoreWord treats empty strings as ignored anyway.
            this.ignoreWords = ignoreWords.ToLower().Split(";, ".ToCharArray());
            this.connector = connector;
            using (var funktionAdapter = connector.CreateDataAdapter("select * from GBFunktion"))
            {
                funktionAdapter.Fill(funktionTable);
            }
            // The primary key lets NormalizeValue look up function IDs with Rows.Find; the table
            // is loaded only once, here.
            funktionTable.PrimaryKey = new[] { funktionTable.Columns["ID"] };
        }

        public string ExtractHausnummer(string name)
        {
            name = name.Trim();
            int i = name.LastIndexOf(" ");
            string hausnr = string.Empty;
            // Takes the text after the last space if it starts with a digit, so "Hauptstr. 12a"
            // gives "12a". No space, or a last word not starting with a digit, gives an empty
            // string. Trimming first keeps i + 1 inside the string.
            if (i > 0 && char.IsDigit(name[i + 1]))
            {
                hausnr = name.Substring(i + 1);
            }

            return hausnr;
        }

        public DataTable GetNormalizedTable(string wortFilter, bool nurHauptadressen, bool mitHausnummer, bool auchArchivierte, Func<DataRow, string> getAdressDisplayText)
        {
            // Copy leaves the table from GetAdressTable unchanged. The order matters: the display
            // text and the _original columns are filled before normalization, and
            // NormalizeStringValues skips them, so they keep readable values.
            var adressTable = GetAdressTable(wortFilter, nurHauptadressen, mitHausnummer, auchArchivierte).Copy();
            AddAdresseColumn(adressTable, getAdressDisplayText);
            CopyAnzeigeColumns(adressTable);
            NormalizeStringValues(adressTable);

            return adressTable;
        }

        private void AddAdresseColumn(DataTable adressTable, Func<DataRow, string> getAdressDisplayText)
        {
            var adresseCol = adressTable.Columns.Add("Adresse", typeof(string));
            foreach (DataRow item in adressTable.Rows)
            {
                item[adresseCol] = getAdressDisplayText(item);
            }
        }

        /// <summary>
        /// Normalizes all string values in the normalisierterTable
        /// </summary>
        /// <param name="normalisierterTable">A normalized table</param>
        private void NormalizeStringValues(DataTable normalisierterTable)
        {
            StringBuilder nameBuilder = new StringBuilder();
            string[] nameCols = new[] { "Vorname", "Nachname", "Vorname2", "Nachname2", "Firma", "Abteilung" };
            string[] adressCols = new[] { "Adresse", "PLZ_original", "Strasse_original", "Ort_original" };
            foreach (DataRow dr in normalisierterTable.Rows)
            {
                dr["Name"] = "";
                foreach (DataColumn dc in normalisierterTable.Columns)
                {
                    // Only string columns outside the display set are rewritten. A column whose
                    // name NormalizeValue does not know becomes an empty string, including Name
                    // itself until it is rebuilt below.
                    if (dc.DataType == typeof(string) && !adressCols.Contains(dc.ColumnName))
                        dr[dc] = NormalizeValue(dc.ColumnName.ToLower(), dr[dc]);
                }
                nameBuilder.Length = 0;
                // Name joins the already normalized name columns and skips DBNull; for example,
                // Firma "Bäckerei" and Abteilung "Verkauf" give "baekerei verkauf". All six
                // columns must exist.
                for (int i = 0; i < nameCols.Length; i++)
                {
                    object val = dr[nameCols[i]];
                    if (val is string)
                    {
                        nameBuilder.Append(val);
                        nameBuilder.Append(" ");
                    }
                }
                dr["Name"] = nameBuilder.ToString().Trim();
            }
            // Accepts all these edits, so the returned rows report no pending changes.
            normalisierterTable.AcceptChanges();
        }

        private void CopyAnzeigeColumns(DataTable table)
        {
            DataColumn sourceStrColumn = table.Columns["Strasse"];
            DataColumn sourcePLZColumn = table.Columns["PLZ"];
            DataColumn sourceOrtColumn = table.Columns["Ort"];
            DataColumn strasseDoublicate = table.Columns.Add("Strasse_original", typeof(string));
            DataColumn plzDoublicate = table.Columns.Add("PLZ_original", typeof(string));
            DataColumn ortDoublicate = table.Columns.Add("Ort_original", typeof(string));

            foreach (DataRow dr in table.Rows)
            {
                dr[strasseDoublicate] = dr[sourceStrColumn];
                dr[plzDoublicate] = dr[sourcePLZColumn];
                dr[ortDoublicate] = dr[sourceOrtColumn];
            }
        }

        /// <summary>
        /// Get all normalized words from a normalized DataRow
        /// </summary>
        /// <param name="dr">The DataRow</param>
        /// <param name="mitAnschrift">Flag, ob ein Mitarbeiter- bzw. Kundenname abfragt</param>
        /// <returns>Normalized Words as ArrayList</returns>
        public ArrayList GetNormalizedWords(DataRow dr, bool mitAnschrift)
        {
            ArrayList wdList = new ArrayList();
            foreach (DataColumn dc in dr.Table.Columns)
            {
                // Columns that NormalizeValue does not list come back as an empty string and
                // produce no words.
                string value = NormalizeValue(dc.ColumnName.ToLower(), dr[dc].ToString());
                if (value.Length > 0)
                {
                    value = value.Replace("'", "");
                    var wordArray = value.Split(" ;/".ToCharArray());
                    foreach (string word in wordArray)
                    {
                        // Each word is cut to WortIndexLänge characters; with length 5,
                        // "hauptstrasse" becomes "haupt". Duplicates are checked after cutting.
                        int maxLength = Math.Min(word.Length, WortIndexLänge);
                        var word2 = word.Substring(0, maxLength).ToLower();

                        if (!IsIgnoreWord(word2) && !wdList.Contains(word2))
                        {
                            wdList.Add(word2);
                        }
                    }
                }
            }

            return wdList;
        }

        /// <summary>
        /// Replace all characters that are normally not needed
        /// </summary>
        /// <param name="name">Name of the string to normalize</param>
        /// <returns>Normalized string</returns>
        public string NormalizeName(string name)
        {
            StringBuilder strb = new StringBuilder();
            string splitchars = " -.," + Environment.NewLine;
            // Splits on space, hyphen, dot, comma and line-break characters and drops empty
            // pieces, so "Bau- und Haus-GmbH" becomes "bau und haus gmbh".
            foreach (string word in name.Split(splitchars.ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                string tmp = word;
                tmp = NormalizeLetters(tmp);
                tmp = tmp.Trim();
                strb.Append(tmp + " ");
            }

            return strb.ToString().Trim();
        }

        public string[] NormalizeSearch(string name)
        {
            // Unlike NormalizeName, this keeps empty pieces, so two separators in a row leave an
            // empty string in the result.
            string[] strArray = name.Split(" -.,".ToCharArray());
            for (int ind = 0; ind < strArray.Length; ind++)
            {
                string tmp = NormalizeLetters(strArray[ind]).Trim();
                strArray[ind] = tmp;
            }

            return strArray;
        }

        public string NormalizeStrasse(string name, bool hausnummerAbschneiden, bool strErgänzen)
        {
            name = name.Trim();
            StringBuilder wordBuilder = new StringBuilder();
            string[] strArray = name.Split(" -.,".ToCharArray());
            for (int ind = 0; ind < strArray.Length; ind++)
            {
                string word = strArray[ind];
                if (word.Length == 0)
                    continue;

                // With hausnummerAbschneiden, the last word is dropped only if it starts with a
                // digit. So "Hauptstr. 12" gives "hauptstrasse" when strErgänzen is set, but in
                // "Hauptstr. 12 a" the last word is "a" and "12" stays.
                if (!hausnummerAbschneiden || ind != strArray.Length - 1 || !char.IsDigit(word[0]))
                {
                    word = NormalizeLetters(word);
                    if (strErgänzen && word.EndsWith("str"))
                    {
                        wordBuilder.Append(word + "asse ");
                    }
                    else
                    {
                        wordBuilder.Append(word + " ");
                    }
                }
            }
            name = wordBuilder.ToString().Trim();

            return name;
        }

        public string NormalizeTelefon(string telefon)
        {
            // Letters are folded first, then backslashes, slashes, hyphens and spaces are removed,
            // so "0711 / 123-45" gives "071112345".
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
            // The order of the replacements matters. Umlauts are folded before the ei rules, and
            // "ck" becomes "k" before "c" becomes "k"; otherwise "kk" would remain, because the kk
            // step has already run. For example, "Bayern" gives "beiern" and "Bäcker" gives
            // "baeker".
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

        private bool IsIgnoreWord(string s)
        {
            // Empty words always count as ignored; any other word is ignored only on an exact
            // match with the lower-cased ignore list.
            if (s.Length == 0)
                return true;

            foreach (string item in ignoreWords)
            {
                if (s == item)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Replace Special characters of a given string
        /// </summary>
        /// <param name="val">The string to normalize</param>
        /// <returns>Normalized string</returns>
        private string NormalizeValue(string name, object val)
        {
            // Switches on the lower-cased column name. The function column holds an ID that is
            // looked up in funktionTable; an empty value becomes -1, and a non-numeric one makes
            // int.Parse throw. hausnr and plz pass through unchanged, and every other column
            // returns an empty string.
            switch (name)
            {
                case "#funktion":
                    string funcName = "";
                    int funcID = val.ToString() != "" ? int.Parse(val.ToString()) : -1;
                    DataRow dr = funktionTable.Rows.Find(funcID);
                    if (dr != null)
                    {
                        funcName = dr["Name"].ToString();
                    }
                    return NormalizeName(funcName);
                case "anrede":
                case "nachname":
                case "vorname":
                case "firma":
                case "ort":
                case "vorname2":
                case "nachname2":
                case "kurzname":
                case "abteilung":
                    return NormalizeName(val.ToString());
                case "strasse":
                    return NormalizeStrasse(val.ToString(), true, true);
                case "telefon":
                    return NormalizeTelefon(val.ToString());
                case "hausnr":
                case "plz":
                    return val.ToString();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Supplies the raw address rows for the filter flags; GetNormalizedTable works on a copy
        /// of the result. The table must contain Strasse, PLZ, Ort, Name and the six name columns
        /// used in NormalizeStringValues.
        /// </summary>
        protected abstract DataTable GetAdressTable(string wortFilter, bool nurHauptadressen, bool mitHausnummer, bool auchArchivierte);
    }
}
