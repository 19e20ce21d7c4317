/*
 * Select query filtered by an optional AuftragId and a Filter string array.
 */
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IDokumentAuswahlQuery : ISelectQuery
    {
        int? AuftragId { get; set; }

        string[] Filter { get; set; }
    }
}
