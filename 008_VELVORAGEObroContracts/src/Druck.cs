/*
 * Print status and print-list deletion mode. DruckStatus runs from 0 to 4. Fehler uses a plain
 * Description, and Ohne has no description attribute at all.
 */
using System.ComponentModel;
using MultiLang;

namespace VELVORA.GEObüro.Contracts
{
    public enum DruckStatus
    {
        [ml_Description(4608, "Zurückgestellt")]
        Zurückgestellt = 0,
        [Description("Fehler")]
        Fehler = 1,
        [ml_Description(4609, "Bereit")]
        Bereit = 2,
        [ml_Description(4610, "Erledigt")]
        Erledigt = 3,
        Ohne = 4
    }

    /// <summary>
    /// Two modes with implicit values 0 and 1.
    /// </summary>
    public enum DrucklisteLöschen
    {
        Signaturprotokollierung,
        Schnell
    }
}
