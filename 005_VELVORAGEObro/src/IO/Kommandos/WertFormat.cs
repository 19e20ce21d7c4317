/*
 * Expands into template source that prints a value or a value range. Each number is formatted by
 * FormatGanzzahl and followed by the optional unit from the first parameter.
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    using VELVORA.KommandoParser;

    internal class WertFormat : IKommandoProcessor
    {
        public object Process(Kommando kommando)
        {
            string formatstring = kommando.Parameter?.Length > 0 ? " " + kommando.StringParameter[0] : string.Empty;

            return @"\IF(\RealerWert) \FormatGanzzahl(\Wert)" + formatstring + @"\IF(\Wertspanne) (\ENDIF\ENDIF\IF(\Wertspanne)\IF (\WertVon > 0) über \FormatGanzzahl(\WertVon)" + formatstring + @" \ENDIF\if (\WertBis > \WertVon) bis \FormatGanzzahl(\WertBis)" + formatstring + @" \endif\IF(\RealerWert) )\ENDIF\ENDIF";
        }
    }
}
