/*
 * Splits a finance position string of the form Begründung2/Sachkonto/Kostenstelle/SendePSP into
 * its four parts, parsing the ledger account as an integer.
 */
using System;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class BsFinanzposition
    {
        public string BegründungTeil2 { get; private set; }
        public int SachKonto { get; private set; }
        public string KostenStelle { get; private set; }
        public string SendePsp { get; private set; }

        public BsFinanzposition(string finanzPosition)
        {            
            var sp = finanzPosition.Split('/');

            // Exactly four parts are needed, so a slash inside any part throws. For example,
            // "A/4711/K1/P1" gives SachKonto 4711.
            if (sp.Length != 4)
            {
                throw new ArgumentException("Die definierte Finanzposition ist nicht korrekt. Format sollte sein '<Begründung2>/<Sachkonto>/<Kostenstelle>/<SendePSP>");
            }

            BegründungTeil2 = sp[0];
            // Throws FormatException for a non-numeric account part.
            SachKonto = Int32.Parse(sp[1]);
            KostenStelle = sp[2];
            SendePsp = sp[3];
        }
    }
}
