/*
 * Handles the incidental costs of Nebenkostenart 2 on top of NebenkostenBerechnung. The static
 * GesamtÜbernahmeBetrag adds up the amounts of lines created in phase 2.
 * GetNeededÜbernahmeNebenkostenGuids returns one article GUID for each cost kind that
 * FilterNebenkosten reports under this type.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    /// <summary>
    /// Artikelgruppe Erlöse/Auslagen Gebühren, 19% 
    /// </summary>
    /// <remarks>Artikel Ids (Standardartikel): 17, 18, 237, 238</remarks>
    public class ÜbernahmeGebührenNebenkostenBerechnung : NebenkostenBerechnung
    {
        public new const int NebenkostenartId = 2;

        /// <summary>
        /// Static, so one total is shared by all instances. 'new' hides the base member, so code
        /// that reaches it through the base type reads a different value.
        /// </summary>
        [XmlIgnore]
        public new static decimal GesamtÜbernahmeBetrag { get; set; }

        public override string Filter { get { return GetFilterEqualsNebenkostenArtId(NebenkostenartId); } }

        /// <summary>
        /// The line counts as empty whenever BerechnungsInfo turns off billing Übernahmegebühren
        /// from incidental costs, whatever the base check says.
        /// </summary>
        protected override bool isEmpty() => !AbrechnungsartBerechnung.BerechnungsInfo.ÜbernahmegebührenFromNebenkostenAbrechnen || base.isEmpty();
        public override bool IsNeeded => true;

        protected override NebenkostenBerechnung CreateNebenkostenBerechnung(DataRow row, string colName)
        {
            var rvBer = base.CreateNebenkostenBerechnung(row, colName);
  
            // Only lines created in phase 2 add to the shared total.
            if (AbrechnungsartBerechnung.Phase == 2)// NOTE: In Phase 2 eine NebenkostenBerechnung hinzugefügt wurde, kann CreateNebenkostenBerechnung aufgerufen werden ohne Phase 1
            {
                GesamtÜbernahmeBetrag += rvBer.Betrag;
            }

            return rvBer;
        }
        
        public static string[] GetNeededÜbernahmeNebenkostenGuids()
        {
            bool borto, telefon, fax, fahrt;
            FilterNebenkosten(string.Format("[#nebenkostenart]={0}", NebenkostenartId), out borto, 
                    out telefon, out fax, out fahrt);
            
            List<string> ids = new List<string>();
            // The same four GUID strings appear in ÜbernahmeGebührenNebenkostenFinder and must be
            // kept in step with it.
            if (fahrt)
                ids.Add("9fdd9b73-7618-401b-94c8-1f688a6b1c23");
            if (fax)
                ids.Add("1c697bbb-075f-4fea-bdc9-feb09d8ca246");
            if (telefon)
                ids.Add("8357e485-7dc9-4384-a83a-1c8358441842");
            if (borto)
                ids.Add("e037250b-b47c-41fa-86e3-99524e4da863");

            return ids.ToArray();
        }
    }
}
