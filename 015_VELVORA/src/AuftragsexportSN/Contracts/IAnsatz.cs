/*
 * One selectable Ansatz row of an Auftrag: it exposes its IDs, its name and an Übernahmegebühren
 * automatik flag.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IAnsatz : IDataRow, INotifyPropertyChanged
    {
        bool Selected { get; set; }
        int AnsatzId { get; }
        int AuftragId { get; }
        string Ansatzname { get; }
        bool ÜbernahmegebührenAutomatikExists { get; }
    }
}
