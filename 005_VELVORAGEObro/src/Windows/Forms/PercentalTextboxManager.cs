/*
 * Turns a text box into an amount field that accepts either a percentage of a base sum or an
 * amount. When the box loses focus, or on RefreshPercentalTextbox, the text is parsed and the
 * amount is stored in ProzentualerWert. The text is then rewritten as "x % = y €" or "y € = x %".
 * Input ending in % or € is taken as such. Unmarked input follows the default chosen in the
 * context menu, which is also saved and restored through Settings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using VELVORA.Core;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms
{
    internal class PercentalTextboxManager : Component, ISettings
    {

        [DefaultValue(false)]
        [Browsable(false)]
        private bool ProzentAlsStandard
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the amount from the last evaluation. It is zero when the text is empty or
        /// unparsable, when the base is zero, or when the share reaches 100 %.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        public decimal ProzentualerWert
        {
            get;
            private set;
        }

        [DefaultValue(null)]
        [Browsable(false)]
        public TextBox TextBox
        {
            get;
            set;
        }

        /// <summary>
        /// Supplies the base sum; it is read anew each time the text is evaluated.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        public IProvideMoney BasisBetrag
        {
            get;
            set;
        }

        // Contextmenü
        MenuItem betragAlsStandardMenuItem, prozentAlsStandardMenuItem;

        public PercentalTextboxManager(TextBox textbox, IProvideMoney betrag)
        {
            // Kontextmenu
            betragAlsStandardMenuItem = new MenuItem(VELVORA.GEObüro.ML.ml.ml_string(5457, "Betrag als Standard"), BetragAlsStandard_Click);
            prozentAlsStandardMenuItem = new MenuItem(VELVORA.GEObüro.ML.ml.ml_string(5458, "Prozent als Standard"), ProzentAlsStandard_Click);

            BasisBetrag = betrag;
            TextBox = textbox;
            // Evaluation happens on leaving the box, not while typing.
            textbox.Leave += new EventHandler(textBox_Leave);
            textbox.ContextMenu = new ContextMenu(new MenuItem[]{ betragAlsStandardMenuItem, prozentAlsStandardMenuItem } );
            SetMenuItemCheckedState();
        }

        void textBox_Leave(object sender, EventArgs e)
        {
            SetTextboxText(BasisBetrag.Betrag());
        }

        public void RefreshPercentalTextbox()
        {
            SetTextboxText(BasisBetrag.Betrag());
        }

        private void SetTextboxText(decimal betrag)
        {
            // Reset first, so every early return leaves the amount at zero and the text unchanged,
            // except for the 100 % cases below.
            ProzentualerWert = 0;

            string textboxValue = TextBox.Text;

            if (string.IsNullOrEmpty(textboxValue))
            {
                return;
            }

            if (betrag == 0)
            {
                return;
            }

            // Everything from the first "=" on is dropped, so an already formatted text is parsed
            // again by its first part. For example, "10 % = 20 €" becomes "10 % ".
            int textHashCode = textboxValue.IndexOf("=");
            if (textHashCode >= 0)
            {
                textboxValue = textboxValue.Substring(0, textHashCode);
            }

            bool isProzent = textboxValue.Trim().EndsWith("%");
            bool isEuro = textboxValue.Trim().EndsWith(VELVORA.GEObüro.ML.ml.ml_string(4728, "€"));

            // A % suffix always means percent; unmarked input means percent only when percent is
            // the chosen default.
            if (isProzent || (!isEuro && ProzentAlsStandard))
            {
                decimal percentValue;
                // Parsed with the current culture after removing %; the sign is dropped.
                if (decimal.TryParse(textboxValue.Replace("%", ""), out percentValue))
                {
                    percentValue = Math.Abs(percentValue);
                }
                else
                {
                    return;
                }

                // A share of 100 % or more clears the box, for example 100 or 150.
                if (percentValue >= 100)
                {
                    TextBox.Text = String.Empty;
                    return;
                }

                // For example, a base of 200 and 10 % gives 20, shown as "10 % = 20 €"; evaluating
                // that text again yields the same result.
                ProzentualerWert = Math.Round(betrag * percentValue / 100, 2);

                TextBox.Text = String.Format(VELVORA.GEObüro.ML.ml.ml_string(5459, "{0} % = {1} €"),
                    percentValue, ProzentualerWert);
            }
            else if (isEuro || (!isProzent && !ProzentAlsStandard))
            {
                decimal euroValue;
                if (decimal.TryParse(textboxValue.Replace(VELVORA.GEObüro.ML.ml.ml_string(4728, "€"), ""), out euroValue))
                {
                    // The amount takes the sign of the base, so "50 €" with a base of -200 gives
                    // -50.
                    ProzentualerWert = Math.Abs(euroValue) * betrag / Math.Abs(betrag);
                }
                else
                {
                    return;
                }

                // For example, 50 of a base of 200 gives 25, shown with two decimals as "50 € =
                // 25.00 %", with the decimal separator of the current culture.
                decimal percentValue = (ProzentualerWert / betrag) * 100;

                // As in the percent branch, 100 % or more clears the box, and here the amount is
                // reset to zero as well.
                if (percentValue >= 100)
                {
                    ProzentualerWert = 0;
                    TextBox.Text = String.Empty;
                    return;
                }

                TextBox.Text = String.Format(VELVORA.GEObüro.ML.ml.ml_string(5460, "{0} € = {1} %"),
                    ProzentualerWert, percentValue.ToString("f"));
            }
        }

        /// <summary>
        /// Saves only the percent-default flag; values that are not booleans are ignored.
        /// </summary>
        public object Settings
        {
            get { return ProzentAlsStandard; }
            set
            {
                if (value is Boolean)
                {
                    ProzentAlsStandard = (Boolean)value;
                    SetMenuItemCheckedState();
                }
            }
        }

        private void BetragAlsStandard_Click(object sender, EventArgs args)
        {
            ProzentAlsStandard = false;
            SetMenuItemCheckedState();
        }

        private void ProzentAlsStandard_Click(object sender, EventArgs args)
        {
            ProzentAlsStandard = true;
            SetMenuItemCheckedState();
        }

        private void SetMenuItemCheckedState()
        {
            // Exactly one of the two menu entries is checked at a time.
            betragAlsStandardMenuItem.Checked = !ProzentAlsStandard;
            prozentAlsStandardMenuItem.Checked = ProzentAlsStandard;
        }
    }
}
