/*
 * Plain field holder: two string arrays, an info text and an integer id.
 */
namespace VELVORA.GEObüro.BwPortal
{
    public class BwPortalAntragData
    {
        public string [] anhänge;
        public string [] gebürenbescheide;
        public string infotext;
        public int enaioId;
    }
}
