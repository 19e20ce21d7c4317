/*
 * Lists ten kinds of elongated structures; an unset value defaults to Bundesfernstrasse, the first
 * member.
 */
namespace VELVORA.AuftragsexportSN.Model.PortalSn
{
    public enum LanggestreckteAnlageArt { Bundesfernstrasse, Staatsstrasse, Bundeswasserstrasse, GewaesserErsterOrdnung, Bahnverkehrsanlage, Kreisstrasse, Gemeindestrasse, GewaesserZweiterOrdnung, Damm, SonstigeStrasse }
}
