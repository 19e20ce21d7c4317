using System;
using System.Data;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Dienstreisen.Dienstplan
{
    /// <summary>
    /// Loads the business trips of a calendar week into the table "Dienstplan" and their employees
    /// into the table "DienstreiseMitarbeiter", the detail rows of each trip.
    /// </summary>
    public class DienstplanController : DefaultController
    {
        public const string TableNameDienstreiseMitarbeiter = "DienstreiseMitarbeiter";

        public DienstplanController(IDbConnector connector, DienstplanParameter parameter, DienstplanDienstreiseMitarbeiterQuery dienstreiseMitarbeiterQuery)
            : base(CreateRepository(connector, parameter, dienstreiseMitarbeiterQuery))
        {
        }

        private static DataSetRepository CreateRepository(IDbConnector connector, DienstplanParameter parameter, DienstplanDienstreiseMitarbeiterQuery dienstreiseMitarbeiterQuery)
        {
            var dienstplan = new DienstplanRepository(connector, new DienstplanQuery(parameter));
            var mitarbeiter = new DataTableRepository(connector, dienstreiseMitarbeiterQuery);
            dienstplan.DataTable.TableName = DienstplanRepository.TableNameDienstplan;
            mitarbeiter.DataTable.TableName = TableNameDienstreiseMitarbeiter;
            var repository = new DataSetRepository(dienstplan, mitarbeiter);
            repository.Loaded += (_, __) => AddRelation(repository.DataSet);
            return repository;
        }

        /// <summary>
        /// Each trip's employees become its detail rows; the relation keeps no constraints, so rows
        /// are loaded as they come.
        /// </summary>
        private static void AddRelation(DataSet dataSet)
        {
            if (dataSet.Relations.Count > 0)
                return;
            dataSet.Relations.Add(new DataRelation(TableNameDienstreiseMitarbeiter,
                dataSet.Tables[DienstplanRepository.TableNameDienstplan].Columns["ID"],
                dataSet.Tables[TableNameDienstreiseMitarbeiter].Columns["#Dienstreise"], false));
        }

        /// <summary>
        /// The Monday of the given calendar week (ISO 8601, weeks start on Monday and week 1 holds
        /// the year's first Thursday). A week the year does not have throws ArgumentException.
        /// </summary>
        public DateTime GetFirstDayOfCalendarWeek(int kalenderwoche, int jahr)
        {
            if (kalenderwoche < 1 || kalenderwoche > GetCalendarWeek(new DateTime(jahr, 12, 28)))
                throw new ArgumentException($"Das Jahr {jahr} hat keine Kalenderwoche {kalenderwoche}.", nameof(kalenderwoche));

            var vierterJanuar = new DateTime(jahr, 1, 4);
            var montagWoche1 = vierterJanuar.AddDays(-(((int)vierterJanuar.DayOfWeek + 6) % 7));
            return montagWoche1.AddDays((kalenderwoche - 1) * 7);
        }

        /// <summary>
        /// The calendar week (ISO 8601) of the date: the week of its Thursday.
        /// </summary>
        public int GetCalendarWeek(DateTime datum)
        {
            var donnerstag = datum.Date.AddDays(3 - (((int)datum.DayOfWeek + 6) % 7));
            return (donnerstag.DayOfYear - 1) / 7 + 1;
        }
    }
}
