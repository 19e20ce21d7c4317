/*
 * Formats the first parameter with the number of decimals given by the second. Decimal values get
 * currency format ("C"); all other types are converted and get grouped number format ("N").
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    using VELVORA.KommandoParser;
    using System;

    internal class NachkommastellenKommandoProcessor : IKommandoProcessor
    {
        public object Process(Kommando kommando)
        {
            int precision = Convert.ToInt32(kommando.Parameter[1]);
            bool isCurrency = kommando.Parameter[0] is decimal;
            decimal value = isCurrency ? (decimal)kommando.Parameter[0] : Convert.ToDecimal(kommando.Parameter[0]);
            if (!isCurrency)
            {
                return value.ToString("N" + precision.ToString());
            }

            return value.ToString("C" + precision.ToString());
        }
    }
}
