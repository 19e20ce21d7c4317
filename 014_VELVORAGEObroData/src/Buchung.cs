using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;

namespace VELVORA.GEObüro.Data
{
    /// <summary>
    /// One posting of an invoice as the invoice options collect it: amount per kind, account and
    /// tax rate.
    /// </summary>
    public class Buchung : ISchriftverkehrsBuchung
    {
        public Buchung(decimal betrag, double ustSatz, int kontoId, BuchungsArt_V2 buchungsart, bool ustPflichtig)
        {
            Betrag = betrag;
            UstSatz = ustSatz;
            KontoID = kontoId;
            Buchungsart = buchungsart;
            UstPfllichtig = ustPflichtig;
        }

        public decimal Betrag { get; set; }
        public BuchungsArt_V2 Buchungsart { get; }
        public int KontoID { get; set; }
        public bool UstPfllichtig { get; }
        /// <summary>The tax rate in percent, e.g. 19.</summary>
        public double UstSatz { get; }
    }
}
