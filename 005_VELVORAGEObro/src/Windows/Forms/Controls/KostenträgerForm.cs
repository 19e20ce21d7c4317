using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The dialog in which the cost bearers of an order are edited: it shows the given list in a
    /// KostenträgerListe, together with the other addresses of the order, and on Ok takes the
    /// active rows back into that same list. Abbruch leaves the list as it was.
    /// </summary>
    public class KostenträgerForm : XtraForm
    {
        private readonly List<GBComboBoxKostenträger.KostenträgerItem> kostenträger;
        private KostenträgerListe kostenträgerListe;
        private PanelControl panelButtons;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonAbbruch;

        public KostenträgerForm(List<GBComboBoxKostenträger.KostenträgerItem> kostenträger)
        {
            this.kostenträger = kostenträger;
            InitializeComponent();
            Load += KostenträgerForm_Load;
            simpleButtonOk.Click += (_, __) => kostenträgerListe.AcceptToArrayList();
        }

        /// <summary>
        /// The order whose cost bearers are edited; its addresses and those of its main order are
        /// offered.
        /// </summary>
        public int AuftragsID { get; set; } = -1;

        private void KostenträgerForm_Load(object sender, EventArgs e)
        {
            kostenträgerListe.AuftragsID = AuftragsID;
            kostenträgerListe.SetKostenträgerListe(kostenträger);
        }

        private void InitializeComponent()
        {
            kostenträgerListe = new KostenträgerListe();
            panelButtons = new PanelControl();
            simpleButtonOk = new SimpleButton();
            simpleButtonAbbruch = new SimpleButton();
            panelButtons.SuspendLayout();
            SuspendLayout();

            kostenträgerListe.Dock = DockStyle.Fill;
            kostenträgerListe.Name = "kostenträgerListe";

            simpleButtonOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            simpleButtonOk.DialogResult = DialogResult.OK;
            simpleButtonOk.Location = new System.Drawing.Point(424, 9);
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.Size = new System.Drawing.Size(80, 22);
            simpleButtonOk.Text = "Ok";

            simpleButtonAbbruch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            simpleButtonAbbruch.DialogResult = DialogResult.Cancel;
            simpleButtonAbbruch.Location = new System.Drawing.Point(510, 9);
            simpleButtonAbbruch.Name = "simpleButtonAbbruch";
            simpleButtonAbbruch.Size = new System.Drawing.Size(80, 22);
            simpleButtonAbbruch.Text = "Abbruch";

            panelButtons.Controls.Add(simpleButtonOk);
            panelButtons.Controls.Add(simpleButtonAbbruch);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new System.Drawing.Size(600, 40);

            CancelButton = simpleButtonAbbruch;
            ClientSize = new System.Drawing.Size(600, 350);
            Controls.Add(kostenträgerListe);
            Controls.Add(panelButtons);
            Name = "KostenträgerForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Kostenträger";
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
