/*
 * Collects the Id of every employee row still visible after the active-employee query is loaded
 * and its find filter is applied to a fresh view. GetAllAktiveMitarbeiterIds drives the chain: it
 * builds the filtered view first, then reads each row's Id in view order, so an empty view gives
 * an empty array.
 */
using System.Data;
using System.Linq;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Stundennachweis.Dal
{
    public class AktiveMitarbeiterLoader(IRepositoryItemAdapter repositoryItemAdapter) : IAktiveMitarbeiter
    {
        private readonly IRepositoryItemAdapter repositoryItemAdapter = repositoryItemAdapter;

        private int GetIdFromRow(DataRowView dataRowView)
        {
            // Unboxes the Id column directly, so a DBNull or non-int value throws
            // InvalidCastException.
            return (int)dataRowView.Row["Id"];
        }

        private int[] GetAllMitarbeiterIds(DataView dataView)
        {
            var mitarbeiterRows = dataView.Cast<DataRowView>();
            var mitarbeiterIds = (from rowView in mitarbeiterRows select GetIdFromRow(rowView)).ToArray();
            return mitarbeiterIds;
        }

        public int[] GetAllAktiveMitarbeiterIds()
        {
            var aktiveMitarbeiterDataView = GetDataViewOhneGesperrteMitarbeiter();
            return GetAllMitarbeiterIds(aktiveMitarbeiterDataView);
        }

        private DataView GetDataViewOhneGesperrteMitarbeiter()
        {
            // The loader and the configurator are fetched with the same key so that the filter is
            // configured for the table that was just loaded.
            var queryKeyAktive = "GBMitarbeiter#Aktiv";
            var aktiveLoader = this.repositoryItemAdapter.GetLoader(queryKeyAktive);
            aktiveLoader.Model.Load();
            var aktiveConfig = this.repositoryItemAdapter.GetConfigurator(queryKeyAktive);
            aktiveConfig.ConfigureFilter();
            var aktiveMitarbeiterView = new DataView((DataTable)aktiveLoader.DataSource);
            
            aktiveConfig.FindFilter.BeginFiltering(aktiveMitarbeiterView);
            return aktiveMitarbeiterView;
        }
    }
}
