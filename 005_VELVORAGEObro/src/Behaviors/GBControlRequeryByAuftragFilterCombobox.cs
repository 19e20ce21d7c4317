/*
 * Makes a control refresh itself whenever the main form's order filter combobox changes selection.
 * The subscription is removed again when the control is disposed.
 */
using System;

using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Behaviors
{
    public class GBControlRequeryByAuftragFilterCombobox
    {
        private readonly GBControl control;

        public GBControlRequeryByAuftragFilterCombobox(GBControl control)
        {
            this.control = control;
            GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged += this.AuftragFilterCombobox_SelectedIndexChanged;
            control.Disposed += this.Control_Disposed;
        }

        private void AuftragFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.control.OnAktualisieren();
        }

        private void Control_Disposed(object sender, EventArgs e)
        {
            // The combobox belongs to the main form; without removing the handler, the combobox
            // would keep calling refresh on the disposed control.
            GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= this.AuftragFilterCombobox_SelectedIndexChanged;
        }
    }
}
