/*
 * Keeps a "Persistent" flag in a column's ExtendedProperties. IsPersistent treats a column without
 * the flag as persistent and a stored non-bool value as not persistent.
 */
using System.Data;

namespace VELVORA.Core.Data.Extensions {
    public static class DataColumnExtension {
        
        private const string PersistentPropertyName = "Persistent";

        public static void SetPersistent(this DataColumn column, bool persistent) {
            column.ExtendedProperties[PersistentPropertyName] = persistent;
        }

        public static bool IsPersistent(this DataColumn column) {
            if(!column.ExtendedProperties.Contains(PersistentPropertyName)) return true;

            return column.ExtendedProperties[PersistentPropertyName] is bool isPersitent && isPersitent;
        }
    }
}
