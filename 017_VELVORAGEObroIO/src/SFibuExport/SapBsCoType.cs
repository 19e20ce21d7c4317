namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>
    /// One cost allocation line (CO) of the SAP BS interface: from the sending cost centre or
    /// WBS element to the receiving one, with cost type and net amount.
    /// </summary>
    public class SapBsCoType
    {
        [FieldDescription(1, 6)]
        public int LaufendeNummer;

        [FieldDescription(2, 10)]
        public string SenderKostenstelle;

        [FieldDescription(3, 24)]
        public string SendendesPspElement;

        [FieldDescription(4, 10)]
        public string EmpfängerKostenstelle;

        [FieldDescription(5, 24)]
        public string EmpfangendesPspElement;

        [FieldDescription(6, 10)]
        public string Kostenart;

        [FieldDescription(7, 15, Format = "0.00")]
        public float NettoBetrag;
    }
}
