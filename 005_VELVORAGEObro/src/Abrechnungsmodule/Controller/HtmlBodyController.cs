using System;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Controller
{
    /// <summary>
    /// The HTML that a body designer edits for the selected line item: its output format
    /// (Style.Format) or its text (Style.Text, the body of the \TEXT command).
    /// </summary>
    public class HtmlBodyController
    {
        public enum Style
        {
            Format,
            Text
        }

        private AbrechnungsartBerechnung berechnung;
        private Style htmlStyle = Style.Format;

        public event EventHandler BerechnungChanged;

        /// <summary>
        /// Raised when the body to edit changes: another line item or another style.
        /// </summary>
        public event EventHandler HtmlBodyChanged;

        public AbrechnungsartBerechnung Berechnung
        {
            get { return berechnung; }
            set
            {
                if (ReferenceEquals(berechnung, value))
                    return;
                berechnung = value;
                BerechnungChanged?.Invoke(this, EventArgs.Empty);
                HtmlBodyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Style HtmlStyle
        {
            get { return htmlStyle; }
            set
            {
                if (htmlStyle == value)
                    return;
                htmlStyle = value;
                HtmlBodyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Empty without a line item; writing without one does nothing.
        /// </summary>
        public string HtmlBody
        {
            get
            {
                if (berechnung == null)
                    return string.Empty;
                return (htmlStyle == Style.Format ? berechnung.AusgabeFormat : berechnung.Text) ?? string.Empty;
            }
            set
            {
                if (berechnung == null)
                    return;
                if (htmlStyle == Style.Format)
                    berechnung.AusgabeFormat = value;
                else
                    berechnung.Text = value;
            }
        }
    }
}
