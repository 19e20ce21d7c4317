/*
 * Plain record of five settable strings; nothing here checks or converts their values.
 */
namespace VELVORA.GEObüro.Contracts
{
    public class BenutzereinstellungenDetail
    {
        public string Identifier { get; set; }
        public string DataType { get; set; }
        public string Name { get; set; }
        public string Control { get; set; }
        public string Data { get; set; }
    }
}
