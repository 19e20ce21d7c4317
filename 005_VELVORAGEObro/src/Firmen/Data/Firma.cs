/*
 * Tracks the selected company on top of a FirmaSelectionController and exposes it as a nullable
 * id, gated by the license flag BSMULTIN. Each change of the controller's current item is relayed
 * as a FirmaIdChanged event. FirmaChangedInitializer listens to that event to update the global
 * settings and re-sort the history. When the flag is off, FirmaId reads null and writes to it are
 * ignored.
 */
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Firmen.Forms;
using VELVORA.GEObüro.Lizenzen;
using System;

namespace VELVORA.GEObüro.Firmen.Data
{
    public class Firma : IFirmaSelection
    {
        private readonly FirmaSelectionController firma;
        private readonly LizenzManager lizenz;

        public event EventHandler<FirmaEventArgs> FirmaIdChanged;

        public int? FirmaId
        {
            get { return GetCurrentFirmaId(false); }
            set { SetFirmaId(value); }
        }

        public FirmaSelectionController Controller
        {
            get { return firma; }
        }

        public Firma(FirmaSelectionController firma, LizenzManager lizenz)
        {
            this.lizenz = lizenz;
            this.firma = firma;
            // This subscription means every change of the controller's current item raises
            // FirmaIdChanged, including a change caused by SetFirmaId.
            this.firma.CurrentItemChanged += new EventHandler<Core.Contracts.Data.SelectionChangedEventArgs<Models.FirmaItem>>(firma_CurrentItemChanged);
        }

        private void firma_CurrentItemChanged(object sender, Core.Contracts.Data.SelectionChangedEventArgs<Models.FirmaItem> e)
        {
            FirmaEventArgs arg = new FirmaEventArgs(GetCurrentFirmaId(false));

            OnFirmaIdChanged(this, arg);
        }

        public bool ExistFirma()
        {
            return lizenz.Module.BSMULTIN;
        }

        /// <summary>
        /// With forceAuswahl true, which is the default, a missing selection or a disabled license
        /// flag throws an ApplicationException with a localized message. The FirmaId property
        /// passes false and gets null instead.
        /// </summary>
        public int? GetCurrentFirmaId(bool forceAuswahl = true)
        {
            var id = ExistFirma() ? GetFirmaId() : default(int?);

            if (forceAuswahl && id == null)
                throw new ApplicationException(ML.ml.ml_string(4617, "Bitte zuerst eine Firma auswählen."));
            return id;
        }

        private void SetFirmaId(int? value)
        {
            if (ExistFirma())
            {
                // An empty item list is reloaded before CurrentId is set, so the id is applied to
                // a populated list.
                if (firma.Items.Count == 0)
                    firma.Reload();

                firma.CurrentId = value;
            }
        }

        private int? GetFirmaId()
        {
            if (firma.CurrentItem == null)
                return null;

            return firma.CurrentItem.Id;
        }

        protected virtual void OnFirmaIdChanged(object sender, FirmaEventArgs e)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list, even if a subscriber detaches in between.
            var handler = FirmaIdChanged;

            if (handler != null)
                handler(sender, e);
        }
    }

    public class FirmaChangedInitializer
    {
        public FirmaChangedInitializer(IFirmaSelection firma, Parameter.GEObüroEinstellungen einstellungen, HistoryManagerSorter historyManagerSorter)
        {
            firma.FirmaIdChanged += new EventHandler<FirmaEventArgs>
                (
                    (sender, e) =>
                    {
                        // A null FirmaId is stored as -1, and _rechnungtimestamp is reset to
                        // DateTime.MinValue before the history is re-sorted.
                        Parameter.GEObüroEinstellungen.aktuelleFirma = e.FirmaId.GetValueOrDefault(-1);
                        Parameter.GEObüroEinstellungen._rechnungtimestamp = DateTime.MinValue;

                        historyManagerSorter.SortHistory();
                    }
                );
        }
    }
}
