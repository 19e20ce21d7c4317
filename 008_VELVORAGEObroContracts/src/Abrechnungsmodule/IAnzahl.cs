/*
 * Contract for an object with a float Anzahl that can be read and written; mixing it with decimal
 * prices needs an explicit conversion.
 */
namespace VELVORA.GEObüro.Contracts.Abrechnungsmodule
{
    public interface IAnzahl
    {
        float Anzahl { get; set; }
    }
}
