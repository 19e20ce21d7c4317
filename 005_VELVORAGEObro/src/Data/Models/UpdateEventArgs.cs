/*
 * Event data that carries an old ID, a new ID and a foreign-key column name. All three values are
 * fixed when the object is constructed.
 */
using System;

namespace VELVORA.GEObüro.Data.Models
{
    public class UpdateEventArgs : EventArgs
    {
        public int OldId { get; private set; }
        public int NewId { get; private set; }
        public string FkColumnName { get; private set; }
        public UpdateEventArgs(int oldId, int newId, string fkColumnName)
        {
            OldId = oldId;
            NewId = newId;
            FkColumnName = fkColumnName;
        }
    }
}
