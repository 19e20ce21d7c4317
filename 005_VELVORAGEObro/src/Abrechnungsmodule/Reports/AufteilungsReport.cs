/*
 * Builds report data for a cost split (Aufteilung). It creates one AufteilungsDaten per
 * cost-bearer item listed in the static AbrechnungsartBerechnung.BerechnungsInfo. Each entry holds
 * that bearer's share from the given split, together with the split's total share value. The array
 * is filled once in the constructor, so later changes to the split or the bearer list are not
 * reflected.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Xml;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Abrechnungsmodule.Reports
{
    [ReportElement("Aufteilungsdefinition")]
    public class AufteilungsReport : IReportData
    {
        private readonly Base.BaseAufteilung aufteilung;

        public AufteilungsDaten[] Aufteilungen { get; private set; }

        public AufteilungsReport(Base.BaseAufteilung aufteilung)
        {
            this.aufteilung = aufteilung;

            List<AufteilungsDaten> list = new List<AufteilungsDaten>();
            // The total is read once, and every entry carries the same GesamtAnteil.
            float gesamt = aufteilung.GetGesamtAnteilsWert();
            // The entries follow the order of the shared KostenträgerItems, not any order defined
            // by the split itself.
            foreach(Data.IKostenträgerItem ktItem in AbrechnungsartBerechnung.BerechnungsInfo.KostenträgerItems)
            {
                AufteilungsDaten datum = new AufteilungsDaten(ktItem.KostenträgerID);
                datum.Anteil = aufteilung.GetAnteilsWert(ktItem.KostenträgerID);
                datum.GesamtAnteil = gesamt;
                list.Add(datum);
            }
            Aufteilungen = list.ToArray();
        }
    }

    public class AufteilungsDaten
    {
        public int KostenträgerID { get; set; }
        public float Anteil { get; set; }
        public float GesamtAnteil { get; set; }

        public AufteilungsDaten(int kostenträgerId)
        {
            KostenträgerID = kostenträgerId;
        }
    }
}
