/*
 * DokumentBemerkung row with a read-only Id and a Name up to 500 characters.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IDokumentBemerkungItem : IDataRow
    {
        int Id { get; }

        [StringLength(500)]
        string Name { get; set; }
    }
}
