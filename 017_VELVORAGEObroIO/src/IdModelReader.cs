using System.Collections.Generic;
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.IO
{
    /// <summary>
    /// Reads the row of a table (or join) whose id column holds the given id, and hands out its
    /// values by column name.
    /// </summary>
    public class IdModelReader : IIdModelReader
    {
        private readonly IDbConnector connector;
        private readonly string from;
        private readonly string idColumn;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public IdModelReader(IDbConnector connector, string from, string idColumn)
        {
            this.connector = connector;
            this.from = from;
            this.idColumn = idColumn;
        }

        public int? Id { get; private set; }

        public bool Load(int id)
        {
            values.Clear();
            Id = null;
            using (var command = connector.CreateCommand($"select * from {from} where {idColumn} = ?"))
            {
                command.Parameters.Add(connector.CreateParameter(id));
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return false;
                    for (int i = 0; i < reader.FieldCount; i++)
                        values[reader.GetName(i)] = reader.GetValue(i);
                }
            }
            Id = id;
            return true;
        }

        /// <summary>
        /// Null for a column the row does not have, or before a row was loaded.
        /// </summary>
        public object GetValue(string name)
        {
            return values.TryGetValue(name, out object value) ? value : null;
        }
    }
}
