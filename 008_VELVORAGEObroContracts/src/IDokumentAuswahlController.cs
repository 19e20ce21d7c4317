/*
 * Document picker controller: loads an order's documents restricted by filter strings, marks the
 * given document ids as selected, and exposes the items as a bindable list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Contracts
{
    public interface IDokumentAuswahlController: IControllerBase, IDataRowItemController<int>, IDefaultController
    {
        void LoadDokumenteForAuftrag(int auftragId, string[] filter);
        void SetSelected(IEnumerable<int> dokumentIds);

        BindingList<IDokumentAuswahlItem> Items { get; }
    }
}
