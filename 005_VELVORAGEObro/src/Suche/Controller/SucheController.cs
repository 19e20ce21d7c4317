/*
 * Runs saved lists and search results against the database through injected repositories. The two
 * save methods follow the same pattern inside one transaction: create the list if no id is given,
 * remove its current members, and add each given id. Any failure rolls the transaction back and
 * rethrows. Results live in the result repository's DataTable, which is either reloaded from SQL
 * or extended with the rows it held before.
 */
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.Suche.Data;
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.Suche.Controller
{
	public class SucheController : ISucheController
	{
		#region Member

		private readonly IDbConnector dbConnector;
		private readonly AdresseAdresslistenRepository adresseAdresslistenRepository;
		private readonly AdresslistenRepository adresslistenRepository;
		private readonly AuftragAuftragslistenRepository auftragAuftragslistenRepository;
		private readonly AuftragslistenRepository auftragslistenRepository;
		private readonly SucheErgebnisRepository sucheErgebnisRepository;

		#endregion

		#region Public Properties

		public string CurrentSuchName { get; set; }
		public ISuchspeicher Suchspeicher { get; }
		public IReportGenerator ReportGenerator { get; }
		public IBearbeitungsstandController BearbeitungsstandController { get; }

		public DataTable DataTableErgebnisse => sucheErgebnisRepository.DataTable;
		/// <summary>
		/// This is true only when the current result table holds at least one row.
		/// </summary>
		public bool ExistsData => DataTableErgebnisse.Rows.Count > 0;

		#endregion

		public SucheController(IDbConnector dbConnector, AdresseAdresslistenRepository adresseAdresslistenRepository, AdresslistenRepository adresslistenRepository, AuftragAuftragslistenRepository auftragAuftragslistenRepository, AuftragslistenRepository auftragslistenRepository, IReportGenerator reportGenerator, ISuchspeicher suchspeicher, SucheErgebnisRepository sucheErgebnisRepository, BearbeitungsstandController bearbeitungsstandController)
		{
			this.dbConnector = dbConnector;
			this.adresseAdresslistenRepository = adresseAdresslistenRepository;
			this.adresslistenRepository = adresslistenRepository;
			this.auftragAuftragslistenRepository = auftragAuftragslistenRepository;
			this.auftragslistenRepository = auftragslistenRepository;
			this.sucheErgebnisRepository = sucheErgebnisRepository;
			Suchspeicher = suchspeicher;
			ReportGenerator = reportGenerator;
			BearbeitungsstandController = bearbeitungsstandController;
		}

		public void SaveAuftragsliste(IEnumerable<int> auftragIds, int? auftragslisteId, string listenName)
		{
			try
			{
				dbConnector.BeginTransaction();

				// With a null id a new list named listenName is created and its id is used from
				// then on, so the cast below never sees null.
				auftragslisteId ??= auftragslistenRepository.New(listenName);

				// Clearing first makes the save replace membership instead of merging, so ids
				// dropped by the caller leave the list.
				auftragAuftragslistenRepository.DeleteAufträgeFrom((int)auftragslisteId);

				foreach (int auftragId in auftragIds)
					auftragAuftragslistenRepository.AddAuftragTo(auftragId, (int)auftragslisteId);

				dbConnector.CommitTransaction();
			}
			catch (Exception ex)
			{
				// Rolling back undoes a newly created list together with any deleted or added
				// members before the exception reaches the caller.
				dbConnector.RollbackTransaction();
				throw ex;
			}
		}

		public void SaveAdressliste(IEnumerable<int> adressIds, int? adresslisteId, string listenName)
		{
			try
			{
				dbConnector.BeginTransaction();

				adresslisteId ??= adresslistenRepository.New(listenName);

				// The address repository's member-clearing method is called with the address list
				// id, in the same replace-then-add way as for orders.
				adresseAdresslistenRepository.DeleteAufträgeFrom((int)adresslisteId);

				foreach (int adressId in adressIds)
					adresseAdresslistenRepository.AddAdresseTo(adressId, (int)adresslisteId);

				dbConnector.CommitTransaction();
			}
			catch (Exception ex)
			{
				dbConnector.RollbackTransaction();
				throw ex;
			}
		}

		public void LoadErgebnisse(string sql) => sucheErgebnisRepository.LoadSql(sql);

		/// <summary>
		/// The old rows are copied before LoadSql changes the table. After the load they are
		/// imported again, so the new rows come first and the old ones follow.
		/// </summary>
		public void AddLoadErgebnisse(string sql)
		{
			var oldResult = sucheErgebnisRepository.DataTable.Copy();
			sucheErgebnisRepository.LoadSql(sql);
			foreach (DataRow row in oldResult.Rows)
				sucheErgebnisRepository.DataTable.ImportRow(row);
		}
	}
}
