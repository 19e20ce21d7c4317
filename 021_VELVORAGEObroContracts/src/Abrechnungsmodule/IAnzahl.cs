/*
 * Contract exposing a read-write quantity held as a single-precision float.
 */
namespace VELVORA.GEObüro.Contracts.Abrechnungsmodule
{
    public interface IAnzahl
    {
        float Anzahl { get; set; }
    }
}
