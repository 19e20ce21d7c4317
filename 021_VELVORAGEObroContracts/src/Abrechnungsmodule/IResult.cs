/*
 * Contract exposing a read-only decimal result supplied by the implementer.
 */
namespace VELVORA.GEObüro.Contracts.Abrechnungsmodule
{
    public interface IResult
    {
        decimal Result { get; }
    }
}
