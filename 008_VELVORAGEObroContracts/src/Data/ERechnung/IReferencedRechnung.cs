using System;

namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// An earlier invoice that an XRechnung refers to (a cancelled invoice, an instalment).
    /// </summary>
    public interface IReferencedRechnung
    {
        string ReferencedRechnungsNummer { get; }
        DateTime ReferencedRechnungsDatum { get; }
        decimal NettoBetrag { get; }
        decimal UstBetrag { get; }
    }
}
