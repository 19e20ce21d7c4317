/*
 * Wraps one dashboard record made of a name, an XML payload stored in the Daten column, and a
 * Guid. Each property goes through GetValue and SetValue, which use the DataRow while it is live
 * and an in-memory dictionary otherwise. Assign later copies the buffered values onto another
 * dashboard's row and adopts that row.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class Dashboard : IDashboard, ICloneable
    {
        public int ID {
            // Yields -1 when the stored value is not an int, for example DBNull on a fresh row or
            // no entry at all on an unsaved dashboard.
            get { return (GetValue("ID") as int?).GetValueOrDefault(-1); }
        }
        public string Name 
        {
            get { return GetValue("Name") as string; }
            set { SetValue("Name", value); }
        }
        public string Xml
        {
            get { return GetValue("Daten") as string; }
            set { SetValue("Daten", value); }
        }
        public Guid Guid {
            get { return (Guid)GetValue("Guid"); }
            private set { SetValue("Guid", value); }
        }
        DataRow Row {
            get;
            set;
        }
        readonly Dictionary<string, object> nameValueDict = new Dictionary<string, object>();

        public Dashboard(DataRow row)
        {
            Row = row;
        }
        
        public Dashboard(string name, string xmlDaten, Guid guid)
        {
            Name = name;
            Xml = xmlDaten;
            Guid = guid;
        }

        public void Delete()
        {
            // Deleting an Added row detaches it, so afterwards IsPersistent is false and reads
            // fall back to the dictionary.
            if (IsPersistent())
                Row.Delete();
        }

        public bool IsPersistent()
        {
            return Row != null && Row.RowState != DataRowState.Deleted && Row.RowState != DataRowState.Detached;
        }

        public void Assign(IDashboard dashboard)
        {
            // The argument must be a Dashboard; any other IDashboard implementation makes this
            // cast throw.
            DataRow row = ((Dashboard)dashboard).Row;
            foreach (var item in nameValueDict.Keys)
            {
                SetRowValue(row, item, nameValueDict[item]);

            }
            AssignPersistenceFrom((Dashboard)dashboard);
        }

        public void AssignPersistenceFrom(Dashboard dashboard)
        {
            Row = dashboard.Row;
        }

        void SetValue(string name, object value)
        {
            if (IsPersistent())
                SetRowValue(Row, name, value);
            else
                nameValueDict[name] = value;
        }

        private void SetRowValue(DataRow row, string name, object value)
        {
            row[name] = value;
        }

        object GetValue(string name)
        {
            if (IsPersistent())
                return Row[name];

            object value = null;
            nameValueDict.TryGetValue(name, out value);
            return value;
        }

        public object Clone()
        {
            if (!IsPersistent())
            {
                return new Dashboard(Name, Xml, Guid);
            }
            else
            {
                // A persistent clone shares the same DataRow, so edits made through either object
                // change the same row.
                return new Dashboard(Row);
            }
        }
    }
}
