/*
 * After loading one row per company, makes every column writeable and computes each company's net
 * offset from the details table. A detail line adds its Leistung and Kosten to the company that
 * supplied the employee and subtracts them from the company the work was for. The details are read
 * from whatever the details repository already holds, so it must be loaded before this one.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.GEObüro.Verrechnungsliste
{
    public class VerrechnungslisteRepository : DataTableRepository
    {
        private readonly IDataTableRepository verrechnungslisteDetailsRepository;
        public VerrechnungslisteRepository(IDbConnector connector, VerrechnungslisteQuery query,
            IDataTableRepository verrechnungslisteDetailsRepository)
            : base(connector, query)
        {
            this.verrechnungslisteDetailsRepository = verrechnungslisteDetailsRepository;
        }
        /// <summary>
        /// Columns are unlocked before the calculation because its results are written back into
        /// the loaded rows.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            SetColumnsWriteable();
            CalculateLeistungAndKostenFromDetailsDataTable();
        }

        /// <summary>
        /// Every company row is checked against every detail row. Example: a line with #Firma 1,
        /// für_Firma 2, Leistung 500 and Kosten 300 gives company 1 +500 and +300, and company 2
        /// −500 and −300. The details query keeps only lines between different companies, so one
        /// line never matches both tests for the same row.
        /// </summary>
        private void CalculateLeistungAndKostenFromDetailsDataTable()
        {
            foreach (DataRow verrechnungslisteRow in DataTable.Rows)
            {
                foreach (DataRow detailsRow in verrechnungslisteDetailsRepository.DataTable.Rows)
                {
                    if (FirmaEqualsFirma(verrechnungslisteRow, detailsRow))
                    {
                        AddLeistungAndKosten(verrechnungslisteRow, detailsRow);
                    }
                    if (FirmaEqualsFürFirma(verrechnungslisteRow, detailsRow))
                    {
                        SubstractLeistungAndKosten(verrechnungslisteRow, detailsRow);
                    }
                }
            }
        }

        private void SubstractLeistungAndKosten(DataRow verrechnungslisteRow, DataRow detailsRow)
        {
            verrechnungslisteRow["Verrechnung_Leistung"] = (decimal)verrechnungslisteRow["Verrechnung_Leistung"] - (decimal)detailsRow["Leistung"];
            verrechnungslisteRow["Verrechnung_Kosten"] = (decimal)verrechnungslisteRow["Verrechnung_Kosten"] - (decimal)detailsRow["Kosten"];
        }

        private void AddLeistungAndKosten(DataRow verrechnungslisteRow, DataRow detailsRow)
        {
            verrechnungslisteRow["Verrechnung_Leistung"] = (decimal)verrechnungslisteRow["Verrechnung_Leistung"] + (decimal)detailsRow["Leistung"];
            verrechnungslisteRow["Verrechnung_Kosten"] = (decimal)verrechnungslisteRow["Verrechnung_Kosten"] + (decimal)detailsRow["Kosten"];
        }

        private bool FirmaEqualsFürFirma(DataRow verrechnungslisteRow, DataRow detailsRow)
        {
            return verrechnungslisteRow["#Firma"].Equals(detailsRow["#Firma#für_Firma"]);
        }

        private bool FirmaEqualsFirma(DataRow verrechnungslisteRow, DataRow detailsRow)
        {
            return verrechnungslisteRow["#Firma"].Equals(detailsRow["#Firma"]);
        }

        private void SetColumnsWriteable()
        {
            foreach (DataColumn column in DataTable.Columns)
            {
                column.ReadOnly = false;
            }
        }
    }
}
