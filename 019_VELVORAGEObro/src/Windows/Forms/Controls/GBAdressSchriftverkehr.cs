/*
 * Lets the user write a letter to one address from an RTF template. SetSelect takes the address
 * id, shows the address details, sets the date to now and the creator to the current user, and
 * makes Enter trigger print. DoPrint needs a selected template. It creates an assistant with the
 * date and a search path, passes it the creator and address ids, renders the template, then closes
 * and disposes the assistant. The template edit button is enabled only while the selected file is
 * accessible.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAdressSchriftverkehr : VorlageSchriftverkehrsControl
    {
        private readonly EditRtfTemplate editRtfTemplate;
        private int _adressid;
        private Adresse adresse = new Adresse();

        public GBAdressSchriftverkehr(EditRtfTemplate editRtfTemplate)
        {
            this.editRtfTemplate = editRtfTemplate;
            InitializeComponent();
            // Templates are listed from the "Adressen\" folder and filtered to .rtf files. This
            // folder is also the first entry of the assistant's search path in DoFormular.
            comboVorlagen.Pfad = "Adressen\\";
            comboVorlagen.Suchmuster = "*.rtf";
            AdrDetails.anrede = true;
        }

        public override void SetSelect(SelectEventArgs e)
        {
            // int.Parse throws on a non-numeric id; both the address object and _adressid receive
            // the same value.
            adresse.ID = int.Parse(e.ElementId);
            _adressid = Convert.ToInt32(e.ElementId);
            this.UpdateAdressDetails();
            Datum.Value = DateTime.Now;
            comboErsteller.SelectedValue = GBForm.UserID;
            FindForm().AcceptButton = this.ButtonPrint;
            this.ResetId(e);
        }

        protected void ResetId(SelectEventArgs e)
        {
            // Only a FormDetail host gets the id; other hosting forms are left unchanged.
            FormDetail f = FindForm() as FormDetail;
            if (f != null)
            {
                int id = Convert.ToInt32(e.ElementId);
                f.SetID(id);
            }
        }

        private void ButtonVorlage_Click(object sender, EventArgs e)
        {
            if (comboVorlagen.SelectedItem == null)
            {
                return;
            }
            string path = ((FileListComboBox.DateiInformation)comboVorlagen.SelectedItem).Datei;
            editRtfTemplate.Edit(path);
        }

        protected override void DoPrint(bool voransicht)
        {
            if (comboVorlagen.SelectedIndex > -1)
            {
                base.DoPrint(voransicht);
                // ass is created inside DoFormular only when it is null. Because it is closed and
                // disposed below, each print starts with a fresh assistant.
                this.DoFormular(voransicht, ref ass);
                if (!voransicht)
                {
                    // After a real print, but not a preview, the template selection is cleared, so
                    // the next print needs a new choice.
                    comboVorlagen.SelectedIndex = -1;
                }
                if (ass != null)
                {
                    ass.Close();
                    ass.Dispose();
                    ass = null;
                }
            }
            else
            {
                ErrorMessage(ml.ml_string(2038, "Die Vorlage wurde nicht angegeben."));
            }
        }

        private bool DoFormular(bool voransicht, ref GBSchriftverkehrAssistent ass)
        {
            string vorlage = ((FileListComboBox.DateiInformation)comboVorlagen.SelectedItem).Datei;
            if (vorlage != null)
            {
                if (ass == null)
                {
                    ass = this.getNewSchriftverkehrsAssistent(true);
                    ass.Datum = (System.DateTime)Datum.Value;
                    // Joins the template folder and the configured template path with a semicolon,
                    // e.g. "Adressen\;" followed by Vorlagenpfad.
                    ass.Suchpfad = comboVorlagen.Pfad + ";" + GEObüroMain.GBEinstellungen.Vorlagenpfad;
                    ass.Show();
                }
                // Requires a selected creator, because unboxing a null SelectedValue throws.
                ass.Benutzer.ID = (int)comboErsteller.SelectedValue;
                ass.Adresse.ID = Convert.ToInt32(_adressid);

                return ass.DoRtfFile(vorlage, voransicht);
            }
            return true;
        }

        private void UpdateAdressDetails()
        {
            this.AdrDetails.SetSelect(new SelectEventArgs("Adresse", _adressid));
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.FindForm().Close();
        }

        private void comboErsteller_Changed(object sender, EventArgs e)
        {
            // An emptied creator box falls back to the current user name.
            if (comboErsteller.Text == "")
            {
                comboErsteller.Text = GEObüroMain.UserName;
            }
        }

        private void comboVorlagen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboVorlagen.SelectedItem is FileListComboBox.DateiInformation fileInfo)
            {
                // If the selection is not a DateiInformation, the button keeps its previous state.
                ButtonVorlage.Enabled = DokumentenManagement.IsFileAccessible(fileInfo.Datei);
            }
        }
    }
}
