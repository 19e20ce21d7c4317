using System;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>
    /// One fixed-width SABU record (cost posting) of the SAP MDAT/IDAT interface. The widths
    /// follow the IDAT lines of the same fields: system 8, client 3, company code 4, dates as
    /// yyyyMMdd, text 50; the amount is in cents.
    /// </summary>
    public class SabuType
    {
        [FieldDescription(1, 8)]
        public string SYSID;

        [FieldDescription(2, 3)]
        public string MDT_DS;

        [FieldDescription(3, 7, Format = "0000000")]
        public int LFD_DS;

        [FieldDescription(4, 2)]
        public string MERKMAL_SI;

        [FieldDescription(5, 4)]
        public string BUKRS;

        [FieldDescription(6, 8, Format = "yyyyMMdd")]
        public DateTime BLDAT;

        [FieldDescription(7, 8, Format = "yyyyMMdd")]
        public DateTime BUDAT;

        [FieldDescription(8, 16, Format = "0000000000000000")]
        public int BETRAG;

        [FieldDescription(9, 50)]
        public string SGTXT;

        [FieldDescription(10, 10)]
        public string KSTAR;

        [FieldDescription(11, 10)]
        public string KOSTL;

        [FieldDescription(12, 10)]
        public string GKONT;

        [FieldDescription(13, 10)]
        public string GKOSTL;

        [FieldDescription(14, 12)]
        public string AUFNR;
    }
}
