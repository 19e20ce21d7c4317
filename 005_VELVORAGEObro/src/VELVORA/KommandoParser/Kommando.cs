using System;
using System.Globalization;

namespace VELVORA.KommandoParser
{
    /// <summary>
    /// A command of a letter template, \name or \name(p1, p2, ...). The parsers hand the name in lower case.
    /// A parameter is the text of a literal ("..." without the quotes, other text as written) or the result
    /// of a command given as the whole parameter, which keeps its type (a number, a date, an object).
    /// </summary>
    public class Kommando
    {
        public Kommando(string name, object[] parameter)
        {
            Name = name;
            Parameter = parameter ?? new object[0];
        }

        public string Name { get; }

        public object[] Parameter { get; }

        /// <summary>
        /// The parameters as text, formatted with the current culture; a null parameter gives "".
        /// </summary>
        public string[] StringParameter => Array.ConvertAll(Parameter, Text);

        internal static string Text(object value)
        {
            if (value is IFormattable formattable)
                return formattable.ToString(null, CultureInfo.CurrentCulture);
            return value?.ToString() ?? "";
        }
    }
}
