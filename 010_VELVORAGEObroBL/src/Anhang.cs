using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.BL
{
    /// <summary>
    /// One attachment of an e-mail: a standard attachment, a chosen file or a stored document.
    /// </summary>
    public class Anhang : IAnhang
    {
        public string Name { get; set; }
        public AnhangTyp Typ { get; set; }
        public int? DokumentId { get; set; }
        public string Pfad { get; set; }
    }
}
