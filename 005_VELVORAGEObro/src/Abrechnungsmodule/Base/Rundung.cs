/*
 * Rounds amounts to steps that depend on their size, using a definition string of space-separated
 * threshold:step pairs.
 */
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    class Rundung
    {
        public Rundung(string rundungsDefinition, bool mathematischRunden = false)
        {
            this.mathematischRunden = mathematischRunden;
            this.rundungsDefinition = rundungsDefinition;
        }

        string rundungsDefinition;
        bool mathematischRunden;

        /// <summary>
        /// Returns the remainder to subtract, not the rounded value. Example: for 1234.56 with step
        /// 10, the truncating branch gives 1234.56 − 1230 = 4.56. The mathematical branch divides
        /// by 1000, rounds 1.23456 to 1.23 and also gives 4.56, while 1236 gives −4.
        /// </summary>
        public decimal Runde(decimal ungerundeterBetrag, decimal rundenAuf)
        {
            if (mathematischRunden)
            {
                // MathematischRunden
                var factor = rundenAuf * 100;
                return ungerundeterBetrag - Decimal.Round(ungerundeterBetrag / factor, 2, MidpointRounding.ToEven) * factor;
            }
            else
            {
                // Aufrunden
                return ungerundeterBetrag - (decimal)(int)((decimal)(int)ungerundeterBetrag / rundenAuf) * rundenAuf;
            }
        }

        public decimal GetRundBetrag(decimal betrag) 
        {
            decimal runden;

            runden = 0;
            // A step applies once its threshold lies below the amount, e.g. "0:1 1000:10" with 500
            // returns 1.
            if (!string.IsNullOrEmpty(rundungsDefinition))
            {
                foreach (string u in rundungsDefinition.Replace(">", "").Split(' '))
                {
                    string[] s;
                    s = u.Split(':');
                    if (s.Length == 2)
                    {
                        if (decimal.Parse(s[0]) >= betrag)
                            break;
                        runden = decimal.Parse(s[1]);
                    }
                }
            };
            return runden;
        }
    }
}
