using System;
using VELVORA.GEObüro.Contracts.Data.ERechnung;

namespace VELVORA.GEObüro.Data.ERechnung
{
    /// <summary>
    /// An earlier instalment or advance invoice that an e-invoice refers to, with its amounts.
    /// </summary>
    public class ReferencedRechnung : IReferencedRechnung
    {
        public string ReferencedRechnungsNummer { get; set; }

        public DateTime ReferencedRechnungsDatum { get; set; }

        public decimal NettoBetrag { get; set; }

        public decimal UstBetrag { get; set; }
    }
}
