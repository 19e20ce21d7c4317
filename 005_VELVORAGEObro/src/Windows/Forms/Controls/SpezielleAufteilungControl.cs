/*
 * Adds a checkbox on its own panel to the split control it inherits from, so the bookings within
 * one split can be split a second time. SetValue writes a total into the "Anteil" column of the
 * last row of the inherited split list, but only while its group box is enabled and its grid is
 * bound to a DataTable.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
    /// Diese Control für eine zweite Aufteilung der Buchungen innerhalb einer
    /// Aufteilung anbieten.
	/// </summary>
    public class SpezielleAufteilungControl : AufteilungsControl
    {
        private System.ComponentModel.Container components;
        public GBCheckBox checkboxAufteilen;
        private GBPanel panel;

        public SpezielleAufteilungControl()
		{
			InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVORA.GEObüro.Windows.Forms.Controls.SpezielleAufteilungControl));
            this.panel = new VELVORA.Core.Forms.GBPanel();
            this.checkboxAufteilen = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.groupBoxGesamt.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.aufteilungsListeGesamt, "aufteilungsListeGesamt");
            resources.ApplyResources(this.groupBoxGesamt, "groupBoxGesamt");

            this.panel.Controls.Add(this.checkboxAufteilen);
            resources.ApplyResources(this.panel, "panel");
            this.panel.Name = "panel";

            resources.ApplyResources(this.checkboxAufteilen, "checkboxAufteilen");
            this.checkboxAufteilen.Name = "checkboxAufteilen";

            this.Controls.Add(this.panel);
            this.Name = "SpezielleAufteilungControl";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel, 0);
            this.Controls.SetChildIndex(this.groupBoxGesamt, 0);
            this.groupBoxGesamt.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private float gesamtValue;
        /// <summary>
        /// Only the last row receives the value; for example, with three rows, Rows[2]["Anteil"] is
        /// set. An empty table or a disabled group box leaves the grid unchanged, though the value
        /// is still stored.
        /// </summary>
        public void SetValue(float value)
        {
            gesamtValue = value;
            if (groupBoxGesamt.Enabled)
            {
                if (aufteilungsListeGesamt.DataGrid.DataSource is DataTable dataTable)
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        dataTable.Rows[dataTable.Rows.Count - 1]["Anteil"] = value;
                    }
                }
            }
        }
    }
}
