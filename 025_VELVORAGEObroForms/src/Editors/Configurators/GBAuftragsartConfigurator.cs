/*
 * Sets up a lookup that hides the #FIRMA and GESPERRT columns and narrows its rows with a where
 * clause that is rebuilt each time filtering begins. The clause holds the firm condition taken
 * from the supplied delegate, when a firm is set, and always ends with the condition that gesperrt
 * is 0.
 */
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;
using System;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class GBAuftragsartConfigurator : DefaultLookUpEditConfigurator
    {
        readonly Func<int?> getFirmaId;

        public GBAuftragsartConfigurator(Func<int?> getFirmaId)
        {
            this.getFirmaId = getFirmaId;
            HiddenFields.AddRange(new string[] { "#FIRMA", "GESPERRT" });
            // The clause is built when the filter runs, not here, so a firm id that changes later
            // is still picked up.
            Func<string> where = () =>
            {
                string firmaFilter = GetFirmaFilter();
                if (!string.IsNullOrEmpty(firmaFilter))
                {
                    firmaFilter += " AND ";
                }
                firmaFilter += "(gesperrt = 0)";

                return firmaFilter;
            };

            FindFilter = new WhereFilter(where);
        }

        private string GetFirmaFilter()
        {
            int? firmaId = getFirmaId();
            // A null or -1 id means no firm condition, which leaves only "(gesperrt = 0)". An id
            // of 7 gives "[#Firma]=7 AND (gesperrt = 0)".
            if (!firmaId.HasValue || firmaId.Value == -1)
            {
                return "";
            }
            return $"[#Firma]={firmaId}";
        }
    }
}
