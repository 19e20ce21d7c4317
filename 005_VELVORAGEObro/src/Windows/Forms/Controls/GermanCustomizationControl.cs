/*
 * Builds the page in code on a two-column table. A bar and a style are picked in two drop-down
 * lists and only reach the bar's items when the button is pressed. The two check boxes write
 * straight through to the large-icon changer and the style changer on every change. Only the style
 * changer and the lists are kept for the apply step; the large-icon changer lives on in the check
 * box handler alone.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The page of the bars' customization window: the look of the buttons of a chosen bar
    /// (symbol, text or both, through the style changer), large icons, and the captions of the
    /// large buttons.
    /// </summary>
    public class GermanCustomizationControl : UserControl
    {
        /// <summary>
        /// Kept for StilÜbernehmen; it also supplies the bar manager whose bars are listed.
        /// </summary>
        private readonly BarItemStyleChanger styleChanger;
        private readonly ComboBox comboBoxLeiste;
        private readonly ComboBox comboBoxStil;

        public GermanCustomizationControl(BarItemStyleChanger styleChanger, BarItemLargeIconsChanger largeIconsChanger)
        {
            this.styleChanger = styleChanger;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            comboBoxLeiste = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, FormattingEnabled = true };
            // The items are Bar objects. The Format handler shows a bar's Text and falls back to
            // BarName when Text is null.
            comboBoxLeiste.Format += (sender, e) => e.Value = ((Bar)e.ListItem).Text ?? ((Bar)e.ListItem).BarName;
            // The main menu is left out, so its items can't be restyled here. Every other bar of
            // the manager is offered in collection order.
            comboBoxLeiste.Items.AddRange(styleChanger.BarManager.Bars.Cast<Bar>().Where(bar => bar != styleChanger.BarManager.MainMenu).ToArray());

            // The styles show the texts of their descriptions.
            var converter = TypeDescriptor.GetConverter(typeof(BarItemStyleChanger.Styles));
            comboBoxStil = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, FormattingEnabled = true };
            comboBoxStil.Format += (sender, e) => e.Value = converter.ConvertToString(e.ListItem);
            comboBoxStil.Items.AddRange(Enum.GetValues(typeof(BarItemStyleChanger.Styles)).Cast<object>().ToArray());
            // Preselecting the first style keeps SelectedItem non-null, so the cast in
            // StilÜbernehmen has a value. The bar list gets no preselection.
            comboBoxStil.SelectedIndex = 0;

            var buttonÜbernehmen = new Button { Text = "Übernehmen", AutoSize = true };
            buttonÜbernehmen.Click += (sender, e) => StilÜbernehmen();

            var checkBoxGroßeSymbole = new CheckBox { Text = "Große Symbole", AutoSize = true, Checked = largeIconsChanger.LargeIcons };
            // This takes effect at once on each change, unlike the style, which waits for the
            // button.
            checkBoxGroßeSymbole.CheckedChanged += (sender, e) => largeIconsChanger.LargeIcons = checkBoxGroßeSymbole.Checked;

            var checkBoxBeschriftungen = new CheckBox { Text = "Beschriftungen der großen Schaltflächen anzeigen", AutoSize = true, Checked = styleChanger.CaptionsVisible };
            checkBoxBeschriftungen.CheckedChanged += (sender, e) => styleChanger.CaptionsVisible = checkBoxBeschriftungen.Checked;

            // The layout uses rows 0 to 4. Labels sit in the auto-sized first column, the lists
            // and the button in the stretching second column, and the check boxes span both.
            layout.Controls.Add(new Label { Text = "Symbolleiste:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(comboBoxLeiste, 1, 0);
            layout.Controls.Add(new Label { Text = "Darstellung:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(comboBoxStil, 1, 1);
            layout.Controls.Add(buttonÜbernehmen, 1, 2);
            layout.Controls.Add(checkBoxGroßeSymbole, 0, 3);
            layout.SetColumnSpan(checkBoxGroßeSymbole, 2);
            layout.Controls.Add(checkBoxBeschriftungen, 0, 4);
            layout.SetColumnSpan(checkBoxBeschriftungen, 2);
            Controls.Add(layout);
        }

        /// <summary>
        /// Gives the buttons of the chosen bar the chosen style; without a chosen bar nothing
        /// changes.
        /// </summary>
        private void StilÜbernehmen()
        {
            if (comboBoxLeiste.SelectedItem is Bar bar)
            {
                // Enum.GetValues put the styles in as boxed objects, so this cast unboxes the
                // selected one to the value the changer expects.
                styleChanger.SetStyleForItemsInBar(bar, (BarItemStyleChanger.Styles)comboBoxStil.SelectedItem);
            }
        }
    }
}
