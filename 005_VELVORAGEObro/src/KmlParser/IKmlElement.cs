/*
 * Requires internally handled KML elements to expose a read-only identifying string.
 */
namespace VELVORA.GEObüro.KmlParser
{
    internal interface IKmlElement
    {
        string Ident { get; }
    }
}
