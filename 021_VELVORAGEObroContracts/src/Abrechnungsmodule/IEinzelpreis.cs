/*
 * Contract exposing a settable unit price held as a decimal.
 */
namespace VELVORA.GEObüro.Contracts.Abrechnungsmodule
{
    public interface IEinzelpreis
    {
        decimal Einzelpreis { get; set; }
    }
}
