/*
 * A combo box for filtering scheduler resources by group. The constructor fills it with four fixed
 * entries carrying negative values, then one entry per row of GBMitarbeitergruppe. When the
 * selection changes, every resource in the assigned Storage is shown or hidden according to the
 * selected value. Storage must be set before selections have any effect on the scheduler.
 */
using DevExpress.XtraScheduler;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;
namespace VELVORA.Terminkalender.Controls
{
    public class TerminGruppeCombobox : VELVORA.GEObüro.Windows.Forms.Controls.TypComboBox
    {
        public DevExpress.XtraScheduler.SchedulerStorage Storage { get; set; }

        /// <summary>
        /// These negative values mark the fixed pseudo-entries; any other selected value is treated
        /// as a group ID in SetResourceVisibility.
        /// </summary>
        public new const int MITARBEITER = -2;
        public new const int FAHRZEUGE = -3;
        public new const int INSTRUMENTE = -4;
        public const int KEINE = -5;

        private Container components;

        public TerminGruppeCombobox()
        {
            InitializeComponent();
            // In design mode the constructor returns before touching the database, so the list
            // stays empty.
            if (DesignMode) { return; }

            ArrayList list = new ArrayList();
            list.Add(new ComboItem(MultiLang.ml.ml_string(283, "<Mitarbeiter>"), MITARBEITER));
            list.Add(new ComboItem(MultiLang.ml.ml_string(290, "<Fahrzeuge>"), FAHRZEUGE));
            list.Add(new ComboItem(MultiLang.ml.ml_string(291, "<Instrumente>"), INSTRUMENTE));
            list.Add(new ComboItem(MultiLang.ml.ml_string(284, "<Keine>"), KEINE));
            string cmdStr = "SELECT ID,Name FROM GBMitarbeitergruppe;";
            // Each row read here becomes one group entry, listed after the four fixed entries.
            using (OleDbCommand cmd = GBDB.Instance.CreateCommand(cmdStr))
            {
                using (OleDbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(new MitarbeitergruppeItem(reader));
                    }
                }
            }
            Typ = "TerminGruppe";
            SetStartItems((ComboItem[])list.ToArray(typeof(ComboItem)));
            if (!GEObüroMain.DesignTime)
            {
                GetNextItems();
            }
            // The handler is attached only after the items are set up, so changes made while
            // filling the list do not reach it.
            SelectedValueChanged += TerminGruppeCombobox_SelectedValueChanged;
        }

        private void TerminGruppeCombobox_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // Without a Storage, a selection change only updates the combo box itself.
            if (Storage != null)
            {
                // Wrapping the loop in BeginUpdate and EndUpdate lets the scheduler take all
                // visibility changes as one batch.
                Storage.BeginUpdate();
                foreach (Resource item in Storage.Resources.Items)
                {
                    // The cast requires SelectedValue to hold an int.
                    SetResourceVisibility(item, (int)SelectedValue);
                }
                Storage.EndUpdate();
            }
        }

        /// <summary>
        /// Sets Visible from the resource's Typ and Gruppe custom fields. For example, a group ID
        /// of 7 shows only Mitarbeiter resources whose Gruppe is 7, while KEINE hides every
        /// resource.
        /// </summary>
        void SetResourceVisibility(DevExpress.XtraScheduler.Resource res, int groupID)
        {
            switch (groupID)
            {
                case MITARBEITER: res.Visible = (int)res.CustomFields["Typ"] == (int)GBResourceItemsContainer.TerminResourceItem.ResourceTypen.Mitarbeiter; break;
                case FAHRZEUGE: res.Visible = (int)res.CustomFields["Typ"] == (int)GBResourceItemsContainer.TerminResourceItem.ResourceTypen.Fahrzeug; break;
                case INSTRUMENTE: res.Visible = (int)res.CustomFields["Typ"] == (int)GBResourceItemsContainer.TerminResourceItem.ResourceTypen.GEOGERAT; break;
                case KEINE: res.Visible = false; break;
                default: res.Visible = ((int)res.CustomFields["Typ"] == (int)GBResourceItemsContainer.TerminResourceItem.ResourceTypen.Mitarbeiter) && ((int)res.CustomFields["Gruppe"] == groupID); break;
            }
        }

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the designer container created in InitializeComponent.
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// A combo entry for one employee group, whose display name is put in angle brackets to
        /// match the fixed entries.
        /// </summary>
        public class MitarbeitergruppeItem : VELVORA.Core.Forms.Controls.GEObüroComboBox.SQLComboItem
        {
            public MitarbeitergruppeItem(string name, object wert) : base(name, wert)
            {
                init();
            }

            public MitarbeitergruppeItem(OleDbDataReader dr) : base(dr)
            {
                init();
            }

            void init()
            {
                // Reads the Name property and writes the name field, so a group named Vermessung
                // is shown as <Vermessung>.
                this.name = string.Format("<{0}>", Name);
            }
        }
    }

}
