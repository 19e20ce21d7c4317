/*
 * Wraps a DataRow with a read-only Id and a Name that is written to the row, and announced via
 * OnPropertyChanged, only when it differs ordinally from the current value.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
    public class FunktionItem : DataRowItem, IFunktionItem
    {
        public int Id
        {
            get { return GetValue<int>("ID"); }
        }
        public string Name
        {
            get { return GetValue<string>("Name"); }
            set
            {
                if (String.Equals(Name, value, StringComparison.Ordinal)) { return; }
                SetValue("Name", value);
                OnPropertyChanged("Name");
            }
        }

        public FunktionItem(DataRow row)
            : base(row)
        {
        }
    }
}
