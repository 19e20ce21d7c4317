using System.Collections.Generic;
using Autofac.Features.Indexed;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DokumentAuswahl
{
    /// <summary>
    /// Shows the document choice of an order with the given documents ticked. Returns all offered
    /// documents with their ticks; a cancelled choice ends in an OperationCanceledException.
    /// </summary>
    public class DokumentAuswahlService : IDokumentAuswahlService
    {
        private readonly IIndex<ViewTypes, IView> views;

        public DokumentAuswahlService(IIndex<ViewTypes, IView> views)
        {
            this.views = views;
        }

        public IList<IDokumentAuswahlItem> Show(int auftragId, int[] previouslySelectedDokumentIds, string[] filter)
        {
            var view = views[ViewTypes.DokumentAuswahl];
            var controller = (IDokumentAuswahlController)view.Controller;
            controller.LoadDokumenteForAuftrag(auftragId, filter);
            controller.SetSelected(previouslySelectedDokumentIds);
            view.Show();
            return controller.Items;
        }
    }
}
