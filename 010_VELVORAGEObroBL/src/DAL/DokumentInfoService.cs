using System.Collections.Generic;
using System.Linq;

using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL
{
    /// <summary>
    /// DokumentInfo repository.
    /// </summary>
    public class DokumentInfoService
    {
        #region Fields (1) 

        private readonly GEObueroModel context;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="DokumentInfoService"/> Klasse.
        /// </summary>
        /// <param name="model"></param>
        public DokumentInfoService(GEObueroModel model)
        {
            this.context = model;
        }
        #endregion Constructors 

        #region Methods (4) 

        // Public Methods (4) 

        /// <summary>
        /// Gibt die DokumentInfos eines Dokumentes.
        /// </summary>
        /// <param name="dokumentId"></param>
        /// <returns>
        /// Collection mit DokumentInfos 
        /// </returns>
        public IList<GBDokumentInfo> GetDokumentInfos(int dokumentId)
        {
            return context.GBDokumentInfo
                            .AsNoTracking()
                            .Where(info => info.C_Dokument == dokumentId)
                            .ToList()
                            ;
        }

        /// <summary>
        /// Ermittelt den Dokumentnamen.
        /// </summary>
        /// <param name="dokumentId"></param>
        /// <returns>
        /// Dokumentname mit Dokumenttyp
        /// </returns>
        public string GetDokumentName(int dokumentId)
        {
            // Name and type are concatenated, e.g. Plan and .pdf give Plan.pdf; Single throws if
            // the ID does not exist.
            return context.GBDokument
                            .AsNoTracking()
                            .Where(dokument => dokument.ID == dokumentId)
                            .Select(dokument => dokument.Name + dokument.Dokumenttyp)
                            .Single();
        }

        /// <summary>
        /// Prüft auf Referenzen.
        /// </summary>
        /// <param name="dokumentId"></param>
        /// <returns>Wenn <code>true</code> dann keine Referenz vorhanden, sonst <code>false</code></returns>
        public bool IsReadOnly(int dokumentId)
        {
            // True only when no Druckliste entry refers to the document.
            return context.GBDruckliste
                            .Where(item => item.C_Dokument == dokumentId)
                            .Select(item => item.ID)
                            .Count() == 0;
        }

		/// <summary>
        /// Ermittelt die Id des Dokuments vor dem Löschen.
        /// </summary>
        /// <param name="dokumentId"></param>
        /// <returns>
        /// Liefert den Wert oder <code>NULL</code>.
        /// </returns>
        public int? GetDokumentOriginalInfoId(int dokumentId)
        {
            // Null both when the document has no original info and when the ID does not exist.
            return context.GBDokument
                            .Where(item => item.ID == dokumentId)
                            .Select(item => item.C_DokumentInfo_Original)
                            .FirstOrDefault();
        }

        #endregion Methods 
    }
}
