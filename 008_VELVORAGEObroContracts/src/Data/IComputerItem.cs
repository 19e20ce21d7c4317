/*
 * Computer row: a read-only Id, a Name up to 64 characters and a TapiAddress up to 128.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IComputerItem : IDataRow
    {
        int Id { get; }

        [StringLength(64)]
        string Name { get; set; }

        [StringLength(128)]
        string TapiAddress { get; set; }
    }
}
