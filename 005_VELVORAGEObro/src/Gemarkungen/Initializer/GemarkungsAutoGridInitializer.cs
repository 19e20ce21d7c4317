/*
 * Prepares an AutoGridColumnInitializer for the Gemarkung address grid and then loads its data. It
 * registers a named Autofac entry so that a request for the ILoaderQuery named "GBAdresse"
 * resolves the one named "GBAdresse#Gemarkung". It then narrows the address type lookup and only
 * after that calls LoadData.
 */
using Autofac;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.XtraGrid;
using System.Data;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    internal class GemarkungsAutoGridInitializer
    {
        readonly AutoGridColumnInitializer autoGridColumnInitializer1;

        public GemarkungsAutoGridInitializer(
            AutoGridColumnInitializer autoGridColumnInitializer1
            )
        {
            this.autoGridColumnInitializer1 = autoGridColumnInitializer1;

            autoGridColumnInitializer1.AutoGridColumnManager.ContainerBuilder.Register(c => c.ResolveNamed<ILoaderQuery>("GBAdresse#Gemarkung"))
                .Named<ILoaderQuery>("GBAdresse");

            SetRepositoryAdresstypFilter();

            this.autoGridColumnInitializer1.LoadData();
        }

        private void SetRepositoryAdresstypFilter()
        {
            // The GBAdresstyp loader's DataSource is cast to DataTable. Its default view keeps
            // only rows with a negative Sortierung, largest first: from the values -1, -3 and 2,
            // the view shows -1 and then -3.
            var repository = (DataTable)autoGridColumnInitializer1.AutoGridColumnManager.RepositoryItemAdapter
                .GetLoader("GBAdresstyp")
                .DataSource;
            repository.DefaultView.RowFilter = "Sortierung<0";
            repository.DefaultView.Sort = "Sortierung DESC";
        }
    }
}
