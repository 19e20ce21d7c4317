using System.Collections.Generic;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// The data of a lookup as items: the rows of the select of its query, each made an item by CreateItem.
    /// </summary>
    public abstract class DataReaderModel<T> : FilterModel
    {
        private readonly IDbConnector connector;

        protected DataReaderModel(IDbConnector connector, ILoaderQuery query) : base(new FilteredQueryBuilder(query))
        {
            this.connector = connector;
        }

        public List<T> Items { get; } = new List<T>();

        protected abstract T CreateItem(OleDbDataReader reader);

        protected override void ReloadData()
        {
            Items.Clear();
            string select = GetSelect();
            if (string.IsNullOrEmpty(select))
                return;
            using (OleDbCommand command = connector.CreateCommand(select))
            using (OleDbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    Items.Add(CreateItem(reader));
            }
        }
    }
}
