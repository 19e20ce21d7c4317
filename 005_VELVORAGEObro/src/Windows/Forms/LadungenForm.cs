/*
 * Shows a given LadungenControl in a form without a minimize button, sized to the control, under
 * the title and online help name for Vor-Ort-Termin correspondence.
 */
using System.Windows.Forms;

using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.VorOrtTermin.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// FormBase form for LadungenControl
    /// </summary>
    public class LadungenForm : GBForm
    {
        LadungenControl control;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="control">Control to display on this form</param>
        public LadungenForm(LadungenControl control)
        {
            this.control = control;
            InitForm();
            AddControl();
        }

        private void InitForm()
        {
            MinimizeBox = false;

            this.Name = this.Text = "Schriftverkehr zum Vor-Ort-Termin";
            this.OnlineHelpName = "FormLadungen";
        }

        private void AddControl()
        {
            // The form takes the control's size before the control is docked to fill it, so the
            // form opens at the control's own size.
            this.Size = control.Size;
            control.Dock = DockStyle.Fill;
            this.Controls.Add(control);
        }
    }
}
