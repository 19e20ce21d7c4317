/*
 * Auslagenart row: a read-only Id, a one-character Kurzname and a Name up to 50 characters.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IAuslagenartItem : IDataRow
    {
        int Id { get; }

        [StringLength(1)]
        string Kurzname { get; set; }

        [StringLength(50)]
        string Name { get; set; }
    }
}
