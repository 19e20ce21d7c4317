/*
 * Implements the SFibu export parameter contract as a thin adapter over global application state.
 * Almost every property forwards on each access to GEObüroMain, mostly to its GBEinstellungen
 * settings object, so the adapter keeps no state of its own. For print output, GetDruckAuftrag
 * first creates a document record and returns its id. AddDruckAuftrag then completes that record
 * and queues it for printing. Dialog helpers show message boxes owned by whichever form is active.
 */
using System.Windows.Forms;

using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.SFibuExport;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Net;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class SFibuParameter : VELVORA.GEObüro.Contracts.SFibu.IO.ISFibuParameter
    {
        public VELVORA.GEObüro.Contracts.SFibu.IO.SFIBUFormat SFibuFormat => GEObüroMain.GBEinstellungen.SFibuFormat;

        public string TempVerzeichnis => GEObüroMain.TempVerzeichnis;

        public string FibuPfad => GEObüroMain.GBEinstellungen.Fibupfad;

        /// <summary>
        /// Yields the company chosen in the main form's filter combo box, or -1 when that box is
        /// absent or its SelectedValue is not a boxed int, for example when nothing is selected.
        /// </summary>
        public int FirmaId
        {
            get
            {
                if (GEObüroMain.gbform.FirmaFilterCombobox != null && GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue is int)
                    return (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;

                return -1;
            }
        }

        public FTPDaten FtpDaten => GEObüroMain.GBEinstellungen.FTPEinstellungen;

        /// <summary>
        /// Print output goes to the same temp directory that TempVerzeichnis returns.
        /// </summary>
        public string DruckPfad => GEObüroMain.TempVerzeichnis;

        public NWEinstellungen SFibuNwEinstellungen => GEObüroMain.GBEinstellungen.SFibuNwEinstellungen;

        public SAPEinstellungen SFibuSAPEinstellungen => GEObüroMain.GBEinstellungen.SFibuSapEinstellungen;

        /// <summary>
        /// Creates a document entry from the text and file extension and returns its id. Pass that
        /// id later to AddDruckAuftrag.
        /// </summary>
        public int GetDruckAuftrag(string text, string dateiEndung)
        {
            return DokumentenManagement.Instance.DokumentRepository.Add(text, dateiEndung);
        }

        /// <summary>
        /// Requires the active control of the active MDI child to be a GBControl. The cast supplies
        /// that control's print type and its immediate-delete flag.
        /// </summary>
        public void AddDruckAuftrag(int doc, string fileName)
        {
            GBControl control = (GBControl)GEObüroMain.gbform.ActiveMdiForm.ActiveControl;
            AddDruckAuftrag(doc, fileName, control.DruckArt, control.SofortLöschen);
        }

        /// <summary>
        /// The document is first marked Erledigt with its file name attached, and only then handed
        /// to the print manager with the given print type.
        /// </summary>
        public void AddDruckAuftrag(int doc, string fileName, string druckart, bool sofortLöschen)
        {
            DokumentenManagement.Instance.DokumentRepository.UpdateDokument(doc, DokumentStatus.Erledigt, null, fileName, true);
            DruckManager.Instance.AddDruckAuftrag(doc, druckart, null, null, null, sofortLöschen);
        }

        /// <summary>
        /// Returns true only when the user picks No, so callers receive true as a refusal. The
        /// title is localized string 2028, with "Hinweis" as the fallback text.
        /// </summary>
        public bool AskFor(string text)
        {
            return System.Windows.Forms.DialogResult.No == MessageBox.Show(Form.ActiveForm, text, ml.ml_string(2028, "Hinweis"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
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

        public string CompanyName => Application.CompanyName;

        public string ProductName => Application.ProductName;

        public string AssemblyProductVersion => GEObüroMain.AssemblyProductVersion.ToString();

        public KIRPEinstellungen SFibuKirpEinstellungen => GEObüroMain.GBEinstellungen.SFibuKirpEinstellungen;

        public INFOMADOPPIKEinstellungen SFibuInfomaDoppikEinstellungen => GEObüroMain.GBEinstellungen.SFibuInfomaDoppikEinstellungen;

        /// <summary>
        /// Clears the global settings reference. Every settings property here reads that reference
        /// again on its next access.
        /// </summary>
        public void ResetEinstellungen()
        {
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
        /// Reads a named string parameter from the Parameter store, passing the required flag
        /// through unchanged.
        /// </summary>
        public string Read(string name, bool required)
        {
            return Parameter.ReadStringParameter(name, required);
        }

        public void Write(string name, string val)
        {
            Parameter.WriteStringParameter(name, val);
        }

        /// <summary>
        /// These Def properties return the same objects as their concrete counterparts, typed as
        /// contract interfaces.
        /// </summary>
        public VELVORA.GEObüro.Contracts.Net.IFtpDaten FtpDatenDef => FtpDaten;

        public VELVORA.GEObüro.Contracts.SFibu.IO.IINFOMADOPPIKEinstellungen SFibuInfomaDoppikEinstellungenDef => SFibuInfomaDoppikEinstellungen;

        public VELVORA.GEObüro.Contracts.SFibu.IO.IINFOMAEinstellungen SFibuInfomaEinstellungenDef => SFibuInfomaEinstellungen;
    }
}
