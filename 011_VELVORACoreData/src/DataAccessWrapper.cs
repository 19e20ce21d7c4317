/*
 * Gives one indexer, by column name or by position, over an OleDbDataReader, a DataRow or a
 * DataRowView. Each constructor sets just one of these sources. The indexers try the reader, then
 * the row, then the view. They return DBNull.Value when the source passed in was null.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.Core.Data
{
    public class DataAccessWrapper
    {
        private DataRow row;
        private OleDbDataReader dr;
        private DataRowView drv;

        public DataAccessWrapper(DataRowView drv) { this.drv = drv; }
        public DataAccessWrapper(DataRow row) { this.row = row; }
        public DataAccessWrapper(OleDbDataReader dr) { this.dr = dr; }

        public object this[string spaltenName]
        {
            get
            {
                if (dr != null)
                    return dr[spaltenName];

                if (row != null)
                    return row[spaltenName];

                if (drv != null)
                    return drv[spaltenName];

                return DBNull.Value;
            }
        }

        public object this[int spaltenNummer]
        {
            get
            {
                if (dr != null)
                    return dr[spaltenNummer];

                if (row != null)
                    return row[spaltenNummer];

                if (drv != null)
                    return drv[spaltenNummer];

                return DBNull.Value;
            }
        }
    }
}
