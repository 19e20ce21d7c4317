namespace VELVORA.GEObüro.IO.Kommandos
{
    using System;
    using VELVORA.KommandoParser;

    internal class FormatTausenderTrennzeichenKommandoProcessor : IKommandoProcessor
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
            double wert = Convert.ToDouble(kommando.Parameter[0]);
            // The second parameter must be a boxed int, or the cast throws. The default is 2
            // places, so 1234.5 gives "1,234.50" in the current culture.
            var nachkommastellen = kommando.Parameter.Length > 1 ? (int)kommando.Parameter[1] : 2;

            return this.FormatZahl(wert, nachkommastellen);
        }

        private string FormatZahl(double wert, int nachkommastellen)
        {
            string format = string.Format("N{0}", nachkommastellen);
            return wert.ToString(format);
        }
    }
}
