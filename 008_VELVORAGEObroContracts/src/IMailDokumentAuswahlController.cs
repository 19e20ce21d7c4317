/*
 * Contract for picking documents: SetSelected takes document ids, and Items holds the bindable
 * IDokumentAnhang entries.
 */
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Contracts
{
    public interface IMailDokumentAuswahlController : IDataRowItemController<int>
    {
        void SetSelected(IEnumerable<int> dokumentIds);
        BindingList<IDokumentAnhang> Items { get; }
    }
}
