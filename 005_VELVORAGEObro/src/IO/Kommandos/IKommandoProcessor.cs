/*
 * Turns a parsed KommandoParser.Kommando into a result returned as an untyped object.
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    public interface IKommandoProcessor
    {
        object Process(KommandoParser.Kommando kommando);
    }
}
