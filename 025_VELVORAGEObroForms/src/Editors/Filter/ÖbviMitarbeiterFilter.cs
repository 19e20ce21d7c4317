/*
 * A find filter that limits rows to those whose Kurzname starts with "Ö" and, when a firm is
 * selected, to that firm. The condition is rebuilt from the firm selection every time it is read.
 * It is used both as the initial filter input and as the view's row filter, replacing whatever the
 * DefaultFilter left there.
 */
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.GEObüro.Contracts.Data;
using System.Data;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
    public class ÖbviMitarbeiterFilter : IFindFilter
    {
        readonly DefaultFilter filter;
        readonly IFirmaSelection firmaSelection;
        public string AuswahlFilter
        {
            get
            {
                string filter = "[Kurzname] like 'Ö%'";
                int? firmaId = firmaSelection.FirmaId;
                // This is a lifted comparison, so a null, zero or negative id skips the firm part.
                // An id of 5 yields "[Kurzname] like 'Ö%' AND [#Firma] = 5".
                if (firmaId > 0)
                {
                    filter += string.Format(" AND [#Firma] = {0}", firmaId);
                }
                return filter;
            }
        }

        public ÖbviMitarbeiterFilter(IFirmaSelection firmaSelection)
        {
            this.firmaSelection = firmaSelection;
            filter = new DefaultFilter();
        }

        public string GetFindFilterColumns(string filterText) => null;

        public string GetInitFilterInput() => AuswahlFilter;

        public void BeginFiltering(object dataSource)
        {
            filter.BeginFiltering(dataSource);
            ((DataView)dataSource).RowFilter = AuswahlFilter;
        }

        public void EndFiltering(object dataSource) => filter.EndFiltering(dataSource);

        public string GetFilterInput(string inputText, object dataSource) => filter.GetFilterInput(inputText, dataSource);
    }
}
