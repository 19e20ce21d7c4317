/*
 * A find filter that leaves the filtering work to a DefaultFilter. Its only own contribution is
 * "[Aktiv]=true" as the initial filter input, and it supplies no find-filter columns.
 */
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
    public class FirmaFilter: IFindFilter
    {
        readonly DefaultFilter filter;

        public FirmaFilter()
        {
            filter = new DefaultFilter();
        }

        public string GetFindFilterColumns(string filterText) => null;

        private string GetFirmaFilter() => "[Aktiv]=true";

        public void BeginFiltering(object dataSource) => filter.BeginFiltering(dataSource);

        public void EndFiltering(object dataSource) => filter.EndFiltering(dataSource);

        public string GetFilterInput(string inputText, object dataSource) => filter.GetFilterInput(inputText, dataSource);

        public string GetInitFilterInput() => GetFirmaFilter();
    }
}
