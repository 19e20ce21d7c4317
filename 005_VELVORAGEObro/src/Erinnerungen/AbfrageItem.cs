/*
 * Plain settings record for one named query: its name, plus flags for opening it at application
 * start, opening it when data exists, and notifying when data exists.
 */
using System;
using System.ComponentModel;
using System.Data;
using PropertyChanged;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Erinnerungen
{
    public class AbfrageItem : IDataRow, INotifyPropertyChanged, IAbfrageItem
    {
        public bool OpenDuringApplicationStart { get; set; }
        public bool OpenIfDataExist { get; set; }
        public string Name { get; set; }
        public bool NotifyIfDataExist { get; set; }

        public DataRow Row => throw new NotImplementedException();

        public event PropertyChangedEventHandler PropertyChanged;

        public void ExceptionHandler(Exception ex, string memberName = null)
        {
            throw new NotImplementedException();
        }
    }
}
