/*
 * Holds the loaded result of the Nachbearbeitungen query and, right after each load, removes every
 * Auftrag whose summed Stunden and Kosten both stay within the tolerances. The two tolerance
 * properties raise change events only on real changes. They are read only in that post-load step,
 * so new values take effect at the next load.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Data.Queries;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.StatistikAufträge.Nachbearbeitungen
{
    public class NachbearbeitungenRepository : DataTableRepository
    {
        private float toleranzStunden = 1f;
        private decimal toleranzKosten = 100;
        
        public NachbearbeitungenRepository(IDbConnector connector, ISelectQuery query)
            : base(connector, query)
        {
        }

        public float ToleranzStunden
        {
            get => toleranzStunden;
            set
            {
                if (toleranzStunden == value)
                    return;

                toleranzStunden = value;
                OnPropertyChanged(nameof(ToleranzStunden));
            }
        }

        public decimal ToleranzKosten
        {
            get => toleranzKosten;
            set
            {
                if (toleranzKosten == value)
                    return;

                toleranzKosten = value;
                OnPropertyChanged(nameof(ToleranzKosten));
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            DeleteRowsBelowTolerance();
        }

        private void DeleteRowsBelowTolerance()
        {
            var aufträgeInnerhalbToleranz = GetAufträgeUndAbschnitteInnerhalbToleranz();
            DeleteAufträgeUndAbschnitteFromDataTable(aufträgeInnerhalbToleranz);
        }


        /// <summary>
        /// For a row in Unchanged state, Delete only marks it Deleted, so it stays in Rows while
        /// the loop runs. AcceptChanges then removes the marked rows and leaves the table with no
        /// pending changes.
        /// </summary>
        private void DeleteAufträgeUndAbschnitteFromDataTable(List<string> auftragIds)
        {
            foreach (DataRow row in DataTable.Rows)
            {
                if (auftragIds.Contains(row.GetValue<string>("Auftrag")))
                {
                    row.Delete();
                }
            }
            DataTable.AcceptChanges();
        }

        /// <summary>
        /// Groups by the Auftrag number text, not by _Auftrag, and keeps a group only when both
        /// sums are at or below the limits. Example with limits 1 and 100: rows of 0.5 h/40 and
        /// 0.25 h/30 sum to 0.75 h/70, so that Auftrag is removed; a single row of 0.5 h/120 stays.
        /// </summary>
        private List<string> GetAufträgeUndAbschnitteInnerhalbToleranz()
        {
            var rows = DataTable.Rows.Cast<DataRow>();
            var aufträge =
                from row in rows
                group row by row.GetValue<string>("Auftrag") into g
                select new
                {
                    auftragId = g.Key,
                    stunden = g.Sum(r => r.GetValue<float>("Stunden")),
                    kosten = g.Sum(r => r.GetValue<decimal>("Kosten"))
                } into auftrag
                where auftrag.stunden <= ToleranzStunden && auftrag.kosten <= ToleranzKosten
                select auftrag.auftragId;
            return aufträge.ToList();
        }
    }
}
