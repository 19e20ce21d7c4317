/*
 * Controller for picking documents to attach: SetSelected takes document ids, and Items exposes a
 * BindingList of document attachments.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts.Data;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.GEObüro.Contracts
{
    public interface IMailDokumentAuswahlController : IDataRowItemController<int>
    {
        void SetSelected(IEnumerable<int> dokumentIds);

        BindingList<IDokumentAnhang> Items { get; }
    }
}
