/*
 * Turns the add dialog's editors into a Gemarkung once the form closes with OK, and hands it to
 * the add command. For each level, a visible lookup supplies an existing location's ID and text. A
 * hidden lookup means the button edit's typed name stands for a new location, marked by ID -1 when
 * non-empty and null otherwise. Numeric fields are read as nullable doubles. Cancelling the dialog
 * adds nothing.
 */
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Gemarkungen.Data;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    public class AddGemarkungInitializer
    {
        public AddGemarkungInitializer(ICommand addGemarkungCommand, Form form, LookUpEdit lueLand, LookUpEdit lueBezirk,
            LookUpEdit lueKreis, LookUpEdit lueGemeinde, ButtonEdit beLand, ButtonEdit beBezirk, ButtonEdit beKreis, ButtonEdit beGemeinde,
            TextEdit name, TextEdit schlüssel, TextEdit bodenrichtwert, TextEdit hochwert, TextEdit rechtswert, TextEdit entfernung)
        {
            this.addGemarkungCommand = addGemarkungCommand;
            lookUpEditLand = lueLand;
            lookUpEditBezirk = lueBezirk;
            lookUpEditKreis = lueKreis;
            lookUpEditGemeinde = lueGemeinde;
            buttonEditLand = beLand;
            buttonEditBezirk = beBezirk;
            buttonEditKreis = beKreis;
            buttonEditGemeinde = beGemeinde;
            textEditName = name;
            textEditSchlüssel = schlüssel;
            textEditBodenrichtwert = bodenrichtwert;
            textEditHochwert = hochwert;
            textEditEntfernung = entfernung;
            textEditRechtswert = rechtswert;
            // The handler runs after the form has closed, so the editors are read in their final
            // state. It acts only for DialogResult.OK.
            form.FormClosed += (sender, e) =>
            {
                if (form.DialogResult == DialogResult.OK)
                    AddGemarkung();
            };
        }
        private void AddGemarkung()
        {
            var gemarkung = CreateGemarkung();
            addGemarkungCommand.Execute(gemarkung);
        }

        private Gemarkung CreateGemarkung()
        {
            int? landId, bezirkId, kreisId, gemeindeId;
            landId = GetLocationId(buttonEditLand, lookUpEditLand);
            bezirkId = GetLocationId(buttonEditBezirk, lookUpEditBezirk);
            kreisId = GetLocationId(buttonEditKreis, lookUpEditKreis);
            gemeindeId = GetLocationId(buttonEditGemeinde, lookUpEditGemeinde);
            var land = GetLocationName(buttonEditLand, lookUpEditLand);
            var bezirk = GetLocationName(buttonEditBezirk, lookUpEditBezirk);
            var kreis = GetLocationName(buttonEditKreis, lookUpEditKreis);
            var gemeinde = GetLocationName(buttonEditGemeinde, lookUpEditGemeinde);

            // The "as double?" casts yield null for any EditValue that is not a double, such as an
            // empty editor.
            var gemarkung = new Gemarkung
            {
                Land = land,
                Bezirk = bezirk,
                Kreis = kreis,
                Gemeinde = gemeinde,
                LandId = landId,
                BezirkId = bezirkId,
                KreisId = kreisId,
                GemeindeId = gemeindeId,
                Name = textEditName.Text,
                Schlüssel = textEditSchlüssel.Text,
                Bodenrichtwert = textEditBodenrichtwert.EditValue as double?,
                Hochwert = textEditHochwert.EditValue as double?,
                Entfernung = textEditEntfernung.EditValue as double?,
                Rechtswert = textEditRechtswert.EditValue as double?
            };
            return gemarkung;
        }

        /// <summary>
        /// A hidden lookup means the name was typed into the button edit.
        /// </summary>
        private string GetLocationName(ButtonEdit buttonEdit, LookUpEdit lookUpEdit)
        {
            if (!lookUpEdit.Visible)
                return buttonEdit.Text;
            return GetTextFrom(lookUpEdit);
        }

        /// <summary>
        /// A visible lookup returns its EditValue as an int, or null when no int is selected.
        /// Otherwise the button edit decides between -1 and null.
        /// </summary>
        private int? GetLocationId(ButtonEdit buttonEdit, LookUpEdit lookUpEdit)
        {
            if (!ExistValueFor(lookUpEdit))
                return GetLocationId(buttonEdit);
            return lookUpEdit.EditValue as int?;
        }

        private bool ExistValueFor(LookUpEdit lookUpEdit)
        {
            return lookUpEdit.Visible;
        }

        private bool ExistValueFor(ButtonEdit buttonEdit)
        {
            return buttonEdit.Visible && !string.IsNullOrEmpty(buttonEdit.Text);
        }

        /// <summary>
        /// -1 only when the button edit is visible and has text, meaning a new location should be
        /// created. Otherwise it returns null.
        /// </summary>
        private int? GetLocationId(ButtonEdit buttonEdit)
        {
            if (ExistValueFor(buttonEdit))
                return -1;
            return null;
        }

        /// <summary>
        /// Returns null when the lookup shows its NullText, so placeholder text is never taken as a
        /// location name.
        /// </summary>
        private string GetTextFrom(LookUpEdit lookUpEdit)
        {
            if (!HasTextChanged(lookUpEdit))
                return lookUpEdit.Text;
            return null;
        }

        private bool HasTextChanged(LookUpEdit lookUpEdit)
        {
            return lookUpEdit.Text == lookUpEdit.Properties.NullText;
        }

        private readonly ButtonEdit buttonEditLand;
        private readonly ButtonEdit buttonEditBezirk;
        private readonly ButtonEdit buttonEditKreis;
        private readonly ButtonEdit buttonEditGemeinde;
        private readonly LookUpEdit lookUpEditLand;
        private readonly LookUpEdit lookUpEditBezirk;
        private readonly LookUpEdit lookUpEditKreis;
        private readonly LookUpEdit lookUpEditGemeinde;
        private readonly ICommand addGemarkungCommand;
        private readonly TextEdit textEditName;
        private readonly TextEdit textEditSchlüssel;
        private readonly TextEdit textEditBodenrichtwert;
        private readonly TextEdit textEditHochwert;
        private readonly TextEdit textEditRechtswert;
        private readonly TextEdit textEditEntfernung;
    }
}
