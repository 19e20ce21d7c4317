/*
 * Adresstyp row: a read-only Id, a Kurzname up to 2 characters and a Name up to 20, plus
 * Sortierung, an optional Farbe and Gesperrt.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IAdresstypItem : IDataRow
    {
        int Id { get; }

        [StringLength(2)]
        string Kurzname { get; set; }

        [StringLength(20)]
        string Name { get; set; }

        int Sortierung { get; set; }

        int? Farbe { get; set; }

        bool Gesperrt { get; set; }
    }
}
