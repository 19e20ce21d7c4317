/*
 * Contract for an object with a decimal Result that callers can read but cannot assign through
 * this interface.
 */
namespace VELVORA.GEObüro.Contracts.Abrechnungsmodule
{
    public interface IResult
    {
        decimal Result { get; }
    }
}
