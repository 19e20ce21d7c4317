/*
 * Invoice filter that hands typed search to a DefaultFilter. GetFilter returns a condition only
 * for OffeneRechnungenFilter, selecting rows without [ENDE] whose #Vorgangsart is not 5. Alle and
 * any other value yield an empty string.
 */
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Forms.Editors
{
    public class RechnungFilter : IFindFilter
    {
        private readonly VELVORA.Core.Forms.Editors.Filter.DefaultFilter filter;

        public bool NurKontenMitKontotyp { get; set; }
        public RechnungFilterTyp FilterTyp { get; set; }

        public string GetFindFilterColumns(string filterText)
        {
            return null;
        }

        public string GetInitFilterInput()
        {
            return null;
        }

        public RechnungFilter()
        {
            filter = new VELVORA.Core.Forms.Editors.Filter.DefaultFilter();
        }

        #region IFindFilter Members

        public void BeginFiltering(object dataSource)
        {
            filter.BeginFiltering(dataSource);
        }

        public void EndFiltering(object dataSource)
        {
            filter.EndFiltering(dataSource);
        }

        public string GetFilterInput(string inputText, object dataSource)
        {
            return inputText;
        }

        public bool CustomFilter(string inputText, object dataSource)
        {
            return filter.CustomFilter(inputText, dataSource);
        }
        #endregion


        public string GetFilter()
        {
            // Every case except OffeneRechnungenFilter falls through to the empty result.
            switch (FilterTyp)
            {
                case RechnungFilterTyp.Alle:
                    break;
                case RechnungFilterTyp.OffeneRechnungenFilter:
                    return "[ENDE] IS NULL and [#Vorgangsart] <> 5";
            }
            return string.Empty;
        }
    }
}
