/*
 * Attribute that post-processes a property's value by formatting it to a fixed number of decimals.
 * It builds a synthetic "decimals" command for NachkommastellenKommandoProcessor.
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    using System;
    using VELVORA.KommandoParser;

    public class NachkommastellenKommandoAttribute : System.Attribute, IKommandoResult
    {
        private readonly Nullable<int> anzahl;

        public NachkommastellenKommandoAttribute()
        {
            this.anzahl = null;
        }

        public NachkommastellenKommandoAttribute(int anzahl)
        {
            this.anzahl = anzahl;
        }

        public object GetResult(object value)
        {
            Nullable<int> precision = GetPrecision();
            // With no precision the value is returned as is, neither formatted nor turned into a
            // string.
            if (!precision.HasValue)
            {
                return value;
            }

            NachkommastellenKommandoProcessor p = new NachkommastellenKommandoProcessor();
            Kommando c = new Kommando("decimals", new object[] { value, precision });
            return p.Process(c);
        }

        protected virtual Nullable<int> GetPrecision()
        {
            return this.anzahl;
        }
    }
}
