/*
 * Property attribute for money values that works like the count variant but reads the shared
 * static PrecisionForMoney; an explicit constructor argument takes precedence.
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    using System;

    public class MoneyNachkommastellenKommandoAttribute : NachkommastellenKommandoAttribute
    {
        public static int PrecisionForMoney = 2;
        public const int PrecisionForMoneyDefault = 2;

        public MoneyNachkommastellenKommandoAttribute()
            : base()
        { }

        public MoneyNachkommastellenKommandoAttribute(int anzahl)
            : base(anzahl)
        { }

        protected override Nullable<int> GetPrecision()
        {
            Nullable<int> precision = base.GetPrecision();
            if (precision.HasValue)
            {
                return precision;
            }

            return GetPrecisionForMoney();
        }

        private Nullable<int> GetPrecisionForMoney()
        {
            // While the static value equals the default of 2, no precision is reported, so the
            // base attribute returns the value unchanged.
            if (PrecisionForMoney == PrecisionForMoneyDefault)
            {
                return null;
            }
            else
            {
                return PrecisionForMoney;
            }
        }
    }
}
