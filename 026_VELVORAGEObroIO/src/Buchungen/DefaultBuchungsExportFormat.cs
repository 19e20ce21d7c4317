/*
 * Base for all booking formats. The public ToString skips bookings without output and then calls
 * the virtual ToString. The base version prepares the booking in place: gross amount or zero VAT
 * for GB bookings, an account offset by Buchungszeichen, and renumbering of the Gegenkonto. It
 * returns null, so subclasses call it first and build the line themselves.
 */
using VELVORA.GEObüro.Contracts.Buchungen;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class DefaultBuchungsExportFormat : IBuchungsExportFormat
    {
        protected readonly IBuchungsExportParameter parameter;

        protected DefaultBuchungsExportFormat(IBuchungsExportParameter parameter)
        {
            this.parameter = parameter;
        }

        public string ToString(IBuchung buchung)
        {
            if (!ExistOutput(buchung))
            {
                return string.Empty;
            }

            return ToString(buchung, parameter.BruttoBuchungen);
        }

        private bool ExistOutput(IBuchung buchung)
        {
            // Zero amounts produce no line at all.
            if (buchung.Betrag == 0)
                return false;

            // Brutto-Buchungen im Aussenstandskonto sind unerwünscht
            return !(buchung.IsGBBuchung && parameter.BruttoBuchungen && ((int)buchung.Buchungsart % 100) == 3);
        }

        /// <summary>
        /// KontoOffset is split on whitespace: the first token is the offset and the rest are
        /// prefixes. With "10000 A B" and Buchungszeichen "AB12", the Gegenkonto grows by 10000.
        /// Only the first match applies, and a single token does nothing.
        /// </summary>
        private void SetKontoByBuchungszeichen(IBuchung buchung)
        {
            string[] tokens = parameter.KontoOffset.Split();

            if (tokens.Length > 1)
            {
                int offset = System.Convert.ToInt32(tokens[0]);
                // Clearing the offset token keeps it from being tested as a prefix.
                tokens[0] = null;

                foreach (string s in tokens)
                {
                    if (!string.IsNullOrEmpty(s) && buchung.Buchungszeichen.StartsWith(s))
                    {
                        buchung.Gegenkonto = buchung.Gegenkonto + offset;
                        return;
                    }
                }
            }
        }

        private void KontenUmnummerieren(IBuchung buchung)
        {
            // Splitting on whitespace means each "old=new" rule must contain no spaces. Only the
            // first matching rule is applied.
            string[] exps = parameter.Umnummerierung.Split();

            foreach (var exp in exps)
            {
                // Muster: Kontonummer = Kontonummer
                // Zeile trimmen
                string trimmedExp = exp.Trim();
                if (trimmedExp.Length > 0)
                {
                    // in den =-Teil zerlegen: Konto und Gegenkonto
                    string[] accounts = trimmedExp.Split("=".ToCharArray());
                    if (accounts.Length == 2)
                    {
                        // A rule with non-numeric parts throws in int.Parse and is skipped.
                        try
                        {
                            // wenn die alte Gegenkontonummer gefunden wurde, Kontonummer austauschen
                            if (buchung.Gegenkonto == int.Parse(accounts[0]))
                            {
                                buchung.Gegenkonto = int.Parse(accounts[1]);
                                break;
                            }
                        }
                        catch
                        {
                            //Gegenkonto könnte String sein
                        }
                    }
                }
            }
        }

        protected virtual string ToString(IBuchung buchung, bool bruttoBuchungen)
        {
            if (buchung.IsGBBuchung)
            {
                if (parameter.BruttoBuchungen)
                {
                    // Gross export replaces the amount with the gross value. Net export zeroes the
                    // VAT rate instead.
                    buchung.Betrag = buchung.Brutto;
                }
                else
                {
                    buchung.UstSatz = 0;
                }

                SetKontoByBuchungszeichen(buchung);
            }


            KontenUmnummerieren(buchung);
            return null;
        }
    }
}
