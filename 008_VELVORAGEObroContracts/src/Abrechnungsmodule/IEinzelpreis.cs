/*
 * Contract for an object with a decimal Einzelpreis that can be read and written.
 */
namespace VELVORA.GEObüro.Contracts.Abrechnungsmodule
{
    public interface IEinzelpreis
    {
        decimal Einzelpreis { get; set; }
    }
}
