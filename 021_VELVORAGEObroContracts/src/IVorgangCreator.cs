using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Contracts
{
    /// <summary>
    /// Creates a new process entry for a printed or saved document file.
    /// </summary>
    public interface IVorgangCreator
    {
        /// <summary>
        /// Erstellt einen neuen Vorgang für den Auftrag
        /// </summary>
        /// <param name="path">Der vollständige Pfad der Datei</param>
        /// <param name="useDruckVorgangsart">Bestimmt ob die eingestellte Vorgangsart (standardmäßig 10000, NAS) verwendet werden soll</param>
        /// <param name="copyFileName">Bestimmt ob der Dateiname in das Feld "Name" des Vorgangs kopiert werden soll</param>
        /// <returns>Die VorgangID oder null</returns>
        int? CreateDokumentDruckVorgang(string path, bool useDruckVorgangsart = true, bool copyFileName = true);
    }
}
