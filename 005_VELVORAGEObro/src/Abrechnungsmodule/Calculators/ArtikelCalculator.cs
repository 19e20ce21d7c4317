/*
 * Computes an article amount as Anzahl × Einzelpreis through ArtikelCalcOperation and keeps it in
 * Result, so other calculators can read it as an IResult after Calculate has run.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class ArtikelCalculator : ICalculator, IResult
    {
        private ArtikelCalcOperation artikelCalcOperation = new ArtikelCalcOperation();

        private readonly IArtikel artikel;
        public ArtikelCalculator(IArtikel artikel)
        {
            this.artikel = artikel;
        }

        public virtual decimal Calculate()
        {
            // Anzahl is cast to decimal before multiplying; Result stays zero until the first
            // call.
            Result = artikelCalcOperation.Calculate((decimal)artikel.Anzahl, artikel.Einzelpreis);
            return Result;
        }

        public decimal Result { get; private set; }
    }
}
