using System;

namespace VELVORA.GEObüro.Data
{
    /// <summary>
    /// Carries one table/alias pair and its span [StartIndex, EndIndex) in Sql; handlers may
    /// replace Sql.
    /// </summary>
    public class AliasEventArgs : EventArgs
    {
        public string Alias { get; private set; }
        public int EndIndex { get; private set; }
        public string Sql { get; set; }
        public int StartIndex { get; private set; }
        public string TableName { get; private set; }

        public AliasEventArgs(string sql, string tableName, string alias, int startIndex, int endIndex)
        {
            this.Alias = alias;
            this.TableName = tableName;
            this.Sql = sql;

            this.StartIndex = startIndex;
            this.EndIndex = endIndex;
        }
    }
}
