/*
 * Copies staff-group hours from two source lists, inner and outer, into the matching KoStat lists
 * on the hosting AbrechnungsartDetailForm. A copy runs when the assigned button is clicked, when a
 * group selection reports changed hours, or when a source grid is left while its target still has
 * no hours. The host form is found lazily from the button, so Button must be set before any
 * transfer runs. Hooking is deferred: setting a source list only subscribes its Load event, and
 * that first Load attaches the grid Leave and selection handlers. Each transfer commits pending
 * grid edits, runs MitarbeitergruppenStundenTransfer over the two DataViews and writes the
 * target's first binding back.
 */
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    public class KoStatStundenExchange : Component
    {
        /// <summary>
        /// Only the source lists are stored; the KoStat target lists are read from the host form on
        /// each access.
        /// </summary>
        private MitarbeitergruppenListe? stundenInnenListe;
        private MitarbeitergruppenListe? stundenAußenListe;
        private AbrechnungsartDetailForm? abrechnungsartDetailForm;
        private SimpleButton? button;

        [DefaultValue(null)]
        public MitarbeitergruppenListe? StundenInnenListe
        {
            get { return stundenInnenListe; }
            // Moves the Load subscription from the old list to the new one, so a list that is
            // replaced before it loads never triggers the attach step.
            set
            {
                if (stundenInnenListe != null)
                {
                    stundenInnenListe.Load -= Stunden_Load;
                }

                stundenInnenListe = value;

                if (stundenInnenListe != null)
                {
                    stundenInnenListe.Load += Stunden_Load;
                }
            }
        }

        /// <summary>
        /// Resolved once from the button's form and then cached; SetButton clears the cache. The
        /// cast expects the button to sit on an AbrechnungsartDetailForm, and the lookup requires
        /// Button to be set.
        /// </summary>
        private AbrechnungsartDetailForm? AbrechnungsartDetailForm
        {
            get
            {
                if (abrechnungsartDetailForm == null)
                {
                    abrechnungsartDetailForm = (AbrechnungsartDetailForm?)button!.FindForm();
                }

                return abrechnungsartDetailForm;
            }
        }

        /// <summary>
        /// Target for inner hours; it is null in design mode, so the designer never reaches into
        /// the host form.
        /// </summary>
        [DefaultValue(null)]
        private MitarbeitergruppenListe? KoStatStundenInnenListe
        {
            get
            {
                return Designer.DesignMode ? null : AbrechnungsartDetailForm!.AbrechnungsartDetailControl.KoStatInnenListe;
            }
        }

        [DefaultValue(null)]
        public MitarbeitergruppenListe? StundenAußenListe
        {
            get { return stundenAußenListe; }
            set
            {
                if (stundenAußenListe != null)
                {
                    stundenAußenListe.Load -= Stunden_Load;
                }

                stundenAußenListe = value;

                if (stundenAußenListe != null)
                {
                    stundenAußenListe.Load += Stunden_Load;
                }
            }
        }

        [DefaultValue(null)]
        private MitarbeitergruppenListe? KoStatStundenAußenListe
        {
            get
            {
                return Designer.DesignMode ? null : AbrechnungsartDetailForm!.AbrechnungsartDetailControl.KoStatAussenListe;
            }
        }

        [DefaultValue(null)]
        public SimpleButton? Button
        {
            get { return button; }
            set
            {
                SetButton(value);
            }
        }
        [DefaultValue(null)]
        public MitarbeitergruppenAuswahl? MitarbeitergruppenAuswahl { get; set; }

        [DefaultValue(null)]
        public MitarbeitergruppenAuswahl? MitarbeitergruppenAuswahlInnen { get; set; }

        [DefaultValue(null)]
        public MitarbeitergruppenAuswahl? MitarbeitergruppenAuswahlAußen { get; set; }

        /// <summary>
        /// Clearing the cached form first makes the next access look up the form of the new button.
        /// Click is wired only outside design mode, so assignments made in the designer never start
        /// a transfer.
        /// </summary>
        private void SetButton(SimpleButton? value)
        {
            abrechnungsartDetailForm = null;
            if (button != null && !Designer.DesignMode)
            {
                button.Click -= new EventHandler(button_Click);
            }

            button = value;

            if (button != null && !Designer.DesignMode)
            {
                button.Click += new EventHandler(button_Click);
            }
        }

        private void button_Click(object? sender, EventArgs e)
        {
            TransferStunden();
        }

        /// <summary>
        /// Runs on the first Load of either source list. StundenListenAttachEvents removes this
        /// handler from both lists, so the Leave and selection handlers are attached once per
        /// assignment rather than on every Load.
        /// </summary>
        private void Stunden_Load(object? sender, EventArgs e)
        {
            StundenListenAttachEvents();
            MitarbeiterGruppenStundenAttachEvents();
        }

        private void StundenListenAttachEvents()
        {
            if (ExistAußenListe())
            {
                stundenAußenListe!.Load -= new EventHandler(Stunden_Load);
                StundenAußenListe!.DataGrid.Leave += DataGrid_Leave;
            }

            if (ExistInnenListe())
            {
                stundenInnenListe!.Load -= new EventHandler(Stunden_Load);
                StundenInnenListe!.DataGrid.Leave += DataGrid_Leave;
            }
        }

        /// <summary>
        /// The general selection triggers both transfers, while the inner and outer selections each
        /// trigger only their own side.
        /// </summary>
        private void MitarbeiterGruppenStundenAttachEvents()
        {
            if (MitarbeitergruppenAuswahlInnen != null)
            {
                MitarbeitergruppenAuswahlInnen.MitarbeiterGruppenStundenChanged += MitarbeitergruppenAuswahlInnen_MitarbeiterGruppenStundenChanged;
            }

            if (MitarbeitergruppenAuswahlAußen != null)
            {
                MitarbeitergruppenAuswahlAußen.MitarbeiterGruppenStundenChanged += MitarbeitergruppenAuswahlAußen_MitarbeiterGruppenStundenChanged;
            }

            if (MitarbeitergruppenAuswahl != null)
            {
                MitarbeitergruppenAuswahl.MitarbeiterGruppenStundenChanged += MitarbeitergruppenAuswahl_MitarbeiterGruppenStundenChanged;
            }
        }

        private void MitarbeitergruppenAuswahlAußen_MitarbeiterGruppenStundenChanged(object? sender, EventArgs e)
        {
            TransferAußenStunden();
        }

        private void MitarbeitergruppenAuswahlInnen_MitarbeiterGruppenStundenChanged(object? sender, EventArgs e)
        {
            TransferInnenStunden();
        }

        private void MitarbeitergruppenAuswahl_MitarbeiterGruppenStundenChanged(object? sender, EventArgs e)
        {
            TransferStunden();
        }

        private bool ExistInnenListe()
        {
            return StundenInnenListe != null;
        }

        private bool ExistAußenListe()
        {
            return StundenAußenListe != null;
        }

        /// <summary>
        /// Fills a target only while it has no hours yet, so leaving a source grid never overwrites
        /// hours that are already in a KoStat list. Both targets are checked, whichever grid was
        /// left.
        /// </summary>
        private void DataGrid_Leave(object? sender, EventArgs e)
        {
            if (!MitarbeitergruppenStundenTransfer.ExistStunden(KoStatStundenInnenListe!.DataGrid.DataView))
            {
                TransferInnenStunden();
            }

            if (!MitarbeitergruppenStundenTransfer.ExistStunden(KoStatStundenAußenListe!.DataGrid.DataView))
            {
                TransferAußenStunden();
            }
        }

        /// <summary>
        /// Inner side first, then outer; a side is skipped when its source list is not assigned.
        /// </summary>
        public void TransferStunden()
        {
            TransferInnenStunden();
            TransferAußenStunden();
        }

        private void TransferInnenStunden()
        {
            if (ExistInnenListe())
            {
                TransferStunden(StundenInnenListe!, KoStatStundenInnenListe!);
            }
        }

        private void TransferAußenStunden()
        {
            if (ExistAußenListe())
            {
                TransferStunden(StundenAußenListe!, KoStatStundenAußenListe!);
            }
        }

        /// <summary>
        /// Does nothing unless the detail control's current calculation implements
        /// IKoStatBerechnung. EndCurrentEdit on both grids commits any row still being edited, so
        /// the copy sees its values. WriteValue on the target's first binding then pushes the
        /// changed view back to its bound source.
        /// </summary>
        private void TransferStunden(MitarbeitergruppenListe srcListe, MitarbeitergruppenListe destListe)
        {
            if (AbrechnungsartDetailForm?.AbrechnungsartDetailControl?.CurrentBerechnung is IKoStatBerechnung)
            {
                srcListe.DataGrid.CurrencyManager.EndCurrentEdit();
                destListe.DataGrid.CurrencyManager.EndCurrentEdit();
                DataView? srcView = srcListe.DataGrid.DataView;
                DataView? destView = destListe.DataGrid.DataView;
                TransferViewStunden(srcView, destView);
                destListe.DataBindings[0].WriteValue();
            }
        }

        private void TransferViewStunden(DataView srcView, DataView destView)
        {
            MitarbeitergruppenStundenTransfer transfer = new MitarbeitergruppenStundenTransfer(srcView, destView);
            transfer.Execute();
        }

        /// <summary>
        /// Only drops the button reference; the cached form reference is kept.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                button = null;
            }
        }
    }
}
