/*
 * Returns a percentage of an article amount, but never less than the same percentage of the
 * minimum fee.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class ArtikelProzentMitMindestGebührCalculator : ICalculator
    {
        public float Prozent { get; private set; }
        public decimal MindestGebühr { get; private set; }
        private ArtikelProzentCalculator artikelProzentCalculator;

        public ArtikelProzentMitMindestGebührCalculator(IArtikel artikel, float prozent, decimal mindestGebühr)
        {
            artikelProzentCalculator = new ArtikelProzentCalculator(artikel, prozent);
            MindestGebühr = mindestGebühr;
            Prozent = prozent;
        }


        public decimal Calculate()
        {
            // The floor is scaled by the percentage too: with Prozent 10 and MindestGebühr 50 the
            // floor is 5, so a computed 3 becomes 5 while 8 stays 8.
            return Math.Max(((MindestGebühr * (decimal)Prozent) / 100), artikelProzentCalculator.Calculate());
        }
    }
}
