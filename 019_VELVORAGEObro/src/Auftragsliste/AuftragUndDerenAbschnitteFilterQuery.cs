/*
 * Builds a SQL where fragment that matches the filtered orders and also their sections (rows with
 * Abschnitt set) whose main order passes the same filter. Each constructor stores two text
 * factories, one for the order-ID test and one for the main-order test. GetWhere calls both
 * factories and joins their results into one condition.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragUndDerenAbschnitteFilterQuery : IQueryWhere
    {
        private readonly Func<string> getAuftragsFilterText;
        private Func<string> getHauptauftragFilterText;

        public AuftragUndDerenAbschnitteFilterQuery()
        {
            // The combobox is read from the main form only when GetWhere first runs, not when the
            // query is constructed.
            var auftragFilter = new Lazy<IAuftragFilter>(() => GEObüroMain.gbform.AuftragFilterCombobox);
            this.getAuftragsFilterText = () => auftragFilter.Value.GetAuftragFilterExpression("GBAuftrag.ID", true, false);
            this.getHauptauftragFilterText = () => auftragFilter.Value.GetAuftragFilterExpression("GBAuftrag.#Auftrag#Hauptauftrag", true, false);
        }

        public AuftragUndDerenAbschnitteFilterQuery(int[] auftragsIds)
        {
            // For example, {3, 7} becomes "3,7", which gives "GBAuftrag.ID IN(3,7)".
            var auftragsIdsText = string.Join(",", auftragsIds);
            this.getAuftragsFilterText = () => "GBAuftrag.ID IN(" + auftragsIdsText + ")";
            this.getHauptauftragFilterText = () => "GBAuftrag.#Auftrag#Hauptauftrag IN (" + auftragsIdsText + ")";
        }

        public string GetWhere()
        {
            var auftragsIdsText = this.getAuftragsFilterText();
            var hauptauftragsIdsText = this.getHauptauftragFilterText();
            
            // SQL AND binds tighter than OR, so this means ID filter OR (Abschnitt not null AND
            // main-order filter). The outer parentheses keep the fragment intact when callers
            // append it after "and".
            return "(" + auftragsIdsText + " or GBAuftrag.Abschnitt is not null and " + hauptauftragsIdsText + ")";
        }
    }
}
