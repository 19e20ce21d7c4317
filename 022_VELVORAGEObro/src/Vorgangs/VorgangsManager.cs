/*
 * Applies the lifecycle rules for steps held in DataRows: starting, closing, moving an entered
 * date into the planned or actual column, and deriving a status from Datum, Geplant, Ende and
 * Frist. Step-type lookups go through lazily created repository and manager instances, which are
 * built on first use. The status column is optional; an empty StatusSpaltenName turns every status
 * write off.
 */
using System;
using System.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.Models;

namespace VELVORA.GEObüro.Vorgangs
{
    public class VorgangsManager
    {

        private readonly Lazy<VorgangsartRepository> vorgangsartRepository;
        private readonly Lazy<DAL.VorgangsartManager> vorgangsartManager;

        public String StatusSpaltenName { get; set; } = "Status";

        public VorgangsManager(Lazy<VorgangsartRepository> vorgangsartRepository, Lazy<DAL.VorgangsartManager> vorgangsartManager)
        {
            this.vorgangsartRepository = vorgangsartRepository;
            this.vorgangsartManager = vorgangsartManager;
        }

        public void StarteVorgang(DataRow row)
        {
            // The pattern only matches a boxed int, so DBNull or other numeric types such as long
            // skip the date assignment.
            if (row["#Vorgangsart"] is int vorgangsArtId && vorgangsartRepository.Value.GetPlanbar(vorgangsArtId))
            {
                row["Datum"] = row["EditDatum"] = DateTime.Now;
            }
            // The deadline is set before the status because GetStatusFrom reads Frist.
            SetAutoFrist(row);
            SetStatus(row);
        }

        public void SchließeVorgang(DataRow row)
        {
            SetEnde(row);
            SetStatus(row);
        }

        private void SetEnde(DataRow row)
        {
            row["Ende"] = DateTime.Now;
        }

        public void SetStatus(DataRow row)
        {
            if (!ExistVorgangsStatusSpalte()) return;

            VorgangsStatus status = GetStatusFrom(row);
            SetStatus(row, status);
        }

        private void SetStatus(DataRow row, VorgangsStatus status)
        {
            if (!ExistVorgangsStatusSpalte()) return;

            // The status is stored as its int value.
            row[StatusSpaltenName] = (int)status;
        }

        public void SetAutoFrist(DataRow row)
        {
            Vorgang vorgang = new Vorgang(row);
            vorgangsartManager.Value.SetAutoFrist(vorgang);
        }

        public VorgangsStatus GetStatusFrom(DataRow r)
        {
            VorgangsStatus status;

            // The checks are ordered. No Datum but a Geplant value means Geplant. Otherwise, with
            // no Ende, a missing Frist gives Unbestimmt, a Frist before now gives Überfällig, and
            // a later Frist gives Offen. Any Ende gives Geschlossen.
            if (r["Datum"] is DBNull && !(r["Geplant"] is DBNull))
            {
                status = VorgangsStatus.Geplant;
            }
            else if (r["Ende"] is DBNull)
            {
                if (r["Frist"] is DBNull)
                {
                    status = VorgangsStatus.Unbestimmt;
                }
                else
                {
                    // Frist must be a DateTime here, or the cast throws.
                    status = (DateTime)r["Frist"] < DateTime.Now ? VorgangsStatus.Überfällig : VorgangsStatus.Offen;
                }
            }
            else
            {
                status = VorgangsStatus.Geschlossen;
            }

            return status;
        }


        public void SetDatumFor(DataRow row)
        {
            // EditDatum is read before SetAutoFrist runs. A DBNull value becomes null, and then
            // nothing below changes.
            DateTime? editDatum = row["EditDatum"] as DateTime?;
            SetAutoFrist(row);

            if (editDatum.HasValue)
            {
                // A date counts as planned for a planbar type when the row already has the Geplant
                // status, or when the date is at or after midnight tomorrow. A later time today
                // still goes into Datum.
                if (IsPlanbar(row) && (IsVorgangGeplant(row) || editDatum.Value >= DateTime.Today.AddDays(1)))
                {
                    // Exactly one of Geplant and Datum keeps the value and the other is cleared,
                    // which keeps GetStatusFrom unambiguous.
                    row["Geplant"] = editDatum;
                    row["Datum"] = DBNull.Value;
                }
                else
                {
                    row["Datum"] = editDatum;
                    row["Geplant"] = DBNull.Value;
                }

                SetStatus(row);
            }
        }

        private Boolean IsVorgangGeplant(DataRow row)
        {
            if (!ExistVorgangsStatusSpalte())
            {
                return false;
            }

            // Only a boxed int status is compared; anything else counts as not planned.
            if (row[StatusSpaltenName] is int v)
            {
                return v.Equals((int)VorgangsStatus.Geplant);
            }

            return false;
        }

        private Boolean ExistVorgangsStatusSpalte()
        {
            return !string.IsNullOrEmpty(StatusSpaltenName);
        }

        public Boolean IsPlanbar(DataRow row)
        {
            // A row without an int step type is treated as planbar.
            return !(row["#Vorgangsart"] is int vorgangsArtId) || vorgangsartRepository.Value.GetPlanbar(vorgangsArtId);
        }

        public int GetFrist(DataRow row)
        {
            // Without an int step type the deadline is 0 and no lookup happens.
            return row["#Vorgangsart"] is int vorgangsArtId
                ? vorgangsartRepository.Value.GetFrist(vorgangsArtId)
                : 0;
        }
    }
}
