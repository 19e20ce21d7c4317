/*
 * Names the five kinds of query result. Each Description holds a name that also appears as a
 * member of ReferencableTables; for example, Auftrag carries "GBAuftrag".
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum AuskunftResultType
    {
        [Description("GBAuftrag")]
        Auftrag,
        [Description("GBAdresse")]
        Adresse,
        [Description("GBVorgang")]
        Vorgang,
        [Description("GBRechnung")]
        Rechnung,
        [Description("GBDokument")]
        Dokument
    }
}
