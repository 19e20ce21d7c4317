/*
 * Lists the attachment documents of one print job for mail selection and lets the caller mark
 * which of them are chosen.
 */
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.BL.Controller;

public class MailDokumentAuswahlController
    : ItemController<DokumentAnhang, IDokumentAnhang, int>,
        IMailDokumentAuswahlController
{
    private readonly IDokumentAnhängeQuery query;

    public MailDokumentAuswahlController(
        IDokumentAnhängeRepository dokumentAnhängeRepository,
        IDokumentAnhängeQuery query
    )
        : base(dokumentAnhängeRepository)
    {
        this.query = query;
    }

    protected override void OnLoading()
    {
        // Sets the print job on the query before the base class loads, so loading uses this
        // controller's Id.
        query.PrintjobId = Id;
        base.OnLoading();
    }

    public void SetSelected(IEnumerable<int> dokumentIds)
    {
        foreach (var item in Items)
        {
            // Each item is set or cleared, so IDs missing from dokumentIds deselect earlier
            // choices.
            item.Selected = dokumentIds.Contains(item.DokumentId);
        }
    }

    System.ComponentModel.BindingList<IDokumentAnhang> IMailDokumentAuswahlController.Items =>
        Items;
}
