using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Auswahlliste für Vorschuss oder Abschlag-Rechnung.
    /// </summary>
    public class VorschussAbschlagAuswahlListe : GBBasisListe
    {
        /// <summary>
        /// Die verwendete Abrechnungsart. Ist <c>null</c> wenn es keine Abrechnung gibt.
        /// </summary>
        [System.ComponentModel.DefaultValue((string)null)]
        public virtual AbrechnungsartBerechnung Berechnung { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VorschussAbschlagAuswahlListe"/> class.
        /// </summary>
        public VorschussAbschlagAuswahlListe()
        {
            // Rows come from existing invoices, so adding or deleting them in the grid is blocked.
            DataGrid.AllowDelete = false;
            DataGrid.AllowNew = false;
            HideSpalten(new[] { "Auswahl" });
        }

        /// <summary>
        /// Erstellt den Spaltenstyl.
        /// </summary>
        /// <param name="c">Die erstellende Spalte.</param>
        /// <param name="cs">Der Spaltenstyl der erstellt wird.</param>
        /// <returns>
        /// Der erstellte Spaltenstyl.
        /// </returns>
        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            cs = base.CreateColumnStyle(c, cs);
            if (cs != null)
            {
                switch (c.ColumnName)
                {
                    case "Auswahl":
                        break;
                    // Only the cost unit column is editable; its combo gets the module's item list
                    // and may not open the cost unit form.
                    case "#Kostenträger":
                        (cs.Control as GBComboBoxKostenträger).Items.AddRange(GBAbrechnungsmodule.Instance.KostenträgerItems);
                        ((GBDataGridComboBoxColumn)cs).ComboboxTypFormOpening += AuswahlListe_ComboboxTypFormOpening;
                        cs.ReadOnly = false;
                        break;
                    case "Skonto":
                        cs.HeaderText = "Netto-Skonto";
                        cs.ReadOnly = true;
                        break;
                    case "Bruttobetrag":
                        cs.HeaderText = "anzurechn. Bruttobetrag";
                        cs.ReadOnly = true;
                        break;
                    default:
                        cs.ReadOnly = true;
                        break;
                }
            }
            return cs;
        }

        /// <summary>
        /// Öffnen des Kostenträger-Formular abbrechen.
        /// </summary>
        /// <param name="sender">Quelle der Aufrufmethode.</param>
        /// <param name="e"><see cref="CancelEventArgs"/>.</param>
        private void AuswahlListe_ComboboxTypFormOpening(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the combo to the preset items instead of opening the edit form.
            e.Cancel = true;
        }

        /// <summary>
        /// Übernimmt die Selektierung aus einem anderen Formular.
        /// </summary>
        /// <param name="e">Enthält die zum übernehmenden Objekte.</param>
        public override void SetSelect(SelectEventArgs e)
        {
            // Selections from other forms are ignored on purpose; the list is fed only by its data
            // source.
            return;
        }

        /// <summary>
        /// Hat dieses Control ungesicherte Änderungen?
        /// </summary>
        public override bool HasChanges()
        {
            // Nothing is saved here, so the control never reports pending changes.
            return false;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);            
            // 
            // VorschussAbschlagAuswahlListe
            //            
            this.EnableAnsichten = false;
            this.Name = "VorschussAbschlagAuswahlListe";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Alle Datenzeilen speichern.
        /// </summary>
        public override void SaveChanges()
        {
        }

        /// <summary>
        /// Prüft ob die angegebene Zeile für die angegebene Spalte schreibgeschützt ist.
        /// </summary>
        protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
        {
            // A row is locked beyond the base rule when it is already credited elsewhere, is
            // itself an own invoice of this bill, or its invoice has credited rows that are own
            // invoices; the last cast assumes "#Rechnung" always holds an int.
            return base.isReadOnly(cs, row) || IsAbschlagAngerechnet(row) || IsRechnungAnsatzEigen(row.Row) || ExistAbschlägeInRechnung(row.Row.Table, (int)row["#Rechnung"]);
        }

        private bool IsAbschlagAngerechnet(DataRowView row)
        {
            // A credited row carries the target invoice id as int; DBNull or null means not yet
            // credited.
            return row["#Rechnung#angerechnet_in"] is int;
        }

        private bool IsRechnungAnsatzEigen(DataRow row)
        {
            // FirstOrDefault yields 0 when no id matches, so only positive invoice ids count as
            // own; this reads the static BerechnungsInfo, not the Berechnung property.
            return AbrechnungsartBerechnung.BerechnungsInfo.RechnungsIDs.FirstOrDefault(id => id.Equals(row["#Rechnung"])) > 0;
        }

        private bool ExistAbschlägeInRechnung(DataTable table, int rechnungsId)
        {
            // Finds rows credited into this invoice; if any of them is an own invoice of the bill,
            // the invoice stays locked so the chain is not broken.
            return table.Select($"[#Rechnung#angerechnet_in]={rechnungsId}").FirstOrDefault(row => IsRechnungAnsatzEigen(row)) != null;
        }
    }
}
