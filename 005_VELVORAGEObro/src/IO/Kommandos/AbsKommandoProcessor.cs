/*
 * Implements a template command that returns the absolute value of its single parameter. Decimal,
 * float, double and int inputs keep their numeric type, and strings lose one leading minus sign.
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    using VELVORA.KommandoParser;
    using System;

    internal class AbsKommandoProcessor : IKommandoProcessor
    {
        public object Process(Kommando kommando)
        {
            // Any other parameter count or type yields an empty string rather than null.
            object result = "";

            if (kommando.Parameter.Length == 1)
            {
                object para = kommando.Parameter[0];

                if (para is decimal)
                {
                    result = Math.Abs((decimal)para);
                }
                else if (para is float)
                {
                    result = Math.Abs((float)para);
                }
                else if (para is double)
                {
                    result = Math.Abs((double)para);
                }
                else if (para is int)
                {
                    result = Math.Abs((int)para);
                }
                else if (para is string)
                {
                    string s = ((string)para).Trim();
                    // After trimming, only the first minus is removed, so " --5 " becomes "-5".
                    if (s.Length > 0 && s[0] == '-')
                    {
                        s = s.Substring(1);
                    }
                    result = s;
                }
            }
            return result;
        }
    }
}
