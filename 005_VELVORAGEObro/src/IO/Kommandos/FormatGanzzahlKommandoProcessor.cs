namespace VELVORA.GEObüro.IO.Kommandos
{
    using VELVORA.KommandoParser;
    using System;

    internal class FormatGanzzahlKommandoProcessor : IKommandoProcessor
    {
        public object Process(Kommando kommando)
        {
            //der Character 160 wird vom RTF-Reader in &nbsp; gewandelt. Dieser ist am Ende eines Strings
            //wird der Character 160 beim Schreiben in die RTF-Datei nicht wieder in &nbsp; gewandelt, erscheint ein Fehler in der docx
            if (kommando.Parameter[0].ToString().Replace("&nbsp;", "").Length > 0)
            {
                return this.GetResult(kommando);
            }
            else
            {
                return "";
            }
        }

        private object GetResult(Kommando kommando)
        {
            // A decimal is treated as money and gets the currency format. Other numbers get plain
            // grouping.
            bool IsDecimal = kommando.Parameter[0] is decimal;
            // Convert.ToDecimal throws on text that cannot be parsed, for example "abc".
            decimal zahl = IsDecimal ? (decimal)kommando.Parameter[0] : Convert.ToDecimal(kommando.Parameter[0]);

            if (this.IsOhneNachkommastellen(zahl))
            {
                return this.FormatZahlOhneNachkommastellen(zahl, IsDecimal);
            }
            else
            {
                // Fractional values are returned in their original text form, not reformatted.
                return kommando.StringParameter[0];
            }
        }

        private string FormatZahlOhneNachkommastellen(decimal wert, bool isCurrency)
        {
            if (!isCurrency)
            {
                return wert.ToString("N0");
            }
            else
            {
                return this.FormatCurrencyOhneNachkommastellen(wert);
            }
        }

        private string FormatCurrencyOhneNachkommastellen(decimal wert)
        {
            return wert.ToString("C0");
        }
        private bool IsOhneNachkommastellen(decimal o)
        {
            // The cast to int truncates, so 12.0 counts as whole and 12.5 does not. Values beyond
            // the int range throw OverflowException.
            return o == (decimal)(int)o;
        }
    }
}
