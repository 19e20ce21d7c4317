/*
 * Loads and saves GBBuchung rows through the base repository and adds two hooks. After loading,
 * column defaults are set so that new rows take their Rechnung, Eingangsrechnung and Firma values
 * from the first loaded row, the current time as the date, an amount of 0 and the
 * missing-signature marker. On each save, BuchungSigner signs the whole DataTable after the base
 * handling has run.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Domain;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Kontoauszüge.Data
{
    public class BuchungsSignRepository : DataRowItemRepository<DataRowItem, IDataRow>
    {
        #region Public Constructors

        public BuchungsSignRepository(IDbConnector connector, ISelectQuery query) : base(connector, query)
        {
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The inherited defaults need at least one loaded row; on an empty result they are
            // left unset.
            if (DataTable.Rows.Count > 0)
            {
                var row = DataTable.Rows[0];
                DataTable.Columns[GBBuchung.ColumnNameRechnung].DefaultValue = row[GBBuchung.ColumnNameRechnung];
                DataTable.Columns[GBBuchung.ColumnNameEingangsrechnung].DefaultValue = row[GBBuchung.ColumnNameEingangsrechnung];
                DataTable.Columns[GBBuchung.ColumnNameFirma].DefaultValue = row[GBBuchung.ColumnNameFirma];
            }
            // DateTime.Now is read once during loading, so every row added later gets that time as
            // its date, not the time it was added.
            DataTable.Columns[GBBuchung.ColumnNameDatum].DefaultValue = DateTime.Now;
            DataTable.Columns[GBBuchung.ColumnNameBetrag].DefaultValue = 0;
            // New rows carry this marker until SignTable runs on the next save.
            DataTable.Columns[GBBuchung.ColumnNameSignatur].DefaultValue = BuchungSigner.MissingSignatureValue;
        }

        protected override void OnSaving(OleDbDataAdapter adapter)
        {
            base.OnSaving(adapter);
            // The whole table is passed to SignTable, not just the rows that changed.
            BuchungSigner.SignTable(DataTable);
        }

        #endregion Protected Methods
    }
}
