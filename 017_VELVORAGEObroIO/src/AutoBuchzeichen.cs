/*
 * Draws the next free booking reference for a levy type from counter data held by fibuData, skips
 * numbers whose reference already exists, and writes the advanced counter back. Subclasses can
 * override the text layout and the AbgabeartAuto flag.
 */
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System;

namespace VELVORA.GEObüro.IO
{
    public abstract class AutoBuchzeichen : SFibu
    {
        protected bool abgabeartAuto = true;

        public virtual bool AbgabeartAuto => abgabeartAuto;

        public AutoBuchzeichen(ISFibuParameter parameter, ISFibuData fibuData, IAdressDataManager adressDataManager) : base(parameter, fibuData, adressDataManager)
        {
        }

        /// <summary>
        /// With onlyFormat, the inherited format text is returned and no counter is read. If
        /// GetBuchzeichenDaten leaves buchzeichenNummer at -1, null is returned.
        /// </summary>
        public virtual string GetBuchzeichen(bool onlyFormat, string abgabeartId, int auftragId, int auftragsArt, int adressId, long rechnungsNummer)
        {
            if (onlyFormat)
                return format;
            int buchzeichenNummer = -1;
            int length = -1;
            int abgabeart = -1;
            int eigenid = -1;
            fibuData.GetBuchzeichenDaten(abgabeartId, auftragId, ref buchzeichenNummer, ref length, ref abgabeart, ref eigenid);
            string buchzeichen = null;
            if (buchzeichenNummer != -1)
            {
                checkBuchzeichen(buchzeichenNummer, length);
                // Trace with length 100 and counter 100 already taken: 100 is built, the counter
                // becomes 101, then 101 is built and the counter becomes 102. The loop then stops,
                // and the check after it throws because 101 exceeds 100.
                do
                {
                    buchzeichen = getBuchzeichen(abgabeart, buchzeichenNummer);
                    buchzeichenNummer++;
                } while (ExistsBuchZeichen(buchzeichen, false) && (buchzeichenNummer <= length + 1));
                checkBuchzeichen(buchzeichenNummer, length);
                fibuData.BuchzeichennummerErhöhen(buchzeichenNummer, eigenid);
            }
            return buchzeichen;
        }

        private void checkBuchzeichen(int nächsteBuchzeichenNummer, int letzteBuchzeichenNummer)
        {
            if (nächsteBuchzeichenNummer - 1 > letzteBuchzeichenNummer)
                throw new ApplicationException("Es sind keine freien Buchzeichen-Nummern für diese Abgabenart verfügbar. Setzen Sie den Zähler der 'nächsten Buchungszeichennummer' für die Abgabenart zurück.");

        }

        protected virtual string getBuchzeichen(int abgabeart, int buchzeichennr)
        {
            // Example: abgabeart 12 and number 345 give "5.0012.000345." followed by the
            // makeModulo11Prüfz result for that text with a trailing "0".
            var buchzeichen = $"5.{abgabeart :d4}.{buchzeichennr :d6}.";
            buchzeichen += makeModulo11Prüfz(buchzeichen + "0");
            return buchzeichen;
        }
    }
}
