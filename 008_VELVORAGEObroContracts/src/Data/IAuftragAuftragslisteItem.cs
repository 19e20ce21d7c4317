/*
 * Link row that pairs an Auftragsliste id with an Auftrag id captioned Auftrag.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IAuftragAuftragslisteItem : IDataRow
    {
        int AuftragslisteId { get; set; }

        [DisplayName("Auftrag")]
        int AuftragId { get; set; }
    }
}
