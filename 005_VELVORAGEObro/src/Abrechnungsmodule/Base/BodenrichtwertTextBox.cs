/*
 * Currency text box for the Bodenwert field of the current Auftrag. Its context menu either
 * reloads the value from the order master data or saves the displayed value back to it; both
 * actions use the AuftragsID from AbrechnungsartBerechnung.BerechnungsInfo.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public class BodenrichtwertTextBox : GBCurrencyTextBox
    {
        private AuftragRepository repository;        
        ContextMenu menu;

        public BodenrichtwertTextBox()
        {
            // One repository per box, on the shared GBDB instance.
            repository = new AuftragRepository(GBDB.Instance);

            menu = new ContextMenu(new MenuItem[]
                {
                    new MenuItem(ml.ml_string(2126, "aus Auftragsstammdaten aktualisieren"), new EventHandler(menuLesen_click)),
                    new MenuItem(ml.ml_string(2127, "in Auftragsstammdaten speichern"), new EventHandler(menuSchreiben_click))
                });
            this.ContextMenu = menu;
        }

        private void menuLesen_click(Object sender, EventArgs args)
        {
            decimal? fieldValue = repository.GetFieldValue<decimal?>("Bodenwert", AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID);
            // A null field leaves the box unchanged; otherwise the value is set and PostText is
            // appended to the displayed text.
            if(fieldValue != null)
            {                
                this.Value = fieldValue.Value;
                this.Text += this.PostText;                
            }            
        }

        private void menuSchreiben_click(Object sender, EventArgs args)
        {
            repository.UpdateFieldValue("Bodenwert", AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID, this.Value);
        }
    }
}
