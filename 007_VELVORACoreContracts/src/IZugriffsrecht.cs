namespace VELVORA.Core.Contracts
{
    /// <summary>
    /// Each right is a separate object that can be allowed or denied on its own.
    /// </summary>
    public interface IZugriffsrecht
    {
        /// <summary>
        /// Gets or sets the Ansicht
        /// </summary>
        IRechteObjekt Ansicht { get; set; }

        /// <summary>
        /// Gets or sets the Aufrufen
        /// </summary>
        IRechteObjekt Aufrufen { get; set; }

        /// <summary>
        /// Gets or sets the Drucken
        /// </summary>
        IRechteObjekt Drucken { get; set; }

        /// <summary>
        /// Gets or sets the Löschen
        /// </summary>
        IRechteObjekt Löschen { get; set; }

        /// <summary>
        /// Gets or sets the Neu
        /// </summary>
        IRechteObjekt Neu { get; set; }

        /// <summary>
        /// Gets or sets the Speichern
        /// </summary>
        IRechteObjekt Speichern { get; set; }

    }
}
