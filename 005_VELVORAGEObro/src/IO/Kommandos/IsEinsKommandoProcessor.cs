namespace VELVORA.GEObüro.IO.Kommandos
{
    using System;
    using VELVORA.KommandoParser;

    internal class IsEinsKommandoProcessor : IKommandoProcessor
    {
        public object Process(Kommando kommando)
        {
            // At least the "then" text is needed; without it the "else" text or empty is returned.
            if (kommando.Parameter.Length <= 1)
            {   // Fehlende Parameter
                return this.GetTextForNot1(kommando);
            }

            string value = kommando.Parameter[0]?.ToString();

            // Only values starting with a digit or minus are tried, so " 1" or "+1" count as not
            // one.
            if (value == null || value.Length == 0 || (!char.IsDigit(value[0]) && value[0] != '-'))
            {  // Kann nicht in Zahl umgewandelt werden
                return this.GetTextForNot1(kommando);
            }

            value = EntferneWährung(value);  // Nimm alles vor ' ', da dahinter z.B. "EUR" Währungsbezeichnung stehen kann

            // Parsing uses the current culture, so "1,00" is one under German settings.
            if (double.TryParse(value, out double val))
            {
                if (val == 1)
                {  // Ist eins
                    return kommando.Parameter[1];
                }
                else
                {  // ist nicht 1
                    return this.GetTextForNot1(kommando);
                }
            }
            else
            {  // Kann nich in Zahkkonvertiert werden!
                return this.GetTextForNot1(kommando);
            }
        }

        private object GetTextForNot1(Kommando kommando)
        {
            // The third parameter is the optional "else" text.
            if (kommando.Parameter.Length > 2)  // Falls Else-Branch angegeben: nimm ihn
            {
                return kommando.Parameter[2];
            }

            // In allen anderen Fällen: String.Empty
            return string.Empty;
        }

        private static string EntferneWährung(string value)
        {
            int index = value.IndexOf(" ");
            if (index > -1)
            {
                value = value.Substring(0, index);
            }
            return value;
        }
    }
}
