using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VELVORA.Core.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DokumentAuswahl.DAL;

namespace VELVORA.GEObüro.DokumentAuswahl
{
    /// <summary>
    /// Lists the documents of an order and marks which of them are chosen.
    /// </summary>
    public class DokumentAuswahlController
        : ItemController<DokumentAuswahlItem, IDokumentAuswahlItem, int>,
          IDokumentAuswahlController
    {
        private readonly IDokumentAuswahlQuery query;

        public DokumentAuswahlController(IDokumentAuswahlRepository repository, IDokumentAuswahlQuery query)
            : base(repository)
        {
            this.query = query;
        }

        /// <summary>
        /// The filter names the document types (file extensions) to offer; null offers all.
        /// </summary>
        public void LoadDokumenteForAuftrag(int auftragId, string[] filter)
        {
            query.AuftragId = auftragId;
            query.Filter = filter;
            Load(auftragId);
        }

        /// <summary>
        /// Replaces the whole selection: documents not named are deselected.
        /// </summary>
        public void SetSelected(IEnumerable<int> dokumentIds)
        {
            foreach (var item in Items)
            {
                item.Selected = dokumentIds.Contains(item.DokumentId);
            }
        }

        BindingList<IDokumentAuswahlItem> IDokumentAuswahlController.Items => Items;
    }
}
