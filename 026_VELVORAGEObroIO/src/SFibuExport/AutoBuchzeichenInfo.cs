/*
 * Looks up a Buchzeichen through an AutoBuchzeichen export, passing it the preview flag,
 * Abgabeart, order, order type, address and invoice number from the correspondence parameters.
 * Whenever that export returns null, the fallback ISFibuInfo answers instead.
 */
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class AutoBuchzeichenInfo : ISFibuInfo
    {
        private readonly ISchriftverkehrsParameter schrift;
        private readonly ISFibu sFibu;
        private readonly ISFibuInfo fallBackSFibuInfo;

        public AutoBuchzeichenInfo(ISchriftverkehrsParameter schrift, ISFibu sFibu, ISFibuInfo fallBackSFibuInfo)
        {
            this.fallBackSFibuInfo = fallBackSFibuInfo;
            this.sFibu = sFibu;
            this.schrift = schrift;
        }

        public string GetBuchzeichen()
        {
            // Throws InvalidCastException if the injected ISFibu is not an AutoBuchzeichen.
            var sFibuxprt = (AutoBuchzeichen)sFibu;

            // The Abgabeart id is looked up only for a non-preview run with AbgabeartAuto off; in
            // every other case null is passed on.
            var abgabeartText = !schrift.Voransicht && !sFibuxprt.AbgabeartAuto ? schrift.GetAbgabeartId() : null;

            var buchzeichen = sFibuxprt.GetBuchzeichen(schrift.Voransicht, abgabeartText, schrift.AuftragId, (int)schrift.AuftragDataRow["#Auftragsart"], schrift.AdressId, schrift.RechnungsNummer);

            if(buchzeichen == null)
            {
                buchzeichen = fallBackSFibuInfo.GetBuchzeichen();
            }

            return buchzeichen;
        }       
    }
}
