/*
 * Blz row keyed by a settable Id captioned Blz, with a Name up to 27 characters, a Bic up to 11
 * and a Veraltet flag.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IBlzItem : IDataRow
    {
        [DisplayName("Blz")]
        int Id { get; set; }

        [StringLength(27)]
        string Name { get; set; }

        [StringLength(11)]
        string Bic { get; set; }

        bool Veraltet { get; set; }
    }
}
