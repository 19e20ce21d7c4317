/*
 * Row item with a read-only Id and a Name limited to 50 characters.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IAbteilungItem : IDataRow
    {
        int Id { get; }

        [StringLength(50)]
        string Name { get; set; }
    }
}
