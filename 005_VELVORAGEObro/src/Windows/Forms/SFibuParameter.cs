/*
 * Implements ISFibuParameter by forwarding each member to application-wide state. Most members
 * read settings from GEObüroMain.GBEinstellungen. Others use the temp directory, the license
 * manager, the document and print manager singletons, or message boxes owned by the active form.
 * The class keeps no state of its own, so every read reflects the shared settings at that moment,
 * and ResetEinstellungen and SaveEinstellungen act on that same shared object. A print job is set
 * up in two steps: GetDruckAuftrag adds a document, and its ID is then passed to AddDruckAuftrag.
 */
using VELVORA.GEObüro.Contracts.Net;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.SFibuExport;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.Net;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class SFibuParameter : ISFibuParameter
    {
        public SFIBUFormat SFibuFormat => GEObüroMain.GBEinstellungen.SFibuFormat;

        public string TempVerzeichnis => GEObüroMain.TempVerzeichnis;

        public string FibuPfad => GEObüroMain.GBEinstellungen.Fibupfad;

        /// <summary>
        /// Returns -1 when the company filter combo box is null or its selected value is not an
        /// int. For example, with no selection SelectedValue is null, so the result is -1.
        /// </summary>
        public int FirmaId => GEObüroMain.gbform.FirmaFilterCombobox?.SelectedValue is int v ? v : -1;

        public FTPDaten FtpDaten => GEObüroMain.GBEinstellungen.FTPEinstellungen;

        /// <summary>
        /// The print path is the same directory as TempVerzeichnis.
        /// </summary>
        public string DruckPfad => GEObüroMain.TempVerzeichnis;

        public NWEinstellungen SFibuNwEinstellungen => GEObüroMain.GBEinstellungen.SFibuNwEinstellungen;

        public SAPEinstellungen SFibuSAPEinstellungen => GEObüroMain.GBEinstellungen.SFibuSapEinstellungen;

        public int GetDruckAuftrag(string text, string dateiEndung)
        {
            // Adds a new document with the given text and file extension to the repository and
            // returns the repository's result as the document ID.
            return GEObüro.Dokumente.DokumentenManagement.Instance.DokumentRepository.Add(text, dateiEndung);
        }

        public void AddDruckAuftrag(int doc, string fileName)
        {
            // This works only when the focused control of the active document form is a
            // GBRechnungsbuch. Any other control makes the cast throw. That control supplies the
            // print type and the delete-immediately flag.
            var RechnungsbuchForm = (GBRechnungsbuch)Core.Forms.DocumentActivationMonitor.ActiveDocumentForm.ActiveControl;
            AddDruckAuftrag(doc, fileName, RechnungsbuchForm.DruckArt, RechnungsbuchForm.SofortLöschen);
        }

        public void AddDruckAuftrag(int doc, string fileName, string druckart, bool sofortLöschen)
        {
            var docMgr = GEObüro.Dokumente.DokumentenManagement.Instance;
            // The document is marked as send-requested, with its file name, before the print
            // manager receives the job.
            docMgr.DokumentRepository.UpdateDokument(doc, GEObüro.Contracts.Dokumente.DokumentStatus.VersandAngefordert, null, fileName, true);

            DruckManager.Instance.AddDruckAuftrag(doc, druckart, null, null, null, sofortLöschen);
        }

        public bool AskFor(string text)
        {
            // Returns true only when the user answers No. Answering Yes returns false.
            return DialogResult.No == MessageBox.Show(Form.ActiveForm, text, GEObüro.ML.ml.ml_string(2028, "Hinweis"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        public void ShowErrorMessage(string text, string title)
        {
            MessageBox.Show(Form.ActiveForm, text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public SAP_MDAT_IDATEinstellungen SFibuSap_MDAT_IDATEinstellungen => GEObüroMain.GBEinstellungen.SFibuSap_MDAT_IDATEinstellungen;

        public AKDFEinstellungen SFibuAkdfEinstellungen => GEObüroMain.GBEinstellungen.SFibuAkdfEinstellungen;

        public Hiz2Einstellungen SFibuHiz2Einstellungen => GEObüroMain.GBEinstellungen.SFibuHiz2Einstellungen;

        public BWEinstellungen SFibuBwEinstellungen => GEObüroMain.GBEinstellungen.SFibuBwEinstellungen;

        public CIPEinstellungen SFibuCipEinstellungen => GEObüroMain.GBEinstellungen.SFibuCipEinstellungen;

        public LizenzManager LizenzManager => GEObüroMain.LizenzManager;

        public XFEinstellungen SFibuXFEinstellungen => GEObüroMain.GBEinstellungen.SFibuXFEinstellungen; 

        public object BüroAdresse => GEObüroMain.GBEinstellungen.Büroadresse;

        /// <summary>
        /// Both values come from the assembly attributes read by Application.
        /// </summary>
        public string CompanyName => Application.CompanyName;
        public string ProductName => Application.ProductName;

        public string AssemblyProductVersion => GBForm.GEObüroParameter.ProductVersion.ToString();

        public KIRPEinstellungen SFibuKirpEinstellungen => GEObüroMain.GBEinstellungen.SFibuKirpEinstellungen;

        public INFOMADOPPIKEinstellungen SFibuInfomaDoppikEinstellungen => GEObüroMain.GBEinstellungen.SFibuInfomaDoppikEinstellungen;


        public void ResetEinstellungen()
        {
            // Clears the shared settings object. Every later property read goes through
            // GEObüroMain.GBEinstellungen again.
            GEObüroMain.GBEinstellungen = null;
        }

        public void SaveEinstellungen()
        {
            GEObüroMain.GBEinstellungen.Save();
        }

        public INFOMAEinstellungen SFibuInfomaEinstellungen => GEObüroMain.GBEinstellungen.SFibuInfomaEinstellungen;

        public HUELEinstellungen SFibuHUELEinstellungen => GEObüroMain.GBEinstellungen.SFibuHUELEinstellungen;

        public HHEinstellungen SFibuHHEinstellungen => GEObüroMain.GBEinstellungen.SFibuHHEinstellungen;


        /// <summary>
        /// Passes through to the Parameter string store. The required flag is forwarded unchanged.
        /// </summary>
        public string Read(string name, bool required)
        {
            return Parameter.ReadStringParameter(name, required);
        }

        public void Write(string name, string val)
        {
            Parameter.WriteStringParameter(name,val);
        }
        /// <summary>
        /// These members expose the same objects as the concrete properties above, typed as their
        /// interfaces.
        /// </summary>
        public IFtpDaten FtpDatenDef => FtpDaten;

        public IINFOMADOPPIKEinstellungen SFibuInfomaDoppikEinstellungenDef => SFibuInfomaDoppikEinstellungen;

        public IINFOMAEinstellungen SFibuInfomaEinstellungenDef => SFibuInfomaEinstellungen;
    }
}
