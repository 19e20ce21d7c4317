/*
 * Describes a view form by name and states which actions exist for it: navigation, favourite, new,
 * open, save, delete, merge, clipboard, and document preview or creation.
 */
namespace VELVORA.GEObüro.Forms
{
    public interface IViewFormDescriptor
    {
        string Name { get; }
        bool ExistVor { get; }
        bool ExistZurück { get; }
        bool ExistFavorit { get; }

        bool ExistNeu { get; }
        bool ExistÖffnen { get; }
        bool ExistSpeichern { get; }
        bool ExistLöschen { get; }
        bool ExistVerschmelzen { get; }
        bool ExistClipboard { get; }

        bool ExistDokumentVorschau { get; }
        bool ExistDokumentErzeugen { get; }
    }
}
