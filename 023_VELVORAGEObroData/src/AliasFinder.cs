using System;

namespace VELVORA.GEObüro.Data
{
    public class AliasFinder
    {
        public event EventHandler<AliasEventArgs> AliasFound;

        private readonly string aliasPrefix;

        public AliasFinder(string aliasPrefix)
        {
            this.aliasPrefix = aliasPrefix;
        }

        /// <summary>
        /// Finds each occurrence of aliasPrefix, case-insensitive in the current culture; tokens
        /// with a '.' before the next separator are alias uses like "xx1.Name" and are skipped.
        /// </summary>
        public string Process(string sql)
        {
            int startIndex = 0;

            do
            {
                startIndex = sql.IndexOf(aliasPrefix, startIndex, StringComparison.CurrentCultureIgnoreCase);
                if (startIndex >= 0)
                {
                    // Only space, CR and LF end a token; a tab does not.
                    int endIndex = sql.IndexOfAny(" \r\n".ToCharArray(), startIndex);
                    if (endIndex < 0)
                    {
                        endIndex = sql.Length;
                    }

                    int point = sql.IndexOf(".", startIndex);

                    if (point == -1 || point > endIndex)
                    {
                        string alias = sql.Substring(startIndex, endIndex - startIndex);

                        // Walks back over separators, then over the table name; only letters and
                        // digits count, so '_', '.' or ']' end the name.
                        bool hadChars = false;
                        bool spaceFound = false;
                        while (!spaceFound && startIndex > 0)
                        {
                            startIndex--;
                            char c = sql[startIndex];
                            if (!hadChars)
                            {
                                hadChars = char.IsLetterOrDigit(c);
                            }
                            else if (!spaceFound)
                            {
                                spaceFound = !char.IsLetterOrDigit(c);
                            }
                        }

                        startIndex++;

                        string realNessessaryAlias = sql.Substring(startIndex, endIndex - startIndex);

                        string tableName = realNessessaryAlias.Substring(0, realNessessaryAlias.Length - alias.Length).Trim();
                        var args = new AliasEventArgs(sql, tableName, alias, startIndex, endIndex);
                        OnAliasFound(this, args);

                        int length = sql.Length;

                        // Handlers may rewrite Sql; endIndex is shifted by the length change, e.g.
                        // +7 when 13 characters become 20, so the search resumes after the
                        // rewritten span.
                        sql = args.Sql;
                        endIndex += sql.Length - length; //consider difference in length
                    }

                    startIndex = endIndex;
                }
            }
            while (startIndex >= 0);

            return sql;
        }

        protected virtual void OnAliasFound(object sender, AliasEventArgs e)
        {
            AliasFound?.Invoke(sender, e);
        }
    }
}
