/*
 * Computes the given percentage of a share, e.g. 200 and 19 give 38, in double arithmetic returned
 * as decimal.
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    using VELVORA.KommandoParser;
    using System;

    public class ProzentKommandoProcessor : IKommandoProcessor
    {
        public object Process(Kommando kommando)
        {
            double anteil = Convert.ToDouble(kommando.Parameter[0]);
            double prozent = Convert.ToDouble(kommando.Parameter[1]);

            return (decimal)(anteil * prozent / 100);
        }
    }
}
