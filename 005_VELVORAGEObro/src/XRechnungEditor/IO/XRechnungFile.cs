using VELVORA.GEObüro.Contracts.Data.ERechnung;

namespace VELVORA.GEObüro.XRechnungEditor.IO
{
    /// <summary>
    /// One file that goes with an e-invoice, as the editor lists it.
    /// </summary>
    public class XRechnungFile : IXRechnungFile
    {
        public string Name { get; set; }

        public string Pfad { get; set; }

        public XRechnungFileType Typ { get; set; }

        public int? DokumentId { get; set; }
    }
}
