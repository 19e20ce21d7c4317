/*
 * Removes documents that have no references, together with their DokumentInfo and monitor rows. It
 * also clears stored file data from chosen documents and records a status entry for each one.
 * Unreferenced documents come from two filters applied in sequence. The deletion keeps a fixed
 * order, so rows are removed only after references pointing at them are gone. Batch Delete and
 * Update from Z.EntityFramework.Plus run directly in the database and do not go through
 * SaveChanges.
 */
using System.Collections.Generic;
using System.Linq;

using VELVORA.GEObüro.Domain;

using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL
{
	/// <summary>
    /// Dokumente repository.
    /// </summary>
    public partial class Dokumente
    {
        #region Fields (1) 

        private readonly GEObueroModel model;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="Dokumente"/> Klasse.
        /// </summary>
        /// <param name="model"></param>
        public Dokumente(GEObueroModel model)
		{
			this.model = model;
		}
        #endregion Constructors 

        #region Methods (6) 

        // Public Methods (2) 

        /// <summary>
		/// Löscht unreferenzierte Dokumente und DokumentInfos
		/// </summary>
		public void DeleteUnreferred(int userId)
		{
			// This is a deferred query; it runs again each time a later step uses it.
			var dokumenteOhneReferenz = GetDokumenteOhneReferenzAsQueryable();
			var dokumentInfosOhneReferenz = GetDokumentInfosOhneReferenzAsQueryable(dokumenteOhneReferenz);
			// The IDs are read once here, so the unlinking step and the SQL delete work on the
			// same list.
			var dokumentInfoIdsOhneReferenz = GetDokumentInfoIds(dokumentInfosOhneReferenz);

			// Original references to these infos are cleared before the infos are deleted. Monitor
			// rows go before infos, and infos before documents, so no remaining row points at a
			// deleted one.
			EntferneVerknüpfungenZuAnderenDokumentInfos(dokumentInfoIdsOhneReferenz);
			DeleteDokumentMonitor(dokumentInfosOhneReferenz);
			DeleteDokumentInfos(dokumentInfoIdsOhneReferenz);
			DeleteDokumente(dokumenteOhneReferenz);

		}

		private List<int> GetDokumentInfoIds(IQueryable<GBDokumentInfo> dokumentInfosOhneReferenz)
		{
			return dokumentInfosOhneReferenz.Select(dokumentInfo => dokumentInfo.ID).ToList();
		}

		private IQueryable<GBDokumentInfo> GetDokumentInfosOhneReferenzAsQueryable(IQueryable<GBDokument> dokumenteOhneReferenz)
		{
			return
				from dokumentInfo in model.GBDokumentInfo
				join dokument in dokumenteOhneReferenz on dokumentInfo.C_Dokument equals dokument.ID
				select dokumentInfo;
		}

	
		private void EntferneVerknüpfungenZuAnderenDokumentInfos(List<int> dokumentInfoIdsOhneReferenz)
		{
			// Skips the load and the save when there is nothing to unlink.
			if (!dokumentInfoIdsOhneReferenz.Any()) return;

			model.GBDokument
				.Where(dokument => dokument.C_DokumentInfo_Original.HasValue && dokumentInfoIdsOhneReferenz.Contains(dokument.C_DokumentInfo_Original.Value))
				.ToList()
				.ForEach(d => d.C_DokumentInfo_Original = null); // Entfernen der Referenz

			model.SaveChanges();
		}

		private void DeleteDokumente(IQueryable<GBDokument> dokumenteOhneReferenz)
		{
			dokumenteOhneReferenz.Delete();
		}

		private void DeleteDokumentMonitor(IQueryable<GBDokumentInfo> dokumentInfosOhneReferenz)
		{
			(from m in model.GBDokumentMonitor
				join di in dokumentInfosOhneReferenz on m.C_DokumentInfo equals di.ID select m)
				.Delete();
		}

		/// <summary>
		/// Ermittelt unreferenzierte Dokumente.
		/// </summary>
		/// <returns>Dokumente ohne Referenz</returns>
		private IQueryable<GBDokument> GetDokumenteOhneReferenzAsQueryable()
		{
			var dokumenteInK = GetDokumenteNotInVorgängen();
			return GetDokumenteNotInDruckliste(dokumenteInK);            
		}


		#endregion Methods 

		#region Methods (5) 

		/// <summary>
		/// Löscht die angegebenen DokumentInfos.
		/// </summary>
		/// <param name="dokumentInfoIds">Id der zu löschenden DokumentInfos</param>
		private void DeleteDokumentInfos(List<int> dokumentInfoIds)
		{
			// Null or empty lists return early, since an empty IN () list would not be valid SQL.
			if (dokumentInfoIds == null) return;
			if (dokumentInfoIds.Count == 0) return;

			// For example, IDs 3, 8 and 11 become 3,8,11.
			var inIds = string.Join(",", dokumentInfoIds);

			var sqlDelete = @"
DELETE GBDokumentInfo
WHERE ID IN (" + inIds + @")
";

            this.model.Database.ExecuteSqlCommand(sqlDelete);


		}

       
		public  void DeleteDataFromDocument(int[] dokumentIds, int userId)
        {
            var dokumente = model.GBDokument
                                                .Where(dokument => dokumentIds.Contains(dokument.ID));
            var drucklisteItems =
                from drucklistenEintrag in model.GBDruckliste
                join dokument in dokumente on drucklistenEintrag.C_Dokument equals dokument.ID
                select drucklistenEintrag;
                    

            var items =
                from dokumentInfo in model.GBDokumentInfo
                join dokument in dokumente on dokumentInfo.C_Dokument equals dokument.ID
                where dokumentInfo.C_FSDaten != null
                select dokumentInfo;

            var ids = items
                        .Select(o => o.C_Dokument)
                        .Distinct()
                        .ToArray();

            // If no document holds file data, the method returns here and leaves print list
            // entries untouched as well.
            if (ids.Length == 0) return;

            //neue Information mit Papierkorbstatus füge ein
            var sqlInsert = $@"
INSERT INTO GBDokumentInfo ([#Status],Bemerkung,Compressed,Datum,[#Benutzer],[#Dokument], [Dokumenttyp])
SELECT {4}, 'Dokumente wurden massenhaft gelöscht.',
	0 Compressed,
	CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'),
	{userId},
	ID,
	NULL as Dokumenttyp
FROM GBDokument
	where ID in ({string.Join(",", ids)})
";
		
            this.model.Database.ExecuteNonQuery(sqlInsert);

            //lösche bestehende 
            items
                .Update(o => new GBDokumentInfo() { C_FSDaten = null });


            // Print list entries of all the given documents are removed, not only those of
            // documents that had file data.
            drucklisteItems
                .Delete();

        }

        #endregion Methods 
    }
}
