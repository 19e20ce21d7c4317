/*
 * Uses the same scheme as DatevBuSchlüssel: a correction digit followed by a tax key digit. A
 * reversal of fixed codes 0, 5, 7, 16 and 19 gets correction digit 2, and other codes of 10 or
 * more are read as two digits. The fixed-code tax keys differ: incoming codes 7, 19, 5 and 16 map
 * to 6, 7, 8 and 9, and outgoing codes 5, 16, 7 and 19 map to 2, 3, 4 and 5. Code 0 stays 1, and
 * negative codes yield null.
 */
using System;
using System.Linq;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class DatevBuSchlüssel_ab_1_7_2020 : IDatevBuSchlüssel
    {
        private int[] ustSätze = { 0, 5, 7, 16, 19 };

        /// <summary>
        /// Example: a non-reversal with code 5 gives "0" and "8", so "08".
        /// </summary>
        public String GetSchlüsselForEingangsRechnung(bool isStorno, int ustSatz)
        {
            if (ustSatz >= 0)
            {                
                //0    - keine Umsatzsteuer
                //5    - Vorsteuer 7%
                //16	- Vorsteuer 16 %(s.u. auf 7 % geändert)
                //7    - Vorsteuer 19%
                //19	- Vorsteuer 19 %(s.u. auf 16 % geändert)                

                return String.Format("{0}{1}", GetBerichtigungsschlüssel(isStorno, ustSatz), GetSteuerschüsselEingangsrechnung(ustSatz));
            }
            return null;
        }

        /// <summary>
        /// Example: a reversal with code 19 gives "25". Code 57 is not in the fixed list, so it
        /// gives correction 7 and key 5, that is "75", whatever isStorno is.
        /// </summary>
        public string GetSchlüsselForAusgangsRechnung(bool isStorno, int ustSatz)
        {
            if (ustSatz >= 0)
            {
                //0    - keine Umsatzsteuer
                //5    - Mehrsteuer 7 %
                //16	- Mehrsteuer 16 %(s.u. auf 7 % geändert)			
                //7    - Mehrsteuer 19 %
                //19	- Mehrsteuer 19 %(s.u. auf 16 % geändert)
                return String.Format("{0}{1}", GetBerichtigungsschlüssel(isStorno, ustSatz), GetSteuerschüsselAusgangsRechnungen(ustSatz));
            }
            return null;
        }

        private int GetBerichtigungsschlüssel(bool isStorno, int ustSatz)
        {
            if (ustSätze.Contains(ustSatz))
            {
                return isStorno ? 2 : 0;
            }
            else if (ustSatz >= 10)
            {
                return ustSatz - (ustSatz / 10 * 10);
            }
            return 0;
        }

        private int GetSteuerschüsselEingangsrechnung(int ustSatz)
        {
            switch (ustSatz)
            {
                case 0: return 1;
                case 7: return 6;
                case 19: return 7;
                case 5: return 8;          
                case 16: return 9;
                default:
                    return Kompatibilität(ustSatz);
            }   
        }

        private int GetSteuerschüsselAusgangsRechnungen(int ustSatz)
        {
            switch (ustSatz)
            {                
                case 0: return 1;                
                case 5: return 2;
                case 16: return 3;
                case 7: return 4;                
                case 19: return 5;
                default:
                    return Kompatibilität(ustSatz);
            }            
        }

        /// <summary>
        /// Codes below 10 outside the fixed list become the tax key unchanged, so 3 gives "03".
        /// </summary>
        private int Kompatibilität(int ustSatz)
        {
            //Kompatibilität mit Bestandsdaten: Wir definieren den Steuersatz die Vorgabe als letzte 2 Stellen
            return ustSatz >= 10 ? ustSatz / 10 : ustSatz;
        }

        public static DateTime GültigAb = new DateTime(2020, 7, 1);
    }
}
