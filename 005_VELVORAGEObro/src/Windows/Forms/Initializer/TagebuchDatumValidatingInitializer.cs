/*
 * Checks the from and to dates of a diary entry and warns about dates in the future, dates more
 * than 30 days in the past, and work on holidays or weekends. A change of either date picker only
 * arms a Leave handler, so validation runs once, when focus leaves the picker; that handler then
 * removes itself. Each warning has its own flag, so it is shown only once until Init clears the
 * flags. Around saving, tagebuch_BeforeSaving makes changes of the from date validate at once, and
 * tagebuch_AfterSaved undoes that.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class TagebuchDatumValidatingInitializer
    {
        private readonly GBDateTimePicker datumBis;
        private readonly GBDateTimePicker datumVon;
        private readonly GBTagebuch tagebuch;
        /// <summary>
        /// These flags are set once their warning has been shown; Init clears all four.
        /// </summary>
        Boolean zukunftsWarnungAusgegeben;
        Boolean vergangenheitsWarnungAusgegeben;
        Boolean wochenendArbeitWarnungAusgegeben;
        Boolean feiertagsArbeitAusgegeben;

        public TagebuchDatumValidatingInitializer(GBTagebuch tagebuch, GBDateTimePicker datumVon, GBDateTimePicker datumBis)
        {
            this.tagebuch = tagebuch;
            this.datumVon = datumVon;
            this.datumBis = datumBis;
            this.tagebuch = tagebuch;
            RegisterDatumVonValidationEvent();
            RegisterDatumBisValidationEvent();
        }

        /// <summary>
        /// True only when the item list exists and is empty. A null list counts as not empty, so
        /// then no warnings are shown.
        /// </summary>
        private Boolean IsTagezeilenEmpty()
        {
            return tagebuch.ViewModel.Items != null && tagebuch.ViewModel.Items.Count == 0;
        }


        /// <summary>
        /// Clears the flags and drops the direct EditValueChanged validation that was added before
        /// saving.
        /// </summary>
        void tagebuch_AfterSaved(object sender, EventArgs e)
        {
            Init();
            UnRegisterDatumVonEditValueEvent();
        }

        private void Init()
        {
            zukunftsWarnungAusgegeben = false;
            vergangenheitsWarnungAusgegeben = false;
            wochenendArbeitWarnungAusgegeben = false;
            feiertagsArbeitAusgegeben = false;
        }

        /// <summary>
        /// While saving, a changed from date is validated at once on EditValueChanged instead of on
        /// Leave. The Leave handler is removed so the validation does not run a second time.
        /// </summary>
        void tagebuch_BeforeSaving(object sender, EventArgs e)
        {
            Init();
            RegisterDatumVonEditValueEvent();
        }

        private void RegisterDatumVonEditValueEvent()
        {
            UnRegisterDatumVonLeaveEvent();
            datumVon.EditValueChanged += datumVon_Leave;
        }

        private void UnRegisterDatumVonEditValueEvent()
        {
            datumVon.EditValueChanged -= datumVon_Leave;
        }

        private void RegisterDatumBisValidationEvent()
        {
            // Each Register method removes its handler before adding it, so repeated edits never
            // stack duplicate handlers.
            UnRegisterDatumBisValidationEvent();
            datumBis.EditValueChanged += DatumBis_EditValueChangedForLeaveRegistering;
        }

        private void UnRegisterDatumBisValidationEvent()
        {
            datumBis.EditValueChanged -= DatumBis_EditValueChangedForLeaveRegistering;
        }

        private void RegisterDatumVonValidationEvent()
        {
            UnRegisterDatumVonValidationEvent();
            datumVon.EditValueChanged += DatumVon_EditValueChangedForLeaveRegistering;
        }

        private void UnRegisterDatumVonValidationEvent()
        {
            datumVon.EditValueChanged -= DatumVon_EditValueChangedForLeaveRegistering;
        }

        private void RegisterDatumBisLeaveEvent()
        {
            UnRegisterDatumBisLeaveEvent();
            datumBis.Leave += DatumBis_Leave;
        }

        private void UnRegisterDatumBisLeaveEvent()
        {
            datumBis.Leave -= DatumBis_Leave;
        }

        private void RegisterDatumVonLeaveEvent()
        {
            UnRegisterDatumVonLeaveEvent();
            datumVon.Leave += datumVon_Leave;
        }

        private void UnRegisterDatumVonLeaveEvent()
        {
            datumVon.Leave -= datumVon_Leave;
        }

        private void DatumVon_EditValueChangedForLeaveRegistering(object sender, EventArgs e)
        {
            RegisterDatumVonLeaveEvent();
        }

        private void DatumBis_EditValueChangedForLeaveRegistering(object sender, EventArgs e)
        {
            RegisterDatumBisLeaveEvent();
        }

        private void datumVon_Leave(object sender, EventArgs e)
        {
            ValidateDatumsEingabe(datumVon.Value as DateTime?);
            // Removed after one run; the next change of the value arms it again.
            UnRegisterDatumVonLeaveEvent();
        }

        private void ValidateDatumsEingabe(DateTime? datum)
        {
            // A value that is not a DateTime, including null, gives an error message and no
            // further checks.
            if(!datum.HasValue)
            {
                tagebuch.ErrorMessage(ml.ml_string(2515, "Bitte geben Sie ein Datum an."));
                return;
            }

            // Warnings are only raised while the diary has no lines yet.
            if (IsTagezeilenEmpty())
            {
                string warnung = string.Empty;
                DateTime tag = datum.Value;

                warnung += GetDatumZeitbereichWarnung(tag);

                // Holidays are checked before weekends, and only one of the two is added per call.
                // Example: a Saturday holiday first gives "Feiertagsarbeit". Once that flag is
                // set, the same date falls through to the weekend check and gives
                // "Wochenendarbeit".
                if (!this.feiertagsArbeitAusgegeben && Feiertag.IsDatumFeiertag(GEObüroMain.GBEinstellungen.Feiertage, tag))
                {
                    // Warnings are joined by a line break, which also starts the text when no date
                    // range warning came first.
                    warnung += "\n" + ml.ml_string(2525, "Feiertagsarbeit");
                    this.feiertagsArbeitAusgegeben = true;
                }
                else if (!this.wochenendArbeitWarnungAusgegeben)
                {
                    if (tag.DayOfWeek == DayOfWeek.Saturday || tag.DayOfWeek == DayOfWeek.Sunday)
                    {
                        warnung += "\n" + ml.ml_string(2526, "Wochenendarbeit");
                        this.wochenendArbeitWarnungAusgegeben = true;
                    }
                }

                if (warnung.Length > 0)
                {
                    tagebuch.InfoMessage(warnung);
                }
            }
        }

        private string GetDatumZeitbereichWarnung(DateTime datum)
        {
            string warnung = string.Empty;
            // The future warning also needs TageZukunftWarnung to be set; the past warning does
            // not. Example: a date 31 days back plus 30 days is still before now, so it is
            // reported, while a date 29 days back is not.
            if (datum > DateTime.Now && GEObüroMain.GBEinstellungen.TageZukunftWarnung && !this.zukunftsWarnungAusgegeben)
            {
                warnung = ml.ml_string(2523, "Datum liegt in der Zukunft.");
                this.zukunftsWarnungAusgegeben = true;
            }
            else if (datum.AddDays(30) < DateTime.Now && !this.vergangenheitsWarnungAusgegeben)
            {
                warnung = ml.ml_string(2524, "Datum ist mehr als 30 Tage vergangen.");
                this.vergangenheitsWarnungAusgegeben = true;
            }

            return warnung;
        }

        private void DatumBis_Leave(object sender, EventArgs e)
        {
            GBDateTimePicker datumbis = (GBDateTimePicker)sender;
            string warnung = string.Empty;
            if (datumbis.Value is DateTime)
            {
                // Clearing every flag here means the range warning for the to date appears on each
                // leave, and the from date's warnings can be shown again too.
                Init();
                warnung = GetDatumZeitbereichWarnung((DateTime) datumbis.Value);
                if (!string.IsNullOrEmpty(warnung))
                {
                    tagebuch.InfoMessage(warnung);
                }                
            }
            UnRegisterDatumBisLeaveEvent();
        }
    }
}
