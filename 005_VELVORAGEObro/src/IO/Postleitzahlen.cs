/*
 * Looks up postal code rows for a place, code and street. Find passes the filters to the query
 * object and loads the repository. It then filters the loaded table in memory with progressively
 * looser conditions. The first non-empty match set is copied into a table with the same columns.
 */
using System.Data;
using System.Text;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.IO
{
    internal class Postleitzahlen
    {
        private readonly PostleitzahlenRepository postleitzahlen;
        private readonly PostleitzahlenQuery query;

        public Postleitzahlen()
        {
            query = new PostleitzahlenQuery();
            postleitzahlen = new PostleitzahlenRepository(GBDB.Instance, query);
        }


        public DataTable Find(string ort, string plz, string strasse)
        {
            query.Ort = ort;
            query.Plz = plz;
            query.Straße = strasse;

            postleitzahlen.Load();

            // Clone copies only the schema, so an unsuccessful search returns an empty table with
            // the right columns.
            DataTable result = postleitzahlen.DataTable.Clone();

            DataRow[] route = new DataRow[0];
            // The fallback order is place or code with street, then place or code alone, then
            // place with street when all three were given. Without a place or a code the result
            // stays empty, even when a street was given.
            if (ExistValue(ort) || ExistValue(plz))
            {
                if (ExistValue(strasse))
                {
                    route = GetPlzRowsFor(ort, plz, strasse);
                }
            }
            if (route.Length == 0)
            {
                if (ExistValue(ort) || ExistValue(plz))
                {
                    route = GetPlzRowsFor(ort, plz);
                }
            }
            if (route.Length == 0 && ExistValue(plz) && ExistValue(ort) && ExistValue(strasse))
            {
                route = GetPlzRowsFor(ort, null, strasse);
            }


            foreach (var row in route)
            {
                result.Rows.Add(row.ItemArray);
            }
            return result;
        }

        private bool ExistValue(string text)
        {
            return !string.IsNullOrWhiteSpace(text);
        }

        private DataRow[] GetPlzRowsFor(string ort, string plz = null, string strasse = null)
        {
            string where = CreateWhere(ort, plz, strasse);
            string order = "POSTLEITZAHL, ORT_NAME, STRASSE_NAME";
            // Matching rows come back sorted by code, then place, then street.
            return postleitzahlen.DataTable.Select(where, order);
        }

        private void AddSpalteWertTo(string spalte, string value, StringBuilder builder)
        {
            if (!ExistValue(value))
            {
                return;
            }
            AddTo(builder, spalte, value);
        }

        private string CreateWhere(string ort, string plz, string strasse)
        {
            StringBuilder builder = new StringBuilder();
            AddSpalteWertTo("ORT_NAME", ort, builder);
            AddSpalteWertTo("POSTLEITZAHL", plz, builder);

            strasse = NormalizeStraße(strasse);
            AddSpalteWertTo("STRASSE_NAME", strasse, builder);
            return builder.ToString();
        }

        private string NormalizeStraße(string strasse)
        {
            if (strasse == null)
            {
                return strasse;
            }
            // Example: "Hauptstr." becomes "hauptstraße". The lower-case form is kept only when
            // the abbreviation is replaced; otherwise the original text is used.
            string s = strasse.ToLower();
            strasse = s.EndsWith("str.") ? s.Replace("str.", "straße") : strasse;
            return strasse;
        }

        private void AddTo(StringBuilder builder, string spaltenName, string value)
        {
            if (builder.Length > 0)
            {
                builder.Append(" AND ");
            }
            // Quotes are doubled so the value stays inside its literal in the DataTable filter.
            // Conditions are joined with AND, for example "ORT_NAME = 'Musterstadt' AND
            // POSTLEITZAHL = '12345'".
            value = value.Replace("'", "''");
            string append = string.Format("{0} = '{1}'", spaltenName, value);
            builder.Append(append);
        }
    }
}
