/*
 * Rights group row contract combining data-row and change-notification interfaces; Id is
 * read-only, the text fields writable.
 */
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.DAL.Rechtegruppe.Models
{
    public interface IRechtegruppeItem : IDataRow, INotifyPropertyChanged
    {
        string Name { get; set; }

        int Id { get; }

        string Vorgangszugriff { get; set; }

        string Konfig { get; set; }
    }
}
