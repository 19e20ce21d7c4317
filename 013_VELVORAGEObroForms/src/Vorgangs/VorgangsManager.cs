/*
 * Sets the date, deadline and status columns of a process row as it is started, dated or closed.
 * VorgangsartRepository says whether a process type is plannable and gives its deadline, and
 * VorgangsartManager sets the automatic deadline; both are created lazily on first use. The status
 * is computed from Datum, Geplant, Ende and Frist by GetStatusFrom. StarteVorgang and
 * SchließeVorgang end with SetStatus, as does SetDatumFor when EditDatum is set. An empty
 * StatusSpaltenName turns off status reads and writes.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.Models;
using System;
using System.Data;

namespace VELVORA.GEObüro.Vorgangs
{
    public class VorgangsManager
    {
        private readonly Lazy<VorgangsartRepository> vorgangsartRepository;
        private readonly Lazy<DAL.VorgangsartManager> vorgangsartManager;

        public string StatusSpaltenName { get; set; } = "Status";

        public VorgangsManager(Lazy<VorgangsartRepository> vorgangsartRepository, Lazy<DAL.VorgangsartManager> vorgangsartManager)
        {
            this.vorgangsartRepository = vorgangsartRepository;
            this.vorgangsartManager = vorgangsartManager;
        }

        public void StarteVorgang(DataRow row)
        {
            var vorgangsart = row["#Vorgangsart"] as int?;
            // Only a row with a plannable process type gets Datum and EditDatum set to now; other
            // rows keep their dates.
            if (vorgangsart.HasValue && vorgangsartRepository.Value.GetPlanbar(vorgangsart.Value))
            {
                row["Datum"] = row["EditDatum"] = DateTime.Now;
            }

            SetAutoFrist(row);
            SetStatus(row);
        }

        public void SchließeVorgang(DataRow row)
        {
            SetEnde(row);
            SetStatus(row);
        }

        public bool ExistVorgangsartenForAuftragsübersicht()
        {
            return vorgangsartRepository.Value.ExistsAuftraguebersicht();
        }

        private void SetEnde(DataRow row)
        {
            row["Ende"] = DateTime.Now;
        }

        public void SetStatus(DataRow row)
        {
            if (!ExistVorgangsStatusSpalte()) return;

            var vorgangsStatus = GetStatusFrom(row);
            SetStatus(row, vorgangsStatus);
        }

        private void SetStatus(DataRow row, VorgangsStatus status)
        {
            if (!ExistVorgangsStatusSpalte()) return;
            row[StatusSpaltenName] = (int)status;
        }

        public void SetAutoFrist(DataRow row) 
        {
            Vorgang vorgang = new Vorgang(row);

            vorgangsartManager.Value.SetAutoFrist(vorgang); 
        }

        /// <summary>
        /// Order of checks: a planned date with no start date means geplant; no end date means
        /// running (einfach without a deadline, else wartet or überschritten); any end date means
        /// geschlossen.
        /// </summary>
        public VorgangsStatus GetStatusFrom(DataRow r)
        {
            VorgangsStatus state;
            // For example, an empty Ende with Frist yesterday gives überschritten, and with Frist
            // tomorrow gives wartet.
            if (r["Datum"] is DBNull && !(r["Geplant"] is DBNull))
            {
                state = VorgangsStatus.geplant;
            }
            else if (r["Ende"] is DBNull)
            {
                if (r["Frist"] is DBNull) state = VorgangsStatus.einfach;
                else state = ((DateTime)r["Frist"]) < DateTime.Now ? VorgangsStatus.überschritten : VorgangsStatus.wartet;
            }
            else
            {
                state = VorgangsStatus.geschlossen;
            }
            return state;
        }

        public void SetDatumFor(DataRow row)
        {
            var EDatum = row["EditDatum"] as DateTime?;

            // The deadline is set even when EditDatum is empty, and in that case no status is
            // recomputed.
            SetAutoFrist(row);

            if (EDatum.HasValue)
            {
                if (IsPlanbar(row))
                {
                    // A row already marked geplant stays planned whatever the date, because its
                    // status is read before SetStatus recomputes it; otherwise only dates from
                    // tomorrow 00:00 on are planned. For example, if today is the 10th, an
                    // EditDatum of the 11th 00:00 goes to Geplant and the 10th 23:00 goes to
                    // Datum.
                    if (IsVorgangGeplant(row) || EDatum.Value >= DateTime.Today.AddDays(1))
                    {
                        row["Geplant"] = EDatum;
                        row["Datum"] = DBNull.Value;
                    }

                    else
                    {
                        row["Datum"] = EDatum;
                        row["Geplant"] = DBNull.Value;
                    }
                }
                else
                {
                    row["Datum"] = EDatum;
                    row["Geplant"] = DBNull.Value;
                }
                SetStatus(row);
            }
        }

        private bool IsVorgangGeplant(DataRow row)
        {
            if(!ExistVorgangsStatusSpalte()) return false;
            // Only a boxed int counts, so DBNull or another numeric type reads as not planned.
            if (row[StatusSpaltenName] is int statusAsInt)
            {
                return statusAsInt.Equals((int)VorgangsStatus.geplant);
            }

            return false;
        }

        private bool ExistVorgangsStatusSpalte()
        {
            return !string.IsNullOrEmpty(StatusSpaltenName);
        }

        public bool IsPlanbar(DataRow row)
        {
            var vorgangsart = row["#Vorgangsart"] as int?;
            // A row without a process type counts as plannable.
            return vorgangsart.HasValue ? vorgangsartRepository.Value.GetPlanbar(vorgangsart.Value) : true;
        }

        public int GetFrist(DataRow row)
        {
            var vorgangsart = row["#Vorgangsart"] as int?;
            // A row without a process type gets a deadline of 0.
            return vorgangsart.HasValue ? vorgangsartRepository.Value.GetFrist(vorgangsart.Value) : 0;
        }
    }
}
