/*
 * Bemerkungsart row: a read-only Id, a Kurzname up to 4 characters and a Name up to 50, plus a
 * non-nullable Farbe and Gesperrt.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IBemerkungsartItem : IDataRow
    {
        int Id { get; }

        [StringLength(4)]
        string Kurzname { get; set; }

        [StringLength(50)]
        string Name { get; set; }

        int Farbe { get; set; }

        bool Gesperrt { get; set; }

    }
}
