/*
 * A find filter that fixes both the initial filter input and the view's row filter to rows whose
 * #Mitarbeitergruppe is not 1 and that are not archived. Filter input and EndFiltering are
 * delegated to a DefaultFilter.
 */
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using System.Data;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
    public class VerantwortlicheMitarbeiterFilter: IFindFilter
    {
        readonly DefaultFilter filter;
        readonly string auswahlFilter = "[#Mitarbeitergruppe]<>1 AND [archiviert] = False";

        public string GetFindFilterColumns(string filterText) => null;

        public string GetInitFilterInput() => auswahlFilter;

        public VerantwortlicheMitarbeiterFilter()
        {
            filter = new DefaultFilter();
        }

        public void BeginFiltering(object dataSource)
        {
            // After DefaultFilter has prepared the view, its row filter is replaced by the fixed
            // condition rather than combined with it.
            filter.BeginFiltering(dataSource);
            ((DataView)dataSource).RowFilter = auswahlFilter;
        }

        public void EndFiltering(object dataSource) => filter.EndFiltering(dataSource);

        public string GetFilterInput(string inputText, object dataSource) => filter.GetFilterInput(inputText, dataSource);
    }
}
