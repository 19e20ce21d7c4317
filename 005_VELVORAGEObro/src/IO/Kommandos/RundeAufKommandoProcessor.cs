/*
 * Rounds the first parameter up to a whole double; null stays null.
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    using VELVORA.KommandoParser;
    using System;

    internal class RundeAufKommandoProcessor : IKommandoProcessor
    {
        public object Process(Kommando kommando)
        {
            object val = kommando.Parameter[0];
            if (val != null)
            {
                double dvalue = Convert.ToDouble(val);
                // ToInt32 rounds to nearest: 2.7 gives 3, difference negative, result 3; 2.2 gives
                // 2, difference positive, result 3.
                double ivalue = Convert.ToDouble(Convert.ToInt32(dvalue));
                return (dvalue - ivalue) > 0 ? (ivalue + 1) : ivalue;
            }
            return null;
        }
    }
}
