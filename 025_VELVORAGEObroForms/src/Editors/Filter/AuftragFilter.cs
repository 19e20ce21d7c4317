/*
 * Restricts Auftrag rows by the user's Auftragsrecht, the selected firm and the archive state.
 * BeginFiltering first lets the DefaultFilter prepare the view, then combines the view's row
 * filter with the condition from GetAuftragFilter. EndFiltering and GetFilterInput only delegate
 * to the DefaultFilter. The condition comes from the rights level: department members, own
 * records, or otherwise the firm. When ShowArchivierte is false, "[archiviert] = 0" is added.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.GEObüro.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
    public class AuftragFilter : IFindFilter
    {
        readonly DefaultFilter defaultFilter;
        readonly IFirmaSelection firmaSelection;
        /// <summary>
        /// These delegates are called during each filtering pass, so the current rights, employee
        /// ids and settings are read then, not at construction.
        /// </summary>
        readonly Func<bool> getInTagebuchAuchFremdfirmenAllowed;
        readonly Func<Auftragsrecht> getAuftragsrecht;
        readonly Func<int> getMitarbeiterId;
        readonly Func<string> getAbteilungMitarbeiterId;

        /// <summary>
        /// In Tagebuch mode, with outside firms allowed, the firm condition is dropped for rights
        /// other than department or own records.
        /// </summary>
        public bool IsTagebuch { get; set; }
        /// <summary>
        /// Defaults to true, so archived rows are shown unless a caller switches this off.
        /// </summary>
        public bool ShowArchivierte { get; set; } = true;

        public AuftragFilter(IFirmaSelection firmaSelection, Func<bool> getInTagebuchAuchFremdfirmenAllowed, Func<Auftragsrecht> getAuftragsrecht, Func<int> getMitarbeiterId, Func<string> getAbteilungMitarbeiterId)
        {
            defaultFilter = new DefaultFilter();
            this.firmaSelection = firmaSelection;
            this.getInTagebuchAuchFremdfirmenAllowed = getInTagebuchAuchFremdfirmenAllowed;
            this.getAuftragsrecht = getAuftragsrecht;
            this.getMitarbeiterId = getMitarbeiterId;
            this.getAbteilungMitarbeiterId = getAbteilungMitarbeiterId;
        }

        public string GetFindFilterColumns(string filterText) => null;

        private string GetAuftragFilter()
        {
            string filterByAuftragsrecht = GetFilterByAuftragsrecht();

            string result = HideArchivierteAufträge(filterByAuftragsrecht);

            return result;
        }

        private string HideArchivierteAufträge(string filterByAuftragsrecht)
        {
            // For example, "[#Firma]=3" becomes "[#Firma]=3 AND [archiviert] = 0". An empty or
            // null condition becomes just "[archiviert] = 0".
            if(ShowArchivierte is false)
            {
                if (filterByAuftragsrecht != null && filterByAuftragsrecht.Length > 0)
                {
                    filterByAuftragsrecht += " AND ";
                }
                filterByAuftragsrecht += "[archiviert] = 0";
            }

            return filterByAuftragsrecht;
        }

        private string GetFilterByAuftragsrecht()
        {
            Auftragsrecht auftragsrecht = getAuftragsrecht();
            string result;
            switch (auftragsrecht)
            {
                case Auftragsrecht.EigeneAbteilung:
                    // The delegate's string is inserted as it stands. "4,9" gives
                    // "[#Mitarbeiter#verantwortlich] in (4,9)".
                    result = "[#Mitarbeiter#verantwortlich] in (" + getAbteilungMitarbeiterId() + ")";
                    break;
                case Auftragsrecht.EigeneAufträge:
                    result = string.Format("[#Mitarbeiter#verantwortlich]={0}", getMitarbeiterId());
                    break;
                default:
                    // The permission delegate is called only when IsTagebuch is true.
                    result = (IsTagebuch && getInTagebuchAuchFremdfirmenAllowed()) ? string.Empty : GetFirmaFilter();
                    break;
            }

            return result;
        }

        private string GetFirmaFilter()
        {
            // No firm, or a negative id such as -1, means no condition. An id of 3 gives
            // "[#Firma]=3".
            if (!firmaSelection.FirmaId.HasValue || firmaSelection.FirmaId < 0)
            {
                return string.Empty;
            }
            return string.Format("[#Firma]={0}", firmaSelection.FirmaId);
        }

        public void BeginFiltering(object dataSource)
        {
            defaultFilter.BeginFiltering(dataSource);
            // The builder starts from the row filter that is on the view after
            // DefaultFilter.BeginFiltering, and the Auftrag condition is joined to it with AND.
            ConditionBuilder cb = new ConditionBuilder(((System.Data.DataView)dataSource).RowFilter);
            cb.AddBedingung(GetAuftragFilter());
            ((System.Data.DataView)dataSource).RowFilter = cb.ToConditionWithAND();
        }

        public void EndFiltering(object dataSource) => defaultFilter.EndFiltering(dataSource);

        public string GetInitFilterInput() => null;

        public string GetFilterInput(string inputText, object dataSource) => defaultFilter.GetFilterInput(inputText, dataSource);
    }
}
