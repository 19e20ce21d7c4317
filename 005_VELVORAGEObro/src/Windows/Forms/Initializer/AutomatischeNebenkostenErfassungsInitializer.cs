/*
 * Attaches to a dialog that records an additional cost entry. When the form loads, it reads
 * billing type, price and name for the given cost type from GBNebenkostenart and fills the amount
 * and text boxes. When the form closes with OK, it inserts one row into GBNebenkosten. State flows
 * through fields: the load step fills abrechnungsartId and preis, and the close step uses them.
 * All IDs arrive as plain objects and go to the database unchanged as command parameters.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class AutomatischeNebenkostenErfassungsInitializer
    {
        /// <summary>
        /// Untyped values from the caller, passed on unchanged as query parameters.
        /// </summary>
        private object ende;
        private object auftragsId;
        private object vorgangsId;
        private object nebenkostenartId;
        private object vorgangsBemerkung;
        private object abrechnungsartId;
        private object preis;
        private object nebenkostenartName;
        private GBCurrencyTextBox gbCurrencyTextBox;
        private GBMultiLineTextBox gbMultiLineTextBox;
        private Form form;

        public AutomatischeNebenkostenErfassungsInitializer(Form form, GBCurrencyTextBox gbCurrencyTextBox, GBMultiLineTextBox gbMultiLineTextBox, object ende, object auftragsId, object vorgangsId, object nebenkostenartId, object vorgangsBemerkung)
        {
            this.ende = ende;
            this.auftragsId = auftragsId;
            this.vorgangsId = vorgangsId;
            this.nebenkostenartId = nebenkostenartId;
            this.vorgangsBemerkung = vorgangsBemerkung;
            this.gbCurrencyTextBox = gbCurrencyTextBox;
            this.gbMultiLineTextBox = gbMultiLineTextBox;
            this.form = form;

            this.form.Load += AutomatischeNebenkostenErfassungsForm_Load;
            this.form.FormClosed += AutomatischeNebenkostenErfassungsForm_FormClosed;
        }

        private void AutomatischeNebenkostenErfassungsForm_Load(object sender, EventArgs e)
        {
            LoadNebenkostenDetails();
            // If no cost type row was found, preis stays null and Convert.ToDecimal turns it into
            // 0.
            gbCurrencyTextBox.Value = Convert.ToDecimal(preis);
            gbMultiLineTextBox.Text = vorgangsBemerkung;
        }

        private void LoadNebenkostenDetails()
        {
            // ? placeholders bind by position, so the single parameter added next binds to ID.
            var command = DataBase.CreateCommand("select #Abrechnungsart, Preis, Name, ID from GBNebenkostenart where ID=?");
            command.Parameters.Add(DataBase.CreateParameter(nebenkostenartId));
            using (var reader = command.ExecuteReader())
            {
                // Read runs before HasRows is checked. When there is no match, the three fields
                // keep their previous values, which are null on the first load.
                reader.Read();
                if (reader.HasRows)
                {
                    abrechnungsartId = reader.GetValue(0);
                    preis = reader.GetValue(1);
                    nebenkostenartName = reader.GetValue(2);
                }

                reader.Close();
            }
        }

        private void AutomatischeNebenkostenErfassungsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after the dialog has closed, so the insert uses the values the user left in the
            // two boxes.
            if (ShouldInsertNebenkosten())
            {
                InsertNebenkosten(ende, nebenkostenartId, abrechnungsartId, auftragsId, gbCurrencyTextBox.Value, vorgangsId, gbMultiLineTextBox.Text);
            }
        }

        private bool ShouldInsertNebenkosten()
        {
            // OK is required. The entry is then inserted if the amount is positive or the text is
            // not null. Example: OK with amount 0 and an empty but non-null text still inserts.
            return form.DialogResult == DialogResult.OK && (gbCurrencyTextBox.Value > 0 || gbMultiLineTextBox.Text != null);
        }

        /// <summary>
        /// Parameters must be added in the order of the column list (Datum, abgerechnet,
        /// #Nebenkostenart, #Abrechnungsart, #Auftrag, Anzahl, Betrag, #Vorgang, Text), because the
        /// ? placeholders bind by position.
        /// </summary>
        private void InsertNebenkosten(object ende, object nebenkostenartId, object abrechnungsartId, object auftragsId, object betrag, object VorgangsId, object text)
        {
            vorgangsBemerkung = gbMultiLineTextBox.Text as string;
            var cmd = DataBase.CreateCommand("insert into GBNebenkosten (Datum, abgerechnet, #Nebenkostenart, #Abrechnungsart, #Auftrag, Anzahl, Betrag, #Vorgang, Text) values (?,?,?,?,?,?,?,?,?)");
            cmd.Parameters.Add(DataBase.CreateParameter(ende));
            // Every entry is stored as not yet billed, with a quantity of 1.
            cmd.Parameters.Add(DataBase.CreateParameter(false));
            cmd.Parameters.Add(DataBase.CreateParameter(nebenkostenartId));
            cmd.Parameters.Add(DataBase.CreateParameter(abrechnungsartId));
            cmd.Parameters.Add(DataBase.CreateParameter(auftragsId));
            cmd.Parameters.Add(DataBase.CreateParameter(1));
            cmd.Parameters.Add(DataBase.CreateParameter(betrag));
            cmd.Parameters.Add(DataBase.CreateParameter(vorgangsId));
            cmd.Parameters.Add(DataBase.CreateParameter(text));
            cmd.ExecuteNonQuery();
        }
    }
}
