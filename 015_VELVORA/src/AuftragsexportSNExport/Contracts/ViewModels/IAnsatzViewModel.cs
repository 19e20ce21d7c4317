/*
 * Holds the chosen order id and exposes its cost items, which InitAnsätze fills.
 */
using VELVORA.AuftragsexportSN.Contracts;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.AuftragsexportSNExport.Contracts.ViewModels
{
    public interface IAnsatzViewModel : INotifyPropertyChanged
    {
        int? SelectedAuftragId { get; set; }
        IEnumerable<IAnsatz> Ansätze { get; }

        void InitAnsätze();
    }
}
