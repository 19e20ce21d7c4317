/*
 * Ancillary-cost calculation for document fees, restricted by its filter to Nebenkostenart 1. It
 * counts as empty unless the billing info enables charging these fees from ancillary costs. In
 * phase 2, each child calculation created adds its Betrag to the static GesamtUnterlagenBetrag,
 * which all instances share. GetNeededUnterlagenNebenkostenGuids asks which fee variants occur and
 * returns one GUID for each variant found, in a fixed order.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    public class UnterlagenGebührenNebenkostenBerechnung : NebenkostenBerechnung
    {
        /// <summary>
        /// Nebenkostenart ID used both by Filter and by GetNeededUnterlagenNebenkostenGuids.
        /// </summary>
        public const int NebenkostenartId = 1;

        [XmlIgnore]
        public static decimal GesamtUnterlagenBetrag { get; set; }

        public override string Filter
        {
            get
            {
                return GetFilterEqualsNebenkostenArtId(UnterlagenGebührenNebenkostenBerechnung.NebenkostenartId);
            }
        }

        protected override bool isEmpty()
        {
            return !BerechnungsInfo.UnterlagengebührFromNebenkostenAbrechnen || base.isEmpty();
        }

        public override bool IsNeeded => true;

        protected override NebenkostenBerechnung CreateNebenkostenBerechnung(DataRow row, string colName)
        {
            NebenkostenBerechnung res = base.CreateNebenkostenBerechnung(row, colName);
            if (AbrechnungsartBerechnung.Phase == 2)
                GesamtUnterlagenBetrag += res.Betrag;
            return res;
        }

        public static string[] GetNeededUnterlagenNebenkostenGuids()
        {
            bool erlose = false;
            bool erloseums = false;
            bool auslagen = false;
            bool auslagenums = false;
            // FilterNebenkosten reports through four out flags which variants exist for this type.
            // Each set flag adds one GUID, so the result holds zero to four entries.
            NebenkostenBerechnung.FilterNebenkosten(string.Format("[#nebenkostenart]={0}", UnterlagenGebührenNebenkostenBerechnung.NebenkostenartId), out erlose, out erloseums, out auslagen, out auslagenums);

            List<string> guids = new();
            if (auslagenums)
                guids.Add("d5aeb08b-5599-4182-942e-5e8f2c99205e");               //Unterlagengebühr umsatzsteuerfrei Auslagen
            if (auslagen)
                guids.Add("ebd9bc6b-07eb-4377-a542-974d5396a0b9");               //Unterlagengebühr Auslagen
            if (erloseums)
                guids.Add("e6567f9f-61f3-44d2-bdc3-54265a4a4b3e");               //Unterlagengebühr umsatzsteuerfrei Erlöse
            if (erlose)
                guids.Add("d82c331e-2db6-4b7e-a958-d14558afd567");               //Unterlagengebühr Erlöse
            return guids.ToArray();
        }
    }
}
