/*
 * Holds the selected order, its export model and summary text, and exposes its addresses, parcel
 * entries and cost items for display.
 */
using VELVORA.AuftragsexportSN.Contracts;
using PortalSNExport.Model.PortalSn;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.AuftragsexportSNExport.Contracts.ViewModels
{
    public interface IAuftragViewModel : INotifyPropertyChanged
    {
        IAuftrag SelectedAuftrag { get; set; }
        auftragType Auftrag { get; set; }
        string Zusammenfassung { get; set; }
        IEnumerable<IAdresse> Adressen { get; }
        IEnumerable<IAuftragGemarkung> AuftragGemarkungen { get; }
        IEnumerable<IAnsatz> Ansätze { get; }

        /// <summary>
        /// Takes no arguments, so it works from the selected order and properties already held by
        /// the view model.
        /// </summary>
        void InitZusammenfassung();
    }
}
