/*
 * Extends a grid view model so that Datum reads and writes the date held by the repository's
 * query. It also adds a command that hands the chosen row's Mitarbeiter id and date to the
 * executor under the name "Tagebuch". The repository and query are cast from the controller on
 * every access. The controller must therefore be built with a DataTableRepository whose query is a
 * KurzarbeitübersichtQuery, or those casts throw.
 */
using System;
using System.Data;
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.DAL;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Kurzarbeitübersicht
{
	using Controller;

	using DevExpress.XtraGrid.Views.Grid;

	using Core.Commands;
	using Core.Contracts;
	using Core.Contracts.Controller;
	using Core.Data;

	using ViewModels;

	using Contracts;
    
	/// <summary>
	/// Grid over the DataRow items of a DataTableRepository whose query is a
	/// KurzarbeitübersichtQuery for one month.
	/// </summary>
	public class KurzarbeitübersichtViewModel :
		VELVORA.GEObüro.ViewModels.GridViewModel
    {
		private readonly IGEObüroParameter geobüroParameter;
		private readonly IExecutor executor;
		private readonly Func<bool> allowMitarbeiterChanging;

		public KurzarbeitübersichtViewModel
		(
			[KeyFilter(ViewTypes.Kurzarbeitübersicht)] IDefaultController controller,			
			IMergeService mergeService, 
			Lazy<IUserCommunicator> userCommunicator,
			[KeyFilter(Contracts.Zugriffsrechte.Kurzarbeitübersicht)] IGBZugriffsrecht zugriffsrecht,
			IGEObüroParameter geobüroParameter,
			IExecutor executor,
			Func<bool> allowMitarbeiterChanging,		
			Func<string> getBüroadresse,
			Func<string> getStammnummer,
			IWaitController waitController			
		) : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
			this.geobüroParameter = geobüroParameter;
			this.executor = executor;
			this.allowMitarbeiterChanging = allowMitarbeiterChanging;	
			
			this.GetBüroadresse = getBüroadresse;
			this.GetStammnummer = getStammnummer;

			// The command can run only with a non-null parameter. ExecuteTagebuch casts it to
			// DataRow, so any other type throws.
			this.ExecuteTagebuchCommand = new DefaultCommand(ExecuteTagebuch, o => o != null);
        }

        DataTableRepository DataTableRepository => (DataTableRepository)base.Controller.Repository;

		KurzarbeitübersichtQuery KurzarbeitübersichtQuery => (KurzarbeitübersichtQuery)DataTableRepository.Query;

		public DateTime Datum
		{
			get => KurzarbeitübersichtQuery.Datum;
			set
			{
				// Setting the same date returns without changing the query or raising a
				// notification.
				if (DateTime.Equals(Datum, value)) return;

				// The old and new values are read back through the getter, so the notification
				// carries what the query actually holds.
				var fromValue = Datum;
                KurzarbeitübersichtQuery.Datum = value;
				var toValue = Datum;

				OnPropertyChanged(nameof(Datum), fromValue, toValue);
            }
		}

		public Func<string> GetBüroadresse { get; }

		public Func<string> GetStammnummer { get; }

		DefaultCommand executeTagebuchCommand;
		public DefaultCommand ExecuteTagebuchCommand
		{
			get => executeTagebuchCommand;
			set
			{
				if (object.Equals(executeTagebuchCommand, value)) return;

				var fromValue = ExecuteTagebuchCommand;
				executeTagebuchCommand = value;
				var toValue = ExecuteTagebuchCommand;

				OnPropertyChanged(nameof(ExecuteTagebuchCommand), fromValue, toValue);
			}
		}

		private void ExecuteTagebuch(object parameter)
		{
			var row = (DataRow) parameter;

            // Rows in the Added or Detached state are ignored, so only rows already present in the
            // table unchanged or modified can open the Tagebuch.
            if (IsNewRow(row)) return;
			
			if (IsCurrentMitarbeiter(row))
			{
				// Both casts assume the row has a non-null #Mitarbeiter int and a non-null Datum
				// DateTime.
				int mitarbeiterId = (int) row["#Mitarbeiter"];
				DateTime datum = (DateTime) row["Datum"];

				// The executor receives the name "Tagebuch" and an (int, DateTime) tuple made of
				// the Mitarbeiter id and the row's date.
				executor.Execute("Tagebuch", new ValueTuple<int,DateTime>(mitarbeiterId, datum));
			}
		}

		private bool IsNewRow(DataRow row) => row.RowState == DataRowState.Added || row.RowState == DataRowState.Detached;

		/// <summary>
		/// The delegate is invoked on each check, so its current answer applies. If it returns
		/// false, the row's boxed #Mitarbeiter value must equal the current parameter's
		/// MitarbeiterID.
		/// </summary>
		private bool IsCurrentMitarbeiter(DataRow row) => allowMitarbeiterChanging.Invoke() || row["#Mitarbeiter"].Equals(geobüroParameter.MitarbeiterID);
	}
}
