using System;
using System.Linq;

namespace VELVORA.GEObüro.Data.Models
{
    /// <summary>
    /// Parameter object thrown in <see cref="Kunde.Deleted"/>
    /// whenever a CustomerString is purged from the customer.
    /// </summary>
    public class DeleteEventArgs : EventArgs
    {
        /// <summary>
        /// Name of the table whos row has been deleted.
        /// </summary>
        public string TableName
        {
            get;
            private set;
        }

        /// <summary>
        /// ID of the row that has been deleted.
        /// </summary>
        public int Id
        {
            get;
            private set;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="tableName">Table in which something has been deleted.</param>
        /// <param name="id">ID of the valid DatabaseObject that has been deleted.</param>
        public DeleteEventArgs(string tableName, int id)
        {
            // Both values are set only here and cannot be changed afterwards.
            TableName = tableName;
            Id = id;
        }
    }
}
