/*
 * Access right that adds caption, class name, name and a separate Verschmelzen right object to
 * IZugriffsrecht.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Contracts
{
    public interface IGBZugriffsrecht : IZugriffsrecht
    {
        string Caption { get; set; }
        string ClassName { get; set; }
        string Name { get; set; }
        IRechteObjekt Verschmelzen { get; set; }
    }
}
