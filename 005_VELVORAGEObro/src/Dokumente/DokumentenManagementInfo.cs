/*
 * Exposes the document-management settings, user data and licence state to the document code
 * through IDokumentenManagementInfo. Every property reads the application's global state on each
 * access, so changed settings show up without reloading.
 */
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using System.IO;

namespace VELVORA.GEObüro.Dokumente
{
    public class DokumentenManagementInfo : IDokumentenManagementInfo
    {
        #region Properties

        public bool KeineGeldbeträge => GEObüroMain.meineRechte.Keine_Geldbeträge;

        /// <summary>
        /// Builds the path DokumentenCache below the temp directory and creates the directory on
        /// every read. Directory.CreateDirectory does nothing if the directory already exists, so
        /// callers can write into the path right away.
        /// </summary>
        public string DokumentenCachePath
        {
            get 
            {
                string dir = Path.Combine(GEObüroMain.TempVerzeichnis, "DokumentenCache");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public Contracts.DrucklisteLöschen DrucklisteDelete => GEObüroMain.GBEinstellungen.DrucklisteDelete;

        public string AblagePfad => GEObüroMain.GBEinstellungen.Ablage;

        public string DateiDirektPfad => GEObüroMain.GBEinstellungen.DateiDirektPfad;

        public string TempPfad => GEObüroMain.TempVerzeichnis;
        /// <summary>
        /// Taken from the static GBForm.UserID, not from the settings object.
        /// </summary>
        public int UserId => GBForm.UserID;
        public bool ActiveFilestream => GBDB.IsFilestreamRdy;
        public AblageMedium DokumentAblageZiel => GEObüroMain.GBEinstellungen.DokumentAblageZiel;
        public string UserName => GEObüroMain.UserName;
        /// <summary>
        /// Comparing with == true treats any result other than true as unlicensed for "BSDOKU".
        /// </summary>
        public bool IsLizensiert
        {
            get { return GBDB.LizenzManager.HasLizenzFor("BSDOKU") == true; }
        }

        public BemerkungEingabe DokumentLesenBemerkung => GEObüroMain.GBEinstellungen.DokumentLesenBemerkung;

        public BemerkungEingabe DokumentSchreibenBemerkung => GEObüroMain.GBEinstellungen.DokumentSchreibenBemerkung;

        /// <summary>
        /// Passed straight through from the settings; no unit or range is enforced here.
        /// </summary>
        public int MaxDateiGröße => GEObüroMain.GBEinstellungen.DokumentMaxDateiGröße;

        #endregion
    }
}
