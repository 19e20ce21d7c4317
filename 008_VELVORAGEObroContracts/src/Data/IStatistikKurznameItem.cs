using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    /// <summary>
    /// Maps a row of one of the statistics tables to a short name of at most 8 characters.
    /// </summary>
    public interface IStatistikKurznameItem : IDataRow, INotifyPropertyChanged
    {
        /// <summary>
        /// selected table in combobox
        /// </summary>
        [DisplayName("Art")]
        StatistikTabellen? Tabelle { get; set; }

        /// <summary>
        /// selected id in combobox
        /// </summary>
        [DisplayName("Name")]
        int Id { get; set; }

        /// <summary>
        /// individual shortname
        /// </summary> 
        [StringLength(8)]
        [DisplayName("Kurzname für Statistik")]
        string StatistikKurzname { get; set; }



    }
}
