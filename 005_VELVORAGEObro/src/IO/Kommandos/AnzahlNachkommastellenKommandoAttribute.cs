/*
 * Property attribute that formats count values to a number of decimals. An explicit constructor
 * argument wins; otherwise the shared static PrecisionForAnzahl applies, but only when it differs
 * from the default of 2.
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    using System;

    public class AnzahlNachkommastellenKommandoAttribute : NachkommastellenKommandoAttribute
    {
        public static int PrecisionForAnzahl = 2;
        public const int PrecisionForAnzahlDefault = 2;

        public AnzahlNachkommastellenKommandoAttribute()
            : base()
        { }

        public AnzahlNachkommastellenKommandoAttribute(int anzahl)
            : base(anzahl)
        { }

        protected override Nullable<int> GetPrecision()
        {
            Nullable<int> precision = base.GetPrecision();
            if (precision.HasValue)
            {
                return precision;
            }

            return GetPrecisionForAnzahl();
        }

        private Nullable<int> GetPrecisionForAnzahl()
        {
            // Returning null while the static value equals the default makes the base GetResult
            // pass the value through unformatted.
            if (PrecisionForAnzahl == PrecisionForAnzahlDefault)
            {
                return null;
            }
            else
            {
                return PrecisionForAnzahl;
            }
        }
    }
}
