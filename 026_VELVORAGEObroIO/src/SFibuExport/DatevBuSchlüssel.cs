/*
 * Turns an internal tax code into a DATEV BU key string for incoming or outgoing invoices, made of
 * a correction digit followed by a tax key digit. Codes 0, 5, 7, 16 and 19 have fixed tax keys,
 * with correction digit 2 for a reversal and 0 otherwise. Any other code of 10 or more is read as
 * two digits: the tens digit is the tax key and the units digit is the correction digit. Negative
 * codes yield null.
 */
using System;
using System.Linq;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class DatevBuSchlüssel : IDatevBuSchlüssel
    {
        private int[] ustSätze = {0, 5, 7, 16, 19};

        public String GetSchlüsselForEingangsRechnung(bool isStorno, int ustSatz)
        {
            // Example: a reversal with code 5 gives "2" and "6", so "26". Code 3 gives "03".
            if (ustSatz >= 0)
            {                                
                //0    - keine Umsatzsteuer
                //5    - Vorsteuer 7%
                //16	- Vorsteuer 16 %(s.u.)
                //7    - Vorsteuer 19%
                //19	- Vorsteuer 19 %(s.u.)
                return String.Format("{0}{1}", GetBerichtigungsschlüssel(isStorno, ustSatz), GetSteuerschüsselEingangsrechnung(ustSatz));
            }
            return null;
        }

        public string GetSchlüsselForAusgangsRechnung(bool isStorno, int ustSatz)
        {
            if (ustSatz >= 0)
            {
                //0    - keine Umsatzsteuer
                //5    - Mehrsteuer 7 %
                //16	- Mehrsteuer 16 %(s.u.)			
                //7    - Mehrsteuer 19 %
                //19	- Mehrsteuer 19 %(s.u.)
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
                // Keeps only the units digit, so 47 gives 7.
                return ustSatz - (ustSatz/10*10);
            }
            return 0;
        }

        private int GetSteuerschüsselEingangsrechnung(int ustSatz)
        {
            switch (ustSatz)
            {                
                case 0: return 1;                
                case 5: return 6;    //DATEV Auto-SST 7%Vorsteuer/                                
                case 16: return 7;
                case 7: return 8;    //DATEV Auto-SST 19%Vorsteuer/                                
                case 19: return 9;
                default:
                    return Kompatibilität(ustSatz);
            }            
        }

        private int GetSteuerschüsselAusgangsRechnungen(int ustSatz)
        {            
            switch (ustSatz)
            {                
                case 0: return 1;              
                case 7: return 2;         //DATEV Auto-SST 19%Mehrsteuer/         
                case 19: return 3;
                case 5: return 4;         //DATEV Auto-SST 7%Mehrsteuer/                
                case 16: return 5;
                default:
                    return Kompatibilität(ustSatz);
            }            
        }

        /// <summary>
        /// Codes 1 to 9 outside the fixed list are used as the tax key unchanged. From 10 upward
        /// only the tens part is used, so 100 yields 10 and the key string "010".
        /// </summary>
        private int Kompatibilität(int ustSatz)
        {
            //Kompatibilität mit Bestandsdaten: Wir definieren den Steuersatz die Vorgabe als letzte 2 Stellen
            return ustSatz >= 10 ? ustSatz / 10 : ustSatz;
        }

        public static DateTime GültigAb = new DateTime(2021, 1, 1);
    }
}
