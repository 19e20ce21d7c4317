/*
 * A read-only view of one DataRow. It exposes Id, Name and a flag read from the "Euro" column, and
 * has no setters, so nothing is written back through it.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.GEObüro.Data.Models
{
    class LeistungsVerzeichnis : DataRowItem
    {
        public int Id
        {
            get { return GetValue<int>(); }
        }

        public string Name
        {
            get { return GetValue<string>(); }
        }

        public bool IsEuro
        {
            get { return GetValue<bool>("Euro"); }
        }

        public LeistungsVerzeichnis(DataRow dataRow) :
            base(dataRow)
        {
        }
    }
}
