/*
 * Contract for an object that computes a decimal amount on demand through Calculate.
 */
namespace VELVORA.GEObüro.Contracts.Abrechnungsmodule
{
    public interface ICalculator
    {
        decimal Calculate();
    }
}
