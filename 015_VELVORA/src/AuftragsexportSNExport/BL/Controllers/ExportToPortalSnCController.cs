/*
 * Writes a finished portal order model to an XML file through AuftragsexportSNData, passing on the
 * version string given at construction. It also proposes a default file name built from the order
 * number.
 */
using System.ComponentModel;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.PortalSnExport.Data;

namespace VELVORA.AuftragsexportSNExport.BL.Controllers
{
    using PortalSNExport.Model.PortalSn;

    internal class ExportToPortalSnCController : Contracts.Controllers.IAuftragsexportSNController, INotifyPropertyChanged
    {
        private readonly string geoBüroVersion;

        public ExportToPortalSnCController(string geoBüroVersion)
        {
            this.geoBüroVersion = geoBüroVersion;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public static string GetInitialFileName(IAuftrag selectedAuftrag)
        {
            return CreateInitialFileName(selectedAuftrag.Nummer);
        }

        private static string CreateInitialFileName(string nummer)
        {
            // The order number "4711" gives "4711_Auftrag.xml".
            return nummer + "_Auftrag.xml";
        }

        public void Export(auftragType auftrag, string filePath)
        {
            // A new data object is created for each export, so no state is carried between
            // exports.
            var auftragsexportSNData = new AuftragsexportSNData();
            auftragsexportSNData.Speichern(auftrag, filePath, geoBüroVersion);
        }
    }
}
