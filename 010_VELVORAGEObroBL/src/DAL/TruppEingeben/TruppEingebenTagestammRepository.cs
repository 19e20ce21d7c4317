/*
 * Keeps an in-memory table of day records (Tagestamm) for entering values for a group of
 * Mitarbeiter, with at most one row per Mitarbeiter enforced by a unique constraint, and writes
 * the entered values to the database over a date range. Rows enter the table either as copies of a
 * record already stored for that Mitarbeiter and date, or as new rows whose Tagegeld amounts are
 * computed from Abfahrt and Rückkehr. Saving loads the stored rows for the range and the entered
 * Mitarbeiter ids into a separate table, then walks every entered item across every day, updating
 * the matching stored row or appending a new one, and pushes the result through an
 * OleDbDataAdapter. Reloading for another date drops the unique constraint while old and new rows
 * briefly coexist, and restores it in a finally block.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.DAL.TruppEingeben.Models;
using VELVORA.GEObüro.DAL.Tagestamm;
using VELVORA.GEObüro.DAL.Tagegeldtarif;
using VELVORA.GEObüro.Domain;
using SqlKata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace VELVORA.GEObüro.DAL.TruppEingeben
{
    /// <summary>
    /// Repository behind the Trupp entry grid: the inherited DataTable holds the rows being edited,
    /// and the save path works on a second, freshly loaded table.
    /// </summary>
    public class TruppEingebenTagestammRepository : BaseTageStammRepository<TruppEingebenTagestammNodeItem, ITruppEingebenTagestammNodeItem>
    {
        private const string columnNameId = "ID";
        /// <summary>
        /// The constraint is looked up by this name in RemoveConstraintIfExists, so AddConstraint
        /// must use the same name.
        /// </summary>
        private const string uniqueKeyNameMitarbeiter = "uk_mitarbeiter";
        private const string columnNameAbfahrt = nameof(ITruppEingebenTagestammNodeItem.Abfahrt);
        private const string columnNameRückkehr = nameof(ITruppEingebenTagestammNodeItem.Rückkehr);
        /// <summary>
        /// The leading '#' is why DataTable.Select filters wrap this column name in square
        /// brackets; inside a column expression, '#' delimits date literals.
        /// </summary>
        private const string columnNameMitarbeiter = "#Mitarbeiter";
        private const string columnTgSteuerfrei = "TGSteuerfrei";
        private const string columnTgSteuerpflichtig = "TGSteuerpflichtig";
        private const string columnDatum = "Datum";
        private const string columnNameZulage1 = nameof(ITruppEingebenTagestammNodeItem.Zulage1);
        private const string columnNameZulage2 = nameof(ITruppEingebenTagestammNodeItem.Zulage2);
        private const string columnNameZulage3 = nameof(ITruppEingebenTagestammNodeItem.Zulage3);
        private const string columnNameAuslagen = "Auslagen";
        /// <summary>
        /// Used only by SetTagegeld to derive the steuerfrei and steuerpflichtig amounts from
        /// Abfahrt and Rückkehr.
        /// </summary>
        private readonly TagegeldCalculator tagegeldCalculator;

        public TruppEingebenTagestammRepository(IDbConnector connector, TagestammQuery query, MitarbeiterRepository mitarbeiterRepository, IGEObüroEinstellungen einstellungen, TagegeldCalculator tagegeldCalculator, IWaitController waitController)
     : base(connector, query, mitarbeiterRepository, einstellungen, waitController)
        {
            this.tagegeldCalculator = tagegeldCalculator;
        }

        /// <summary>
        /// Any existing constraint is removed before one is added, because adding a second
        /// constraint with the same name to the collection throws.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            InitializeConstraint();
        }

        /// <summary>
        /// The current items are copied into a list first, because ReloadFor removes their rows
        /// while it is still iterating over them.
        /// </summary>
        public bool ReloadForDatum(DateTime datum)
        {
            var currentItems = ToBindingList()?.ToList();
            return ReloadFor(datum, currentItems);
        }

        /// <summary>
        /// Returns false without touching the table when there is no item list. Example: items for
        /// Mitarbeiter 5 and 7 on the old date cause rows for 5 and 7 on the new date to be added
        /// first. The two old rows are removed afterwards, so the table again holds two rows. The
        /// constraint has to be off in between, since two rows per Mitarbeiter exist for a moment.
        /// </summary>
        private bool ReloadFor(DateTime datum, List<ITruppEingebenTagestammNodeItem> currentItems)
        {
            if (currentItems == null)
            {
                return false;
            }

            try
            {
                // Without this, adding the second row for the same Mitarbeiter would raise a
                // ConstraintException.
                RemoveConstraintIfExists();
                foreach (var tagestamm in currentItems)
                {
                    // This overload does not check ExistsMitarbeiterRow, so a row is added for
                    // every item even though the Mitarbeiter already has one.
                    AddExistingOrNewTagestamm(tagestamm.MitarbeiterId.Value, datum);
                }
                foreach (var tagestamm in currentItems)
                {
                    DataTable.Rows.Remove(tagestamm.Row);
                }
                // CreateItems is called after the old rows are gone, so the rebuilt items reflect
                // only the new date.
                CreateItems();
            }
            finally
            {
                // Runs even when loading or removing fails, so the table does not stay without its
                // one-row-per-Mitarbeiter rule.
                AddConstraint();
            }

            return true;
        }

        /// <summary>
        /// Reads the MitarbeiterId already set on the edited item. Nothing happens when no record
        /// is stored for that Mitarbeiter and date, so the item keeps its current values.
        /// </summary>
        public void ReloadForMitarbeiterChange(ITruppEingebenTagestammNodeItem tagestamm, DateTime datum)
        {
            var mitarbeiterId = tagestamm.MitarbeiterId.Value;
            if (ExistsTagestamm(mitarbeiterId, datum))
            {
                // The fetched row belongs to a separate table; it is only read here and never
                // added to the repository table.
                var rowNewMitarbeiter = GetExistingTagestammRowForMitarbeiter(mitarbeiterId, datum);
                SetAußendienstByDefaultIfEmpty(rowNewMitarbeiter);
                TransferDataForMitarbeiterChange(tagestamm, rowNewMitarbeiter);
            }
        }

        /// <summary>
        /// Only the two times and the two Tagegeld amounts are copied. Zulagen, Auslagen and the
        /// other fields of the edited item stay as they are.
        /// </summary>
        private void TransferDataForMitarbeiterChange(ITruppEingebenTagestammNodeItem tagestammOldMitarbeiter, DataRow rowNewMitarbeiter)
        {
            var newMitarbeiter = new TruppEingebenTagestammNodeItem(rowNewMitarbeiter);
            tagestammOldMitarbeiter.Abfahrt = newMitarbeiter.Abfahrt;
            tagestammOldMitarbeiter.Rückkehr = newMitarbeiter.Rückkehr;
            tagestammOldMitarbeiter.SteuerFrei = newMitarbeiter.SteuerFrei;
            tagestammOldMitarbeiter.SteuerPflichtig = newMitarbeiter.SteuerPflichtig;
        }

        private void InitializeConstraint()
        {
            RemoveConstraintIfExists();
            AddConstraint();
        }

        /// <summary>
        /// If the schema is not loaded yet, the table has no columns, and the column indexer would
        /// return null for the Mitarbeiter column.
        /// </summary>
        private void AddConstraint()
        {
            if (dataTable.Columns.Count == 0)
            {
                return;
            }
            var column = dataTable.Columns[columnNameMitarbeiter];
            var uk = new UniqueConstraint(uniqueKeyNameMitarbeiter, column);
            DataTable.Constraints.Add(uk);
        }

        private void RemoveConstraintIfExists()
        {
            if (dataTable.Constraints.Contains(uniqueKeyNameMitarbeiter))
            {
                dataTable.Constraints.Remove(uniqueKeyNameMitarbeiter);
            }
        }

        /// <summary>
        /// Every item must carry a MitarbeiterId, because .Value on an empty nullable throws. The
        /// ids limit which stored rows the save query loads.
        /// </summary>
        public void SaveTagestämme(DateTime von, DateTime bis, BindingList<ITruppEingebenTagestammNodeItem> eingegebeneTagestämme, bool nurInnendienst, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen)
        {
            int[] mitarbeiterIds = GetMitarbeiterIdsFrom(eingegebeneTagestämme);
            SaveMitarbeiterTagestämmeToDb(von, bis, eingegebeneTagestämme, nurInnendienst, feiertageÜberspringen, tageOhneSollstundenÜberspringen, mitarbeiterIds);
        }

        private void SaveMitarbeiterTagestämmeToDb(DateTime von, DateTime bis, BindingList<ITruppEingebenTagestammNodeItem> eingegebeneTagestämme, bool nurInnendienst, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen, int[] verwendeteMitarbeiterIds)
        {
            // The adapter and its table are scoped to this call; the select that fills the table
            // is also the basis for the adapter's generated commands in WriteToDb.
            using (var da = CreateDataAdapter(von, bis, verwendeteMitarbeiterIds))
            using (var table = CreateAndFillTagestammTable(da))
            {
                // The wrappers are built before any rows are appended, so the lookup in
                // GetExistingTagestammToUpdate matches only rows loaded from the database.
                var tagestämmeFromDb = GetTagestammNodeItems(table);
                // Loops per entered item, then per day. With 3 items and a range of 5 days, that
                // is up to 15 calls, minus skipped days.
                ExecuteForTagestämmeInZeitbereich(eingegebeneTagestämme, von, bis, (datumToSave, eingegebenerTagestamm) =>
                {
                    var mitarbeiterId = GetMitarbeiterIdFrom(eingegebenerTagestamm);
                    AddOrUpdateSavingTagestammForDate(datumToSave, eingegebenerTagestamm, table, nurInnendienst, feiertageÜberspringen, tageOhneSollstundenÜberspringen, tagestämmeFromDb, mitarbeiterId);
                });
                // All inserts and updates are sent in one Update call after the loop, so a failure
                // here leaves the database write incomplete but the loop results still in memory.
                WriteToDb(da, table);
                AcceptChanges();
            }
        }

        private void WriteToDb(OleDbDataAdapter da, DataTable table)
        {
            da.Update(table);
        }

        private void ExecuteForTagestämmeInZeitbereich(BindingList<ITruppEingebenTagestammNodeItem> eingegebeneTagestämme, DateTime von, DateTime bis, Action<DateTime, ITruppEingebenTagestammNodeItem> onUpdateTagestamm)
        {
            foreach (var eingegebenerTagestamm in eingegebeneTagestämme)
            {
                ExecuteVonBis(von, bis, datum => onUpdateTagestamm(datum, eingegebenerTagestamm));
            }
        }

        private void AddOrUpdateSavingTagestammForDate(DateTime datumToSave, ITruppEingebenTagestammNodeItem eingegebenerTagestamm, DataTable table, bool nurInnendienst, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen, List<TruppEingebenTagestammNodeItem> tagestämmeFromDb, int mitarbeiterId)
        {
            if (ShouldSkipDay(mitarbeiterId, datumToSave, feiertageÜberspringen, tageOhneSollstundenÜberspringen))
            {
                return;
            }
            AddOrUpdateSavingTagestammOnDatum(table, nurInnendienst, tagestämmeFromDb, eingegebenerTagestamm, datumToSave, mitarbeiterId);
        }

        private int GetMitarbeiterIdFrom(ITruppEingebenTagestammNodeItem eingegebenerTagestamm) => eingegebenerTagestamm.MitarbeiterId.Value;

        /// <summary>
        /// Inclusive on both ends. The first day keeps von's time of day and later days are
        /// midnight. Example: von = 3 May 08:00 and bis = 5 May 00:00 yields 3 May 08:00, 4 May
        /// 00:00 and 5 May 00:00. When von is later than bis, no call is made.
        /// </summary>
        private void ExecuteVonBis(DateTime von, DateTime bis, Action<DateTime> onDatum)
        {
            var datum = von;
            while (datum <= bis)
            {
                onDatum(datum);
                datum = datum.Date.AddDays(1);
            }
        }

        private void AddOrUpdateSavingTagestammOnDatum(DataTable table, bool nurInnendienst, List<TruppEingebenTagestammNodeItem> tagestämmeFromDb, ITruppEingebenTagestammNodeItem eingegebenerTagestamm, DateTime datumToSave, int mitarbeiterId)
        {
            // A stored row for the same Mitarbeiter and day is updated in place, so saving the
            // same range twice updates rather than duplicates.
            var tagestammToSave = GetExistingTagestammToUpdate(tagestämmeFromDb, datumToSave, mitarbeiterId)
                                ?? AddNewTagestammToSave(table, datumToSave, mitarbeiterId);
            UpdateSavingTagestamm(tagestammToSave, eingegebenerTagestamm, nurInnendienst, datumToSave, mitarbeiterId);
        }

        /// <summary>
        /// The values are set through the wrapper before Rows.Add, so the row enters the table in
        /// Added state and the adapter inserts it.
        /// </summary>
        private TruppEingebenTagestammNodeItem AddNewTagestammToSave(DataTable table, DateTime datumSave, int mitarbeiterId)
        {
            var row = table.NewRow();
            var tagestammToSave = new TruppEingebenTagestammNodeItem(row);
            tagestammToSave.MitarbeiterId = mitarbeiterId;
            tagestammToSave.Datum = datumSave;
            table.Rows.Add(row);
            return tagestammToSave;
        }

        /// <summary>
        /// Compares Datum by exact DateTime equality, so a stored date matches only if its time of
        /// day equals the day value produced by ExecuteVonBis.
        /// </summary>
        private TruppEingebenTagestammNodeItem GetExistingTagestammToUpdate(List<TruppEingebenTagestammNodeItem> tagestammRows, DateTime datumSave, int mitarbeiterId)
        {
            return tagestammRows.FirstOrDefault(r => r.MitarbeiterId == mitarbeiterId && r.Datum == datumSave);
        }

        /// <summary>
        /// With nurInnendienst set, both times and both Tagegeld amounts are stored as null, while
        /// Zulagen, Auslage, PrivatKfz and the group id are copied in either case. SollStunden is
        /// looked up per Mitarbeiter and day rather than taken from the entered item.
        /// </summary>
        private void UpdateSavingTagestamm(TruppEingebenTagestammNodeItem tagestammToSave, ITruppEingebenTagestammNodeItem eingebenerTagestamm, bool nurInnendienst, DateTime datumSave, int mitarbeiterId)
        {
            var sollStdProTag = mitarbeiterRepository.GetSollStd(mitarbeiterId, datumSave);
            tagestammToSave.SteuerFrei = nurInnendienst ? null : eingebenerTagestamm.SteuerFrei;
            tagestammToSave.SteuerPflichtig = nurInnendienst ? null : eingebenerTagestamm.SteuerPflichtig;
            tagestammToSave.Zulage1 = eingebenerTagestamm.Zulage1;
            tagestammToSave.Zulage2 = eingebenerTagestamm.Zulage2;
            tagestammToSave.Zulage3 = eingebenerTagestamm.Zulage3;
            tagestammToSave.Auslage = eingebenerTagestamm.Auslage;
            tagestammToSave.Abfahrt = nurInnendienst ? null : GetAbfahrtValue(eingebenerTagestamm, datumSave);
            tagestammToSave.Rückkehr = nurInnendienst ? null : GetRückkehrValue(eingebenerTagestamm, datumSave);
            tagestammToSave.SollStunden = sollStdProTag;
            tagestammToSave.PrivatKfz = eingebenerTagestamm.PrivatKfz;
            tagestammToSave.AbrechnenAlsMitarbeitergruppeId = eingebenerTagestamm.AbrechnenAlsMitarbeitergruppeId;
        }

        /// <summary>
        /// Select() without a filter returns all rows that are not deleted. Each one is wrapped,
        /// and the wrappers write through to their rows.
        /// </summary>
        private List<TruppEingebenTagestammNodeItem> GetTagestammNodeItems(DataTable table)
        {
            return table.Select().Select(r => new TruppEingebenTagestammNodeItem(r)).ToList();
        }

        private DataTable CreateAndFillTagestammTable(OleDbDataAdapter da)
        {
            var result = new DataTable();
            da.Fill(result);
            // The default applies to rows created later with NewRow, so newly appended rows have 0
            // there until UpdateSavingTagestamm sets the looked-up value.
            result.Columns["Sollstunden"].DefaultValue = 0; // initialize sollstunden
            return result;
        }

        private OleDbDataAdapter CreateDataAdapter(DateTime von, DateTime bis, int[] mitarbeiterIds)
        {
            string select = GetTagestammSelect(von, bis, mitarbeiterIds);
            return CreateDataAdapter(select);
        }

        private OleDbDataAdapter CreateDataAdapter(string select)
        {
            return connector.CreateDataAdapter(select, (d) => new CommandBuilder(d, true, false));
        }

        private string GetTagestammSelect(DateTime von, DateTime bis, int[] mitarbeiterIds)
        {
            return tageStammQuery.GetTagestammSelect(von, bis, mitarbeiterIds);
        }

        private int[] GetMitarbeiterIdsFrom(BindingList<ITruppEingebenTagestammNodeItem> tagestämme)
        {
            return tagestämme.Select(t => t.MitarbeiterId.Value).ToArray();
        }

        /// <summary>
        /// A day is skipped if either enabled condition holds. Example: with both flags set, a
        /// holiday is skipped even when the Mitarbeiter has 8 Sollstunden that day.
        /// </summary>
        private bool ShouldSkipDay(int mitarbeiterId, DateTime datumSave, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen)
        {
            return (tageOhneSollstundenÜberspringen && !HasSollstundenAmTag(mitarbeiterId, datumSave)) ||
                   (feiertageÜberspringen && IsFeiertag(datumSave));
        }

        private bool IsFeiertag(DateTime datum)
        {
            return Feiertag.IsDatumFeiertag(einstellungen.Feiertage, datum);
        }

        /// <summary>
        /// Zero or negative Sollstunden count as no Sollstunden.
        /// </summary>
        private bool HasSollstundenAmTag(int mitarbeiterId, DateTime datumSave)
        {
            var sollStdProTag = mitarbeiterRepository.GetSollStd(mitarbeiterId, datumSave);
            return sollStdProTag > 0;
        }

        /// <summary>
        /// The date comes from the day being saved, hour and minute from the entered value, and
        /// seconds are set to zero. Example: an entered Rückkehr of 17:30 saved for 12 March
        /// becomes 12 March 17:30:00.
        /// </summary>
        private DateTime? GetRückkehrValue(ITruppEingebenTagestammNodeItem tagestamm, DateTime datumSave)
        {
            if (!tagestamm.Rückkehr.HasValue)
            {
                return null;
            }
            return new DateTime(datumSave.Year, datumSave.Month, datumSave.Day, tagestamm.Rückkehr.Value.Hour, tagestamm.Rückkehr.Value.Minute, 0);
        }

        /// <summary>
        /// Same composition as GetRückkehrValue: an entered Abfahrt of 07:45:20 saved for 4 June
        /// becomes 4 June 07:45:00.
        /// </summary>
        private DateTime? GetAbfahrtValue(ITruppEingebenTagestammNodeItem tagestamm, DateTime datumSave)
        {
            if (!tagestamm.Abfahrt.HasValue)
            {
                return null;
            }
            return new DateTime(datumSave.Year, datumSave.Month, datumSave.Day, tagestamm.Abfahrt.Value.Hour, tagestamm.Abfahrt.Value.Minute, 0);
        }

        /// <summary>
        /// The column default is read back by SetValueByDefaultValue and also applies to rows
        /// created with NewRow in GetNewRow.
        /// </summary>
        public void SetDefaultAbfahrt(DateTime? abfahrt)
        {
            DataTable.Columns[columnNameAbfahrt].DefaultValue = abfahrt;
        }

        public void SetDefaultRückkehr(DateTime? rückkehr)
        {
            DataTable.Columns[columnNameRückkehr].DefaultValue = rückkehr;
        }

        /// <summary>
        /// Fills only items with no Abfahrt and returns the ids of the Mitarbeiter whose items were
        /// changed; an empty array means nothing was filled.
        /// </summary>
        public int[] SetAbfahrtIfEmpty(DateTime abfahrt)
        {
            List<int> updatedMitarbeiterIds = new List<int>();
            foreach (var tagestamm in Items)
            {
                if (!tagestamm.Abfahrt.HasValue)
                {
                    tagestamm.Abfahrt = abfahrt;
                    updatedMitarbeiterIds.Add(tagestamm.MitarbeiterId.Value);
                }
            }
            return updatedMitarbeiterIds.ToArray();
        }

        /// <summary>
        /// Same rule as SetAbfahrtIfEmpty, applied to Rückkehr.
        /// </summary>
        public int[] SetRückkehrIfEmpty(DateTime rückkehr)
        {
            List<int> updatedMitarbeiterIds = new List<int>();
            foreach (var tagestamm in Items)
            {
                if (!tagestamm.Rückkehr.HasValue)
                {
                    tagestamm.Rückkehr = rückkehr;
                    updatedMitarbeiterIds.Add(tagestamm.MitarbeiterId.Value);
                }
            }
            return updatedMitarbeiterIds.ToArray();
        }

        /// <summary>
        /// Mitarbeiter come in the Trupp's _Sortierung order. CreateItems runs once after all rows
        /// are added.
        /// </summary>
        public void AddTruppTagestamm(int truppId, DateTime datum)
        {
            var truppMitarbeiterIds = GetTruppMitarbeiterIds(truppId);
            AddExistingOrNewTagestamm(truppMitarbeiterIds, datum);
            CreateItems();
        }

        private void AddExistingOrNewTagestamm(int[] truppMitarbeiterIds, DateTime datum)
        {
            foreach (var mitarbeiterId in truppMitarbeiterIds)
            {
                // Mitarbeiter who already have a row on any date are skipped, which keeps the
                // unique constraint from throwing when a Trupp overlaps rows already entered.
                if (!ExistsMitarbeiterRow(mitarbeiterId))
                {
                    AddExistingOrNewTagestamm(mitarbeiterId, datum);
                }
            }
        }

        private bool ExistsMitarbeiterRow(int mitarbeiterId)
        {
            // Matches on the Mitarbeiter column only, regardless of date.
            return dataTable.Select($"[{columnNameMitarbeiter}]={mitarbeiterId}").Length > 0;
        }

        private void AddExistingOrNewTagestamm(int mitarbeiterId, DateTime datum)
        {
            // A copied stored record has its Zulagen and Auslagen cleared, while its times and
            // Tagegeld are kept unless all four are empty.
            if (ExistsTagestamm(mitarbeiterId, datum))
            {
                var row = AddExistingTagestammForMitarbeiter(mitarbeiterId, datum);
                SetAußendienstByDefaultIfEmpty(row);
                ClearAuslagenUndZulagen(row);
            }
            else
            {
                AddNewTagestammForMitarbeiter(mitarbeiterId, datum);
            }
        }

        /// <summary>
        /// Defaults are applied only when all four values are empty. A row with just a Rückkehr
        /// keeps it and gets no default Abfahrt.
        /// </summary>
        private void SetAußendienstByDefaultIfEmpty(DataRow row)
        {
            var abfahrt = row.GetValue<DateTime?>(columnNameAbfahrt);
            var rückkehr = row.GetValue<DateTime?>(columnNameRückkehr);
            var steuerfrei = row.GetValue<decimal?>(columnTgSteuerfrei);
            var steuerpflichtig = row.GetValue<decimal?>(columnTgSteuerpflichtig);

            if (abfahrt == null && rückkehr == null && steuerfrei == null && steuerpflichtig == null)
            {
                SetValueByDefaultValue(row, columnNameAbfahrt);
                SetValueByDefaultValue(row, columnNameRückkehr);
                // Tagegeld is computed from the default times just written, so nothing is set when
                // either default is null.
                SetTagegeld(row);
            }
        }

        private void SetValueByDefaultValue(DataRow row, string columnName)
        {
            row[columnName] = DataTable.Columns[columnName].DefaultValue;
        }

        private void ClearAuslagenUndZulagen(DataRow row)
        {
            row[columnNameZulage1] = DBNull.Value;
            row[columnNameZulage2] = DBNull.Value;
            row[columnNameZulage3] = DBNull.Value;
            row[columnNameAuslagen] = DBNull.Value;
        }

        /// <summary>
        /// The copy is marked Unchanged with AcceptChanges, so only later edits to it count as
        /// changes.
        /// </summary>
        private DataRow AddExistingTagestammForMitarbeiter(int mitarbeiterId, DateTime datum)
        {
            var sourceRow = GetExistingTagestammRowForMitarbeiter(mitarbeiterId, datum);
            var row = DataTable.Rows.Add(sourceRow.ItemArray);
            row.AcceptChanges();
            return row;
        }

        /// <summary>
        /// Takes the first row of the result, so callers check ExistsTagestamm first; an empty
        /// result makes Rows[0] throw.
        /// </summary>
        private DataRow GetExistingTagestammRowForMitarbeiter(int mitarbeiterId, DateTime datum)
        {
            var select = tageStammQuery.GetTagestammSelect(datum, null, new[] { mitarbeiterId });
            var table = connector.CreateTableAndFill(select);
            return table.Rows[0];
        }

        /// <summary>
        /// Unlike copied rows, a new row stays in Added state. Its times come from the column
        /// defaults set through SetDefaultAbfahrt and SetDefaultRückkehr.
        /// </summary>
        private void AddNewTagestammForMitarbeiter(int mitarbeiterId, DateTime datum)
        {
            var row = GetNewRow(mitarbeiterId, datum);
            SetTagegeld(row);
            AddRow(row);
        }

        private DataRow GetNewRow(int mitarbeiterId, DateTime datum)
        {
            var result = DataTable.NewRow();
            result[columnNameMitarbeiter] = mitarbeiterId;
            result[columnDatum] = datum;
            return result;
        }

        private void AddRow(DataRow row)
        {
            DataTable.Rows.Add(row);
        }

        /// <summary>
        /// Both amounts are written only when both times are present and the calculator returns
        /// both values; otherwise the row keeps its previous amounts.
        /// </summary>
        private void SetTagegeld(DataRow row)
        {
            if (row == null)
            {
                return;
            }
            var mitarbeiterId = row.GetValue<int>(columnNameMitarbeiter);
            var abfahrt = row.GetValue<DateTime?>(columnNameAbfahrt);
            var rückkehr = row.GetValue<DateTime?>(columnNameRückkehr);
            if (abfahrt.HasValue && rückkehr.HasValue)
            {
                var (steuerfrei, steuerpflichtig) = tagegeldCalculator.CalcTagegeld(mitarbeiterId, abfahrt.Value, rückkehr.Value);
                if (steuerfrei.HasValue && steuerpflichtig.HasValue)
                {
                    row[columnTgSteuerfrei] = steuerfrei;
                    row[columnTgSteuerpflichtig] = steuerpflichtig;
                }
            }
        }

        /// <summary>
        /// Runs the same select that GetExistingTagestammRowForMitarbeiter uses, and treats a
        /// positive scalar result as an existing record.
        /// </summary>
        private bool ExistsTagestamm(int mitarbeiterId, DateTime datum)
        {
            var select = tageStammQuery.GetTagestammSelect(datum, null, new[] { mitarbeiterId });
            return connector.ExecuteScalar<int>(select) > 0;
        }

        /// <summary>
        /// The result keeps the _Sortierung order, which decides the order in which rows are added
        /// for a Trupp.
        /// </summary>
        private int[] GetTruppMitarbeiterIds(int truppId)
        {
            var query = new Query()
                .Where("#Trupp", truppId)
                .Select(columnNameMitarbeiter)
                .From("GBTruppMitarbeiter")
                .OrderBy("_Sortierung");
            using (var table = new DataTable())
            using (var da = connector.CreateDataAdapter(query))
            {
                da.Fill(table);
                List<int> result = new List<int>();
                foreach (DataRow r in table.Rows)
                {
                    int mitarbeiterId = r.GetValue<int>(columnNameMitarbeiter);
                    result.Add(mitarbeiterId);
                }
                return result.ToArray();
            }
        }

        public void ClearData()
        {
            DataTable.Clear();
        }

        /// <summary>
        /// A Mitarbeiter counts as ausgewertet when the stored ausgewertetBis is on or after the
        /// given date. Every such id is loaded, then searched for this item's MitarbeiterId.
        /// </summary>
        public bool IsMitarbeiterAusgewertet(ITruppEingebenTagestammNodeItem tagestamm, DateTime datum)
        {
            ToBindingList();
            return GetAusgewerteteMitarbeiter(datum).Any(m => m.Equals(tagestamm.MitarbeiterId.Value));
        }

        private int[] GetAusgewerteteMitarbeiter(DateTime datum)
        {
            var query = new Query()
                .From("GBMitarbeiter")
                .Where("ausgewertetBis", ">=", datum)
                .Select(columnNameId);
            using (var table = new DataTable())
            using (var da = connector.CreateDataAdapter(query))
            {
                da.Fill(table);
                List<int> result = new List<int>();
                foreach (DataRow r in table.Rows)
                {
                    int mitarbeiterId = r.GetValue<int>(columnNameId);
                    result.Add(mitarbeiterId);
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Queries the database on each call rather than caching the id list.
        /// </summary>
        public bool IsMitarbeiterFalschInstalliert(ITruppEingebenTagestammNodeItem tagestamm)
        {
            return GetFalschInstallierteMitarbeiter().Any(m => m.Equals(tagestamm.MitarbeiterId.Value));
        }

        /// <summary>
        /// ISNULL maps a missing KostenProStd to 0, so both missing and non-positive values count.
        /// </summary>
        private int[] GetFalschInstallierteMitarbeiter()
        {
            var query = new Query()
                .From("GBMitarbeiter")
                .WhereRaw("ISNULL(KostenProStd,0) <= 0")
                .Select(columnNameId);
            using (var table = new DataTable())
            using (var da = connector.CreateDataAdapter(query))
            {
                da.Fill(table);
                List<int> result = new List<int>();
                foreach (DataRow r in table.Rows)
                {
                    int mitarbeiterId = r.GetValue<int>(columnNameId);
                    result.Add(mitarbeiterId);
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// The nullable return type allows for a missing value.
        /// </summary>
        public int? GetFirstTruppId()
        {
            var query = new Query()
                .From("GBTrupp")
                .SelectRaw("TOP(1) ID");
            return connector.ExecuteScalar<int?>(query);
        }
    }
}
