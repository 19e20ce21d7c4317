/*
 * Account filter that hands typed search to a DefaultFilter over Kontonummer and Kontoname. Its
 * initial filter input hides blocked accounts. GetFilter builds a separate account condition from
 * FilterTyp, KontoTyp, NurKontenMitKontotyp and GesperrteKontenAnzeigen, with type alternatives
 * ORed and then ANDed with the blocked-account check.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Forms.Editors
{
    public class KontoFilter : IFindFilter
    {
        private const string auswahlFilter = "[gesperrt] = False";
        private readonly VELVORA.Core.Forms.Editors.Filter.DefaultFilter filter;

        public bool NurKontenMitKontotyp { get; set; }
        public KontoFilterTyp FilterTyp { get; set; }

        public bool GesperrteKontenAnzeigen { get; set;}

        public string GetFindFilterColumns(string filterText)
        {
            return "Kontonummer;Kontoname";
        }

        public string GetInitFilterInput()
        {
            return auswahlFilter;
        }

        /// <summary>
        /// Used only by the TypeFilter case; it defaults to Bank.
        /// </summary>
        public KontoTyp KontoTyp { get; set; } = KontoTyp.Bank;

        public KontoFilter()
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


        /// <summary>
        /// Example: with NichtBank, NurKontenMitKontotyp false and blocked accounts hidden,
        /// "[#Kontotyp] &lt;&gt; Bank" ORed with "[#Kontotyp] IS NULL" is ANDed with "[gesperrt] =
        /// False". With Alle, no type condition is added.
        /// </summary>
        public string GetFilter()
        {
            Core.Data.ConditionBuilder conjunction = new Core.Data.ConditionBuilder(null);
            Core.Data.ConditionBuilder disjunction = new Core.Data.ConditionBuilder(null);
            switch (FilterTyp)
            {
                case KontoFilterTyp.ErlösOderAufwand:
                    disjunction.AddBedingung(string.Format("[#Kontotyp] IN ({0}, {1})", (int)KontoTyp.Erlöskonto, (int)KontoTyp.Kostenkonto));
                    break;
                case KontoFilterTyp.NichtBank:
                    disjunction.AddBedingung(string.Format("[#Kontotyp] <> {0}", (int)KontoTyp.Bank));
                    break;
                case KontoFilterTyp.TypeFilter:
                    disjunction.AddBedingung(string.Format("[#Kontotyp] = {0}", (int)KontoTyp));
                    break;
                case KontoFilterTyp.Alle:
                    break;
                default:
                    break;
            }
            // For any filter type except Alle, accounts without a type also pass unless
            // NurKontenMitKontotyp is set.
            if (FilterTyp != KontoFilterTyp.Alle && !this.NurKontenMitKontotyp)
            {
                disjunction.AddBedingung("[#Kontotyp] IS NULL");
            }
            conjunction.AddBedingung(disjunction.ToConditionWithOR(true));
            if (!this.GesperrteKontenAnzeigen)
            {
                conjunction.AddBedingung(auswahlFilter);
            }
            return conjunction.ToConditionWithAND();
        }
    }
}
