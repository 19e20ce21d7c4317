/*
 * A user control whose single licence-gated button opens a dialog for choosing logged daily hours
 * per employee group, then copies the chosen rows into the shared hours table of the hosting
 * AbrechnungsartDetailForm. The form can call Open to show the dialog automatically. Clicking the
 * button shows it unconditionally. The dialog works on a copy of the shared StundenTableHelper, so
 * results are taken over only when the user confirms with OK, after which
 * MitarbeiterGruppenStundenChanged is raised.
 */
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms.Components;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Tätigkeitsarten = VELVORA.GEObüro.Data.Models.Tätigkeitsarten;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class MitarbeitergruppenAuswahl : UserControl
    {
        /// <summary>
        /// Kept out of designer serialization; it is created only outside design mode and is
        /// re-initialised each time the dialog opens.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ZusätzlicheStundenReader ZusätzlicheStundenReader { get; private set; }

        /// <summary>
        /// Innen, Aussen and Gesamt only report whether the matching list has been assigned.
        /// </summary>
        public bool Innen => ListeInnen != null;
        public bool Aussen => ListeAussen != null;
        public bool Gesamt => ListeGesamt != null;
        [DefaultValue(true)]
        public bool InKostatStundenÜbertragen { get; set; }

        [DefaultValue(null)]
        public MitarbeitergruppenListe ListeInnen { get; set; }

        [DefaultValue(null)]
        public MitarbeitergruppenListe ListeAussen { get; set; }

        [DefaultValue(null)]
        public MitarbeitergruppenListe ListeGesamt { get; set; }

        public event EventHandler MitarbeiterGruppenStundenChanged;

        public MitarbeitergruppenAuswahl()
        {
            InitializeComponent();
            // Matches the DefaultValue(true) attribute, so the designer does not write the default
            // out.
            InKostatStundenÜbertragen = true;
            if (!DesignMode)
            {
                // The reader is built only at run time because it needs the database instance.
                var tätigkeitsarten = new Tätigkeitsarten(GBDB.Instance);
                ZusätzlicheStundenReader = new ZusätzlicheStundenReader(tätigkeitsarten);
            }
        }

        protected virtual void OnMitarbeiterGruppenStundenChanged(object sender, EventArgs e)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a call on null.
            var eh = MitarbeiterGruppenStundenChanged;
            eh?.Invoke(sender, e);
        }

        public void Open(AbrechnungsartDetailForm form)
        {
            // The automatic search needs three things: the button is enabled by the licence, the
            // setting is switched on, and the current calculation is a KoStat calculation with
            // KoStat active.
            if (buttonTagebuch.Enabled && GEObüroMain.GBEinstellungen.ZeigeAuftragsstunden) // Erweiterungsmodul, welches in den Einstellungen ein/ausgeschaltet wird
            {
                // Automatisch nach Tagebuchdaten suchen.
                if (form.AbrechnungsartDetailControl.CurrentBerechnung is IKoStatBerechnung
                    && GEObüroMain.GBEinstellungen.IsKoStatAktiv())
                {
                    openTagebuchstunden(true, form);
                }
            }
        }

        private void buttonTagebuch_Click(object sender, EventArgs e)
        {
            // The cast yields null if the control is not hosted on an AbrechnungsartDetailForm.
            var form = FindForm() as AbrechnungsartDetailForm;
            openTagebuchstunden(false, form);
        }

        private void openTagebuchstunden(bool onlyIfRowsExist, AbrechnungsartDetailForm form)
        {
            var stdHelper = AbrechnungsartDetailControl.StundenTableHelper;
            // The dialog edits a copy, so a cancelled dialog leaves the shared table untouched.
            // The copy gets its own filter object that shares the original filter's Parameter.
            var tagesstdHelper = (StundenTableHelper)stdHelper.Copy();
            tagesstdHelper.UnterFilter = new StundenDataViewFilter();
            tagesstdHelper.UnterFilter.Parameter = stdHelper.UnterFilter.Parameter;
            using (var selectForm = new TagezeilenAuswahlForm(form.AbrechnungsartDetailControl.CurrentBerechnung, tagesstdHelper, ListeInnen, ListeAussen, ListeGesamt, form.AbrechnungsartDetailControl.KoStatInnenListe, form.AbrechnungsartDetailControl.KoStatAussenListe, this.InKostatStundenÜbertragen))
            {
                selectForm.Icon = (form).Icon;
                ZusätzlicheStundenReader.Init(form.AbrechnungsartDetailControl.CurrentBerechnung, stdHelper);
                // Because && binds tighter than ||, this means "not automatic, or rows exist". The
                // automatic call from Open therefore skips the dialog when there are no rows.
                if (onlyIfRowsExist && selectForm.ExistRows() || !onlyIfRowsExist)
                {
                    if (selectForm.ShowDialog(form) == DialogResult.OK)
                    {
                        // Only on OK are the copy's rows merged back into the shared helper, and
                        // listeners are notified.
                        stdHelper.ÜbernehmeDaten(tagesstdHelper.DataTable);
                        OnMitarbeiterGruppenStundenChanged(this, EventArgs.Empty);
                    }
                }
            }
            // Runs whatever the dialog result was, unhooking the copy and its filter once the
            // dialog has been disposed.
            tagesstdHelper.DetachEvents();
            tagesstdHelper.UnterFilter.DetachEvents();
        }
    }
}
