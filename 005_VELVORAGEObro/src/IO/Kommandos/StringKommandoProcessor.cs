/*
 * Ignores the command and always returns the string given to the constructor, so a fixed text can
 * be registered as a command.
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    using VELVORA.KommandoParser;

    internal class StringKommandoProcessor : IKommandoProcessor
    {
        private string returnValue;

        public StringKommandoProcessor(string returnValue)
        {
            this.returnValue = returnValue;
        }
        public object Process(Kommando kommando)
        {
            return this.returnValue;
        }
    }
}
