/*
 * Describes an observable quick-access row with an owning user id, a name, a priority, a table id
 * and two read-only table names.
 */
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Schnellzugriffe.Models
{
    public interface ISchnellzugriff : IDataRow, INotifyPropertyChanged
    {
        int? BenutzerId { get; set; }

        int ID { get; }

        string Name { get; set; }

        int? Priorität { get; set; }

        int? TableId { get; set; }

        string TableName { get; }

        string TableNameOriginal { get; }
    }
}
