/*
 * Converts XFall messages to and from XML strings and loads an Antrag. Load takes no arguments,
 * and DocId and FilePath are the only settable state.
 */
using VELVORA.GEObüro.Contracts.BsPortalBw;

namespace VELVORA.GEObüro.Contracts.DAL
{
    public interface IServiceBwFileRepository
    {
        string SerializeVersenden(XFall.folgenachrichtversenden folgenachrichtversenden);
        XFall.folgenachrichtversenden DeserializeVersenden(string xml);
        XFall.liegenschaftsKatasterauszugbeantragen DeserializeAntrag(string xml);

        Antrag Load();

        int DocId { get; set; }
        string FilePath { get; set; }
    }
}
