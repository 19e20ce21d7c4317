using System;

namespace VELVORA.KommandoParser
{
    public delegate void KommandoEventHandler(object sender, KommandoEventArgs args);

    /// <summary>
    /// Hands a command to the handlers of a parser. The first handler that sets Result answers it; a command
    /// whose Result stays null is left in the text as it was written.
    /// </summary>
    public class KommandoEventArgs : EventArgs
    {
        public KommandoEventArgs(Kommando kommando)
        {
            Kommando = kommando;
        }

        public Kommando Kommando { get; }

        public object Result { get; set; }
    }
}
