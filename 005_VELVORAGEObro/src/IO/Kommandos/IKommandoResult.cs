/*
 * Declares an internal contract that maps one untyped value to another result object.
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    internal interface IKommandoResult
    {
        object GetResult(object value);
    }
}
