/*
 * Copies one section into a target order chosen by the user, using the copy logic inherited from
 * the order-copy form. The protected constructor builds the layout, hides the creation-date item
 * and fills the name combo from the database. The public constructor then stores the source ID,
 * filters and preselects the order combo, and loads the source's order type. On OK, the inherited
 * fields are set and createAuftrag runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class AbschnittKopierenForm : AuftragKopierenForm
    {
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private GBComboBoxAuftrag comboBoxAuftrag;
        /// <summary>
        /// Stays -1 if only the protected constructor runs.
        /// </summary>
        private int abschnittID = -1;

        protected AbschnittKopierenForm()
        {
            InitializeComponent();
            gbDateTimePickerAnlegeDatumitem.Visibility = LayoutVisibility.Never;
            InitComboName();
        }

        /// <summary>
        /// this() runs first, so the combos are built and filled before any value is selected here.
        /// </summary>
        public AbschnittKopierenForm(int abschnittID, int zielAuftragID): this()
        {
            this.abschnittID = abschnittID;
            comboBoxAuftrag.Filter = ml.ml_string( 4435,"Abschnitt is null");
            comboBoxAuftrag.SelectedValue = zielAuftragID;
            // ExecuteScalar returns the first column of the first row read for the source ID.
            gbComboBoxUniversalAuftragsArt.SelectedValue = GBDB.Instance.CreateCommand("select #auftragsart from gbauftrag where id=" + abschnittID.ToString()).ExecuteScalar();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager a = new ComponentResourceManager(typeof(AbschnittKopierenForm));
            comboBoxAuftrag = new GBComboBoxAuftrag();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            checkBoxInfo.Properties.BeginInit();
            checkBoxArchivflag.Properties.BeginInit();
            checkBoxNebenkosten.Properties.BeginInit();
            checkBoxAbschnitte.Properties.BeginInit();
            checkBoxVorgänge.Properties.BeginInit();
            checkBoxBemerkungen.Properties.BeginInit();
            checkBoxAdressen.Properties.BeginInit();
            gbCheckBoxUnterAuftragsNummer.Properties.BeginInit();
            gbCheckBoxAlsHauptauftrag.Properties.BeginInit();
            checkBoxBetreff.Properties.BeginInit();
            checkBoxAuftragsdaten.Properties.BeginInit();
            checkBoxSchätzungen.Properties.BeginInit();
            checkBoxAuftragslisten.Properties.BeginInit();
            gbCheckBoxVerantwortlicher.Properties.BeginInit();
            gbCheckBoxNotizen.Properties.BeginInit();
            gbCheckBoxAlsHauptauftragVonQuelle.Properties.BeginInit();
            AuftragKopierenFormlayoutControl1ConvertedLayout.BeginInit();
            AuftragKopierenFormlayoutControl1ConvertedLayout.SuspendLayout();
            groupBox2item.BeginInit();
            gbDateTimePickerAnlegeDatumitem.BeginInit();
            gbCheckBoxAlsHauptauftragVonQuelleitem.BeginInit();
            gbCheckBoxAlsHauptauftragitem.BeginInit();
            gbCheckBoxUnterAuftragsNummeritem.BeginInit();
            layoutControlGroup2.BeginInit();
            layoutControlItem1.BeginInit();
            layoutControlItem2.BeginInit();
            SuspendLayout();
            // 
            // buttonOk
            // 
            buttonOk.Appearance.Options.UseTextOptions = true;
            buttonOk.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            buttonOk.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            a.ApplyResources(buttonOk, "buttonOk");
            // 
            // buttonCancel
            // 
            this.buttonCancel.Appearance.Options.UseTextOptions = true;
            this.buttonCancel.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.buttonCancel.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            a.ApplyResources(buttonCancel, "buttonCancel");
            // 
            // checkBoxInfo
            // 
            a.ApplyResources(checkBoxInfo, "checkBoxInfo");
            checkBoxInfo.Properties.Appearance.Options.UseTextOptions = true;
            checkBoxInfo.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkBoxInfo.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // checkBoxArchivflag
            // 
            a.ApplyResources(checkBoxArchivflag, "checkBoxArchivflag");
            checkBoxArchivflag.Properties.Appearance.Options.UseTextOptions = true;
            checkBoxArchivflag.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkBoxArchivflag.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // checkBoxNebenkosten
            // 
            a.ApplyResources(checkBoxNebenkosten, "checkBoxNebenkosten");
            checkBoxNebenkosten.Properties.Appearance.Options.UseTextOptions = true;
            checkBoxNebenkosten.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkBoxNebenkosten.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // checkBoxAbschnitte
            // 
            a.ApplyResources(checkBoxAbschnitte, "checkBoxAbschnitte");
            checkBoxAbschnitte.Properties.Appearance.Options.UseTextOptions = true;
            checkBoxAbschnitte.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkBoxAbschnitte.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // checkBoxVorgänge
            // 
            a.ApplyResources(checkBoxVorgänge, "checkBoxVorgänge");
            checkBoxVorgänge.Properties.Appearance.Options.UseTextOptions = true;
            checkBoxVorgänge.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkBoxVorgänge.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // checkBoxBemerkungen
            // 
            a.ApplyResources(checkBoxBemerkungen, "checkBoxBemerkungen");
            checkBoxBemerkungen.Properties.Appearance.Options.UseTextOptions = true;
            checkBoxBemerkungen.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkBoxBemerkungen.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // checkBoxAdressen
            // 
            a.ApplyResources(checkBoxAdressen, "checkBoxAdressen");
            checkBoxAdressen.Properties.Appearance.Options.UseTextOptions = true;
            checkBoxAdressen.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkBoxAdressen.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // gbTextBoxAuftragsNummer
            // 
            a.ApplyResources(gbTextBoxAuftragsNummer, "gbTextBoxAuftragsNummer");
            // 
            // gbComboBoxUniversalAuftragsArt
            // 
            a.ApplyResources(gbComboBoxUniversalAuftragsArt, "gbComboBoxUniversalAuftragsArt");
            // 
            // gbDateTimePickerAnlegeDatum
            // 
            a.ApplyResources(gbDateTimePickerAnlegeDatum, "gbDateTimePickerAnlegeDatum");
            // 
            // gbCheckBoxUnterAuftragsNummer
            // 
            a.ApplyResources(gbCheckBoxUnterAuftragsNummer, "gbCheckBoxUnterAuftragsNummer");
            gbCheckBoxUnterAuftragsNummer.Properties.Appearance.Options.UseTextOptions = true;
            gbCheckBoxUnterAuftragsNummer.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            gbCheckBoxUnterAuftragsNummer.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // gbCheckBoxAlsHauptauftrag
            // 
            a.ApplyResources(gbCheckBoxAlsHauptauftrag, "gbCheckBoxAlsHauptauftrag");
            gbCheckBoxAlsHauptauftrag.Properties.Appearance.Options.UseTextOptions = true;
            gbCheckBoxAlsHauptauftrag.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            gbCheckBoxAlsHauptauftrag.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // btnNächste
            // 
            this.btnNächste.Appearance.Options.UseTextOptions = true;
            this.btnNächste.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.btnNächste.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.btnNächste.ImageOptions.Image = (Image)a.GetObject("btnNächste.ImageOptions.Image");
            this.btnNächste.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            a.ApplyResources(btnNächste, "btnNächste");
            // 
            // checkBoxBetreff
            // 
            a.ApplyResources(checkBoxBetreff, "checkBoxBetreff");
            checkBoxBetreff.Properties.Appearance.Options.UseTextOptions = true;
            checkBoxBetreff.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkBoxBetreff.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // checkBoxAuftragsdaten
            // 
            a.ApplyResources(checkBoxAuftragsdaten, "checkBoxAuftragsdaten");
            checkBoxAuftragsdaten.Properties.Appearance.Options.UseTextOptions = true;
            checkBoxAuftragsdaten.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkBoxAuftragsdaten.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // checkBoxSchätzungen
            // 
            a.ApplyResources(checkBoxSchätzungen, "checkBoxSchätzungen");
            checkBoxSchätzungen.Properties.Appearance.Options.UseTextOptions = true;
            checkBoxSchätzungen.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkBoxSchätzungen.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // checkBoxAuftragslisten
            // 
            a.ApplyResources(checkBoxAuftragslisten, "checkBoxAuftragslisten");
            checkBoxAuftragslisten.Properties.Appearance.Options.UseTextOptions = true;
            checkBoxAuftragslisten.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkBoxAuftragslisten.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // gbCheckBoxVerantwortlicher
            // 
            a.ApplyResources(gbCheckBoxVerantwortlicher, "gbCheckBoxVerantwortlicher");
            gbCheckBoxVerantwortlicher.Properties.Appearance.Options.UseTextOptions = true;
            gbCheckBoxVerantwortlicher.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            gbCheckBoxVerantwortlicher.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // gbCheckBoxNotizen
            // 
            a.ApplyResources(gbCheckBoxNotizen, "gbCheckBoxNotizen");
            gbCheckBoxNotizen.Properties.Appearance.Options.UseTextOptions = true;
            gbCheckBoxNotizen.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            gbCheckBoxNotizen.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // gbCheckBoxAlsHauptauftragVonQuelle
            // 
            a.ApplyResources(gbCheckBoxAlsHauptauftragVonQuelle, "gbCheckBoxAlsHauptauftragVonQuelle");
            gbCheckBoxAlsHauptauftragVonQuelle.Properties.Appearance.Options.UseTextOptions = true;
            gbCheckBoxAlsHauptauftragVonQuelle.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            gbCheckBoxAlsHauptauftragVonQuelle.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            // 
            // AuftragKopierenFormlayoutControl1ConvertedLayout
            // 
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(comboBoxAuftrag);
            a.ApplyResources(AuftragKopierenFormlayoutControl1ConvertedLayout, "AuftragKopierenFormlayoutControl1ConvertedLayout");
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(comboBoxAuftrag, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(buttonOk, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(buttonCancel, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(gbCheckBoxUnterAuftragsNummer, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(btnNächste, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(gbCheckBoxAlsHauptauftrag, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(gbCheckBoxAlsHauptauftragVonQuelle, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(gbDateTimePickerAnlegeDatum, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(gbComboBoxUniversalAuftragsArt, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(gbTextBoxAuftragsNummer, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(checkBoxSchätzungen, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(checkBoxAdressen, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(checkBoxBemerkungen, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(checkBoxVorgänge, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(checkBoxAbschnitte, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(checkBoxNebenkosten, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(checkBoxArchivflag, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(checkBoxInfo, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(checkBoxBetreff, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(checkBoxAuftragsdaten, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(checkBoxAuftragslisten, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(gbCheckBoxVerantwortlicher, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(gbCheckBoxNotizen, 0);
            AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.SetChildIndex(comboBoxAbschnittName, 0);
            // 
            // groupBox2item
            // 
            groupBox2item.Items.AddRange(new BaseLayoutItem[] {
            layoutControlItem2});
            groupBox2item.Size = new System.Drawing.Size(349, 242);
            // 
            // gbDateTimePickerAnlegeDatumitem
            // 
            gbDateTimePickerAnlegeDatumitem.Size = new System.Drawing.Size(325, 24);
            gbDateTimePickerAnlegeDatumitem.TextSize = new System.Drawing.Size(69, 13);
            // 
            // gbCheckBoxAlsHauptauftragVonQuelleitem
            // 
            gbCheckBoxAlsHauptauftragVonQuelleitem.Location = new System.Drawing.Point(0, 173);
            gbCheckBoxAlsHauptauftragVonQuelleitem.Size = new System.Drawing.Size(325, 24);
            gbCheckBoxAlsHauptauftragVonQuelleitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // gbCheckBoxAlsHauptauftragitem
            // 
            gbCheckBoxAlsHauptauftragitem.Location = new System.Drawing.Point(0, 149);
            gbCheckBoxAlsHauptauftragitem.Size = new System.Drawing.Size(325, 24);
            gbCheckBoxAlsHauptauftragitem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // gbCheckBoxUnterAuftragsNummeritem
            // 
            gbCheckBoxUnterAuftragsNummeritem.Location = new System.Drawing.Point(0, 125);
            gbCheckBoxUnterAuftragsNummeritem.Size = new System.Drawing.Size(325, 24);
            gbCheckBoxUnterAuftragsNummeritem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.Location = new System.Drawing.Point(0, 74);
            layoutControlGroup2.Size = new System.Drawing.Size(325, 26);
            layoutControlGroup2.Visibility = LayoutVisibility.Never;
            // 
            // comboBoxAbschnittName
            // 
            a.ApplyResources(comboBoxAbschnittName, "comboBoxAbschnittName");
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Location = new System.Drawing.Point(0, 100);
            layoutControlItem1.Size = new System.Drawing.Size(325, 25);
            layoutControlItem1.TextSize = new System.Drawing.Size(69, 13);
            layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            // 
            // comboBoxAuftrag
            // 
            a.ApplyResources(comboBoxAuftrag, "comboBoxAuftrag");
            comboBoxAuftrag.Name = "comboBoxAuftrag";
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = comboBoxAuftrag;
            layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(325, 25);
            a.ApplyResources(layoutControlItem2, "layoutControlItem2");
            layoutControlItem2.TextSize = new System.Drawing.Size(69, 13);
            // 
            // AbschnittKopierenForm
            // 
            a.ApplyResources(this, "$this");
            this.IconOptions.Icon = (Icon)a.GetObject("AbschnittKopierenForm.IconOptions.Icon");
            Name = "AbschnittKopierenForm";
            checkBoxInfo.Properties.EndInit();
            checkBoxArchivflag.Properties.EndInit();
            checkBoxNebenkosten.Properties.EndInit();
            checkBoxAbschnitte.Properties.EndInit();
            checkBoxVorgänge.Properties.EndInit();
            checkBoxBemerkungen.Properties.EndInit();
            checkBoxAdressen.Properties.EndInit();
            gbCheckBoxUnterAuftragsNummer.Properties.EndInit();
            gbCheckBoxAlsHauptauftrag.Properties.EndInit();
            checkBoxBetreff.Properties.EndInit();
            checkBoxAuftragsdaten.Properties.EndInit();
            checkBoxSchätzungen.Properties.EndInit();
            checkBoxAuftragslisten.Properties.EndInit();
            gbCheckBoxVerantwortlicher.Properties.EndInit();
            gbCheckBoxNotizen.Properties.EndInit();
            gbCheckBoxAlsHauptauftragVonQuelle.Properties.EndInit();
            AuftragKopierenFormlayoutControl1ConvertedLayout.EndInit();
            AuftragKopierenFormlayoutControl1ConvertedLayout.ResumeLayout(false);
            groupBox2item.EndInit();
            gbDateTimePickerAnlegeDatumitem.EndInit();
            gbCheckBoxAlsHauptauftragVonQuelleitem.EndInit();
            gbCheckBoxAlsHauptauftragitem.EndInit();
            gbCheckBoxUnterAuftragsNummeritem.EndInit();
            layoutControlGroup2.EndInit();
            layoutControlItem1.EndInit();
            layoutControlItem2.EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Wird aufgerufen um sämtliche vorhanden ABschnittsnamen zu laden
        /// </summary>
        private void InitComboName()
        {
            //Füllt im Konstruktor die ComboBox mit den vorhandenen Abschnittsnamen
            if(Designer.DesignMode)
            {
                // In design mode no query runs, so the name list stays empty.
                return;
            }
            string abschnitte = "select distinct Abschnittname from GBAuftrag where Abschnittname is not null order by Abschnittname";
            using(var reader = GBDB.Instance.CreateCommand(abschnitte).ExecuteReader())
            {
                while(reader.Read())
                {
                    // DISTINCT plus ORDER BY give a sorted list with each name once.
                    this.comboBoxAbschnittName.Items.Add(reader.GetValue(0).ToString());
                }
            }
            //ComboSettings
            this.comboBoxAbschnittName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            // Append completes typed text from these list items only.
            this.comboBoxAbschnittName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        }

        protected override void buttonOk_Click(object sender, EventArgs e)
        {
            // Richtigen HAuptauftrag auswählen
            object zielAuftragID = comboBoxAuftrag.SelectedValue;
            // Only a chosen order yields an int; otherwise the message is shown.
            if(zielAuftragID is int)
            {
                // The inherited source field receives the section ID, not an order ID.
                this.auftragID = abschnittID; // der Auftrag der Kopiert werden soll
                this.zielHauptAuftragID = (int)zielAuftragID;
                createAuftrag(false, null,this.comboBoxAbschnittName.Text ,DateTime.Now, false);
                return;
            }

            MessageBox.Show(this, ml.ml_string(2009,"Bitte wählen Sie den Auftrag zu dem der Abschnitt kopiert werden soll."), ml.ml_string(78, "Abschnitt kopieren"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            // None keeps the dialog open so the user can choose an order.
            DialogResult = System.Windows.Forms.DialogResult.None;
        }
    }
}
