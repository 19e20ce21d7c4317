using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    /// <summary>
    /// Builds and queries the GBAdresseWortIndex table: one row per normalized word of an address,
    /// keyed by the address ID.
    /// </summary>
    public class AdressenWortIndexGenerator : IAdressWortIndexCreator
    {
        private readonly IAdressNormalisierer normalisierer;
        private readonly IDbConnector connector;

        #region constructor

        public AdressenWortIndexGenerator(IDbConnector connector,
                                          IAdressNormalisierer normalisierer)
        {
            this.normalisierer = normalisierer;
            this.connector = connector;
        }

        #endregion

        /// <summary>
        /// dr["ID"] must hold an int; a DBNull or other type makes the cast throw.
        /// </summary>
        public void SetAdressWortListe(DataRow dr,
                                       bool neu)
        {
            int id = (int)dr["ID"];

            // Existing rows are deleted first so rebuilding an address does not leave duplicate or
            // stale words.
            if (!neu)
            {
                // relevant für maintenance tool, akt adresse löschen
                string sql =
                    $"delete from GBAdresseWortIndex where #Adresse={id}";
                connector.CreateCommand(sql)
                .ExecuteNonQuery();
            }

            string insert = GenerateInsertStatement(dr,
                                                    id);
            // With no normalized words the batch is empty and nothing is sent to the database.
            if (insert.Length > 0)
            {
                connector.ExecuteNonQuery(insert);
            }
        }

        /// <summary>
        /// Returns one insert per word, separated by newlines, with single quotes doubled, e.g.
        /// O'Neil becomes 'O''Neil'.
        /// </summary>
        public string GenerateInsertStatement(DataRow dr,
                                              int adressId)
        {
            ArrayList words = normalisierer.GetNormalizedWords(dr,
                                                               true);
            StringBuilder sb = new StringBuilder(1000);

            string insert = "insert into GBAdresseWortIndex (#Adresse, wort) values ({0},'{1}');";
            foreach (string word in words)
            {
                sb.Append(string.Format(insert,
                                        adressId,
                                        word.Replace("'", "''")));
                sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        #region static methods

        /// <summary>
        /// IDs come back ordered by match count, highest first; with no search words the result is
        /// an empty array and no query runs.
        /// </summary>
        public int[] Find(DataRow r)
        {
            List<int> selectedIds = new List<int>();
            string sqlString = GetFindSelect(r);

            if (sqlString != null)
            {
                using (var cmd = connector.CreateCommand(sqlString))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        selectedIds.Add(reader.GetInt32(0));
                    }
                }
            }

            return selectedIds.ToArray();
        }

        public string GetFindSelect(DataRow r)
        {
            ArrayList words = normalisierer.GetNormalizedWords(r,
                                                               false);
            if (words.Count == 0)
            {
                return null;
            }

            return CreateFindSelect(words);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Counts matching index rows per address and keeps only addresses with at least
        /// words.Count hits, e.g. three search words need three matching rows.
        /// </summary>
        private string CreateFindSelect(ArrayList words)
        {
            string start = @"
select *
from (
	select #Adresse, count (#Adresse) c
	from GBAdresseWortindex
	where
";
            string criteria = string.Empty;
            foreach (string word in words)
            {
                // Search terms are cut to WortIndexLänge characters, e.g. with a length of 10
                // "Hauptstrasse" becomes "Hauptstras".
                int length = Math.Min(word.Length,
                                      normalisierer.WortIndexLänge);

                string index = word.Substring(0,
                                              length);
                if (criteria.Length > 0)
                {
                    criteria += " or ";
                }

                criteria += $"Wort='{index.Replace("'", "''")}'";
            }

            //why check if c>= words.Count
            //for example: what if theres 5 words in list and one
            //               long word was shortened to be more than one
            //               and now words.count is 6>=5 therefore no results          

            //because we must limit the String red in the words list temporarily
            criteria += $"group by #Adresse) a where c>={words.Count}";

            string ende = @"
ORDER BY c DESC
";

            return start + criteria + ende;
        }

        #endregion
    }
}
