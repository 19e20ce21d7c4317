/*
 * Exposes a log entry as read-only, possibly empty date and user id, plus its text.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;


namespace VELVORA.GEObüro.Contracts.Data
{
    public interface ILogItem : IDataRow, INotifyPropertyChanged
    {
        DateTime? Datum { get; }

        int? BenutzerId { get; }

        string Text { get; }
    }
}
