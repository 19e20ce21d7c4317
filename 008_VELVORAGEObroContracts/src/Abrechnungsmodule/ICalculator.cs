/*
 * One-method contract: Calculate returns a decimal and takes no arguments.
 */
namespace VELVORA.GEObüro.Contracts.Abrechnungsmodule
{
    public interface ICalculator
    {
        decimal Calculate();
    }
}
