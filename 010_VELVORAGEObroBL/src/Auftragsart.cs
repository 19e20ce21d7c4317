/*
 * Issues the next free order number for an order type. The stored next number is run through
 * AuftragsNummernPrüfziffer. If an order with the built number already exists, the stored next
 * number is advanced with a conditional update and the data is read again. The loop ends when a
 * free number is returned, when the range is exhausted, or when nothing can be issued.
 */
using System;
using VELVORA.GEObüro.Contracts.DAL;

namespace VELVORA.GEObüro.BL
{
    public class Auftragsart
    {
        private readonly IAuftragsartRepository auftragsartRepository;
        private readonly IAuftragRepository auftragRepository;

        public Auftragsart(IAuftragsartRepository auftragsartRepository, IAuftragRepository auftragRepository)
        {
            this.auftragRepository = auftragRepository;
            this.auftragsartRepository = auftragsartRepository;
        }

        /// <summary>
        /// Adds the format digits to the number digit by digit from the right, with carry. "2019"
        /// with format "0001" becomes "2020": 9+1 wraps to 0 and the carry turns 1 into 2. A
        /// position that is not a digit in both strings is left unchanged, but if a carry is
        /// pending there the method throws.
        /// </summary>
        public string Inkrement(string nummer, string inkrementFormat)
        {
            char[] fmt = inkrementFormat.ToCharArray();
            char[] num = nummer.ToCharArray();
            int übertrag = 0;

            for (int s = num.Length - 1; s >= 0; s--)
            {
                if (s < fmt.Length && char.IsDigit(fmt[s]) && char.IsDigit(num[s]))
                {
                    num[s] = (char)(num[s] + (fmt[s] - '0') + übertrag);
                    if (num[s] > '9')
                    {
                        num[s] = '0';
                        übertrag = 1;
                    }
                    else
                        übertrag = 0;
                }
                else if (übertrag > 0)
                    throw new ApplicationException("Ende des Auftragsnummernbereichs ist erreicht");
            }
            return (new string(num));
        }

        public string IncrementAuftragsnummer(int auftragsartId, string inkrement, string nextNummer)
        {
            string neueNextNummer = Inkrement(nextNummer, inkrement);

            // Update receives both the value that was read and the new one, and a false result is
            // reported as the number already taken by another user. The caller must therefore pass
            // the nextNummer it actually read.
            if (!auftragsartRepository.Update(auftragsartId, nextNummer, neueNextNummer))
                throw new ApplicationException("Auftragsnummer wurde bereits durch einen anderen Benutzer vergeben");

            return neueNextNummer;
        }

        public AuftragsnummerDaten GetAuftragsnummerDaten(int auftragsArtID)
        {
            bool istNeueNummerVergeben;
            AuftragsNummernPrüfziffer builder = new AuftragsNummernPrüfziffer();

            // The loop repeats only if the incremented number differs from the one just read,
            // which forces a re-read of the stored data. An empty NächsteNummer leaves the flag
            // true, so the loop exits and the method returns null.
            do
            {
                istNeueNummerVergeben = true;
                AuftragsnummerDaten daten = auftragsartRepository.GetAuftragsnummerDaten(auftragsArtID);
                string NächsteNummer = daten.NächsteNummer;

                if (NächsteNummer.Length > 0)
                {
                    // Reaching LetzteNummer is treated as exhausting the range, before any number
                    // is built.
                    if (NächsteNummer == daten.LetzteNummer)
                        throw new Exception("keine Auftragsnummer mehr frei");

                    string nummer = builder.Build(NächsteNummer, daten.Muster);
                    string increment = daten.Inkrement.ToString();
                    int auftragsArtId = daten.AuftragsartId;
                    string name = daten.Name;

                    if (auftragRepository.Exist(nummer))
                        istNeueNummerVergeben = (NächsteNummer == IncrementAuftragsnummer(auftragsArtId, increment, NächsteNummer));
                    else
                    {
                        // On success the returned object carries the raw stored value in
                        // NächsteNummer and the built display number in Nummer. Betreff is set
                        // from the order type's name.
                        daten.NächsteNummer = NächsteNummer;
                        daten.Nummer = nummer;
                        daten.Inkrement = increment;
                        daten.Betreff = name;

                        return daten;
                    }
                }
            } while (!istNeueNummerVergeben);

            return null;
        }
    }
}
