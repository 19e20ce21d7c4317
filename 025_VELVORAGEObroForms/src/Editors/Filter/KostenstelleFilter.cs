/*
 * A find filter whose initial input and applied row filter are both the fixed gesperrt condition.
 * Filter input and EndFiltering are delegated to a DefaultFilter.
 */
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using System.Data;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
    public class KostenstelleFilter : IFindFilter
    {
        readonly DefaultFilter filter;
        /// <summary>
        /// Interpolating false gives "[gesperrt] = False", which DataView filter syntax reads as a
        /// boolean literal.
        /// </summary>
        readonly string auswahlFilter = $"[gesperrt] = {false}";

        public string GetFindFilterColumns(string filterText) => null;

        public string GetInitFilterInput() => auswahlFilter;

        public KostenstelleFilter()
        {
            filter = new DefaultFilter();
        }

        public void BeginFiltering(object dataSource)
        {
            filter.BeginFiltering(dataSource);
            ((DataView)dataSource).RowFilter = auswahlFilter;
        }

        public void EndFiltering(object dataSource) => filter.EndFiltering(dataSource);

        public string GetFilterInput(string inputText, object dataSource) => filter.GetFilterInput(inputText, dataSource);
    }
}
