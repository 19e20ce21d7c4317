/*
 * Multiplies a quantity by a unit price and returns the product as is, without rounding.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class ArtikelCalcOperation
    {
        public decimal Calculate(decimal anzahl, decimal einzelpreis)
        {
            return anzahl * einzelpreis;
        }
    }
}
