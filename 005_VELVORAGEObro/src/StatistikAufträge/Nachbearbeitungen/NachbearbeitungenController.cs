/*
 * Loads GBTagezeile rows booked on GBAuftrag entries after the order's gesperrt_seit date, and
 * routes grid clicks on those rows onward. NachbearbeitungenQuery rebuilds its SQL on every read
 * of Select from its DatumVon and DatumBis properties and a filter callback.
 * NachbearbeitungenExecutor sits between the grid and a default executor. A Datum click runs the
 * view model's Tagebuch command on the focused row, an Auftrag click opens "#Auftrag" with the
 * row's hidden ID, and any other name passes through unchanged. The command ends in
 * NachbearbeitungenController.ExecuteTagebuch, which forwards employee and date to its own
 * executor only for stored rows the current user may open.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.StatistikAufträge.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace VELVORA.GEObüro.StatistikAufträge.Nachbearbeitungen
{
    public class NachbearbeitungenController : DefaultController
    {
        /// <summary>
        /// allowMitarbeiterChanging is called on every check rather than read once, so a change in
        /// its answer takes effect without building a new controller.
        /// </summary>
        public NachbearbeitungenController(
            NachbearbeitungenRepository repository,
            IGEObüroParameter geobüroParameter,
            IExecutor executor,
            Func<bool> allowMitarbeiterChanging)
            : base(repository)
        {
            this.allowMitarbeiterChanging = allowMitarbeiterChanging;
            this.geobüroParameter = geobüroParameter;
            this.executor = executor;
        }

        #region Fields

        private readonly IExecutor executor;
        private readonly IGEObüroParameter geobüroParameter;
        private readonly Func<bool> allowMitarbeiterChanging;

        #endregion

        #region Commands

        /// <summary>
        /// Expects the DataRow handed over by the view model's command and opens "Tagebuch" with a
        /// (Mitarbeiter, Datum) tuple. For rows it rejects it returns silently, with no message to
        /// the user.
        /// </summary>
        public void ExecuteTagebuch(object obj)
        {
            var row = (DataRow)obj;
            if (IsNew(row))
                return;

            var mitarbeiter = row.GetValue<int>("#Mitarbeiter");
            if (!IsCurrentMitarbeiter(mitarbeiter))
                return;

            var datum = row.GetValue<DateTime>("Datum");
            executor.Execute(nameof(Resources.Tagebuch), (mitarbeiter, datum));
        }

        #endregion

        #region Helper

        /// <summary>
        /// Added rows have not had AcceptChanges applied and Detached rows belong to no table, so
        /// neither counts as a stored entry here.
        /// </summary>
        private bool IsNew(DataRow row)
        {
            return row.RowState == DataRowState.Added || row.RowState == DataRowState.Detached;
        }

        /// <summary>
        /// Example: with allowMitarbeiterChanging returning false and MitarbeiterID 7, a row of
        /// employee 7 passes and a row of employee 9 is refused; with the callback returning true
        /// both pass.
        /// </summary>
        private bool IsCurrentMitarbeiter(int mitarbeiterId)
        {
            return allowMitarbeiterChanging() || geobüroParameter.MitarbeiterID == mitarbeiterId;
        }

        #endregion
    }

    internal class NachbearbeitungenExecutor : IExecutor
    {
        private readonly NachbearbeitungenViewModel viewModel;
        private readonly GridControl gridControl;
        private readonly IExecutor defaultExecutor;

        public NachbearbeitungenExecutor(NachbearbeitungenViewModel viewModel, GridControl gridControl, IExecutor defaultExecutor)
        {
            this.viewModel = viewModel;
            this.gridControl = gridControl;
            this.defaultExecutor = defaultExecutor;
        }

        public bool ExecuteOnDoubleClick => defaultExecutor.ExecuteOnDoubleClick;
        /// <summary>
        /// nameof of the resource properties gives the plain texts "Datum" and "Auftrag". The Datum
        /// case asks the Tagebuch command about the focused row, which yields false when no data
        /// row is focused, because that command requires a non-null argument.
        /// </summary>
        public bool CanExecute(string fieldName) => fieldName switch
        {
            nameof(Resources.Datum) => viewModel.ExecuteTagebuchCommand.CanExecute(GetRow()),
            nameof(Resources.Auftrag) => defaultExecutor.CanExecute("#Auftrag"),
            _ => defaultExecutor.CanExecute(fieldName),
        };
        /// <summary>
        /// The id argument is used only in the default branch; the Datum and Auftrag branches read
        /// the focused grid row instead.
        /// </summary>
        public void Execute(string tableName, object id)
        {
            switch (tableName)
            {
                case nameof(Resources.Datum):
                    ExecuteDatum();
                    break;
                case nameof(Resources.Auftrag):
                    ExecuteAuftrag();
                    break;
                default:
                    ExecuteTableName(tableName, id);
                    break;
            }
        }

        private void ExecuteTableName(string tableName, object id)
        {
            defaultExecutor.Execute(tableName, id);
        }

        /// <summary>
        /// The visible Auftrag column holds GBAuftrag.Nummer, so the ID passed to "#Auftrag" comes
        /// from the hidden _Auftrag column of the same row.
        /// </summary>
        private void ExecuteAuftrag()
        {
            var auftragId = (int)((DataRow)GetRow())["_Auftrag"];
            defaultExecutor.Execute("#Auftrag", auftragId);
        }

        private void ExecuteDatum()
        {
            Command.Execute(viewModel.ExecuteTagebuchCommand, GetRow());
        }

        /// <summary>
        /// Treats the focused view as a GridView; GetFocusedDataRow returns the DataRow behind the
        /// focused grid row.
        /// </summary>
        private object GetRow()
        {
            return ((GridView)gridControl.FocusedView).GetFocusedDataRow();
        }
    }
    public class NachbearbeitungenQuery : ISelectQuery
    {
        private readonly Func<string> getAuftragFilterExpression;
        
        public NachbearbeitungenQuery(Func<string> getAuftragFilterExpression)
        {
            this.getAuftragFilterExpression = getAuftragFilterExpression;
        }

        public DateTime DatumVon { get; set; }
        public DateTime DatumBis { get; set; }
        /// <summary>
        /// The SQL is built anew on each read, so DatumVon, DatumBis and the filter callback are
        /// taken as they are at that moment. Dates are written with invariant culture in
        /// yyyy-MM-ddTHH:mm:ss form, and both bounds are inclusive to the second: a DatumBis of
        /// today 00:00:00 admits Datum values only up to that instant.
        /// </summary>
        public string Select
        {
            get
            {
                var whereClause = getAuftragFilterExpression();
                // The inner select also exposes HID and #Auftragsart. HID is the order's own ID
                // when Abschnitt is NULL, otherwise #Auftrag#Hauptauftrag. The outer WHERE built
                // from the filter callback can refer to both, although the outer SELECT returns
                // neither.
                var query =
                    $@"
SELECT Auftrag, _Auftrag, Soll#Dauer Stunden, _Kosten Kosten, Datum, #Mitarbeiter
FROM (
	SELECT GBAuftrag.Nummer Auftrag, GBAuftrag.ID _Auftrag,
		CASE WHEN GBAuftrag.Abschnitt IS NULL THEN GBAuftrag.ID ELSE GBAuftrag.#Auftrag#Hauptauftrag END HID,
		GBAuftrag.#Auftragsart, GBTagezeile.Datum, GBTagezeile.#Mitarbeiter, GBTagezeile.Soll#Dauer, GBTagezeile._Kosten
	FROM GBAuftrag
	JOIN GBTagezeile ON GBTagezeile.#Auftrag = GBAuftrag.ID
	{GBTagezeile.GetFilterForAbzurechnendeStunden("GBTagezeile")}
	JOIN GBMitarbeiter ON GBMitarbeiter.ID = GBTagezeile.#Mitarbeiter
	WHERE GBTagezeile.Datum > GBAuftrag.gesperrt_seit
		AND GBTagezeile.Datum >= '{DatumVon.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)}'
		AND GBTagezeile.Datum <= '{DatumBis.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)}'
) t
WHERE {whereClause}
";
                return query;
            }
        }
        /// <summary>
        /// No bound parameters: every value is already written into Select.
        /// </summary>
        public IEnumerable<object> Parameters => null;
        public string TableSelect => null;
    }
}
