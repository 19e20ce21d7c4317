/*
 * Lists the Vorgang conditions a search can test for, each with an explicit number and a German
 * Description label.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Suche.Enums
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum Status
    {
        /// <summary>
        /// Apart from 129, each value is a single bit. The 20 single-bit values cover 1 to 524288
        /// without gaps and are listed out of numeric order, so the next free single bit is
        /// 1048576.
        /// </summary>
        [Description("kein Vorgang vorhanden")]
        KeinVorgangVorhanden = 1,

        [Description("kein geplanter Vorgang vorhanden")]
        KeinGeplanterVorgang = 65536,

        [Description("kein Vorgang im Zeitbereich vorhanden")]
        KeinVorgangImZeitbereichVorhanden = 524288,

        [Description("mehr als 1 Vorgang vorhanden")]
        MehrAlsEinVorgangVorhanden = 32768,

        [Description("mindestens 1 Vorgang vorhanden")]
        MindestensEinVorgangVorhanden = 2,

        [Description("mindestens 1 geplanter Vorgang vorhanden")]
        MindestensEinGeplanterVorgangVorhanden = 131072,

        [Description("mindestens 1 Vorgang offen")]
        MindestensEinVorgangOffen = 32,

        [Description("mindestens 1 Vorgang überschritten")]
        MindestensEinVorgangÜberschritten = 4,

        [Description("mindestens 1 Vorgang abgeschlossen")]
        MindestensEinVorgangAbgeschlossen = 128,

        /// <summary>
        /// 129 is 128 + 1, so unlike the other members it is not a single bit. It contains the bits
        /// of MindestensEinVorgangAbgeschlossen and KeinVorgangVorhanden.
        /// </summary>
        [Description("mindestens 1 Vorgang nicht abgeschlossen")]
        MindestensEinVorgangNichtAbgeschlossen = 129,

        [Description("kein Vorgang überschritten, aber mindestens einer offen")]
        KeinVorgangÜberschrittenAberMindestensEinerOffen = 256,

        [Description("alle Vorgänge offen")]
        AlleVorgängeOffen = 64,

        [Description("alle Vorgänge abgeschlossen")]
        AlleVorgängeAbgeschlossen = 8,

        [Description("alle Vorgänge überschritten")]
        AlleVorgängeÜberschritten = 16,

        [Description("Geplant in Zeitbereich")]
        GeplantImZeitbereich = 262144,

        [Description("Start in Zeitbereich")]
        StartInZeitbereich = 512,

        [Description("Frist in Zeitbereich")]
        FristInZeitbereich = 1024,

        [Description("Ende in Zeitbereich")]
        EndeInZeitbereich = 2048,

        [Description("hat Adressat")]
        HatAdressat = 4096,

        [Description("hat Bearbeiter")]
        HatBearbeiter = 8192,

        [Description("hat Bemerkung")]
        HatBemerkung = 16384
    }
}
