/*
 * Attribute that acts as an IKommandoResult: GetResult wraps the given value in a "formatganzzahl"
 * Kommando and returns what a FormatGanzzahlKommandoProcessor, created anew for each call, makes
 * of it.
 */
using System;
using VELVORA.GEObüro.IO.Kommandos;
using VELVORA.KommandoParser;

namespace VELVORA.GEObüro.IO
{
    public class FormatGanzzahlKommandoAttribute : Attribute, IKommandoResult
    {
        private IKommandoProcessor CreateProcessor()
        {
            return new FormatGanzzahlKommandoProcessor();
        }

        public object GetResult(object value)
        {
            var cp = CreateProcessor();
            var k = new Kommando("formatganzzahl", new object[] { value });
            return cp.Process(k);
        }
    }
}
