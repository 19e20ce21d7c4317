using VELVORA.Core.Contracts.Commands;
using VELVORA.GEObüro.DAL.Tagebuch.Models;
using System;


namespace VELVORA.GEObüro.BL.ViewModel
{
    /// <summary>
    /// MitarbeiterId and Datum are nullable, so a line can exist before an employee or date is
    /// assigned.
    /// </summary>
    public interface ITagezeileViewModel
    {
        ///<summary>
        /// Gibt an, ob das BL im Batchmodus läuft.
        /// </summary>
        bool BatchMode { get; }

        /// <summary>
        /// Command für das Speichern.
        /// </summary>
        IDefaultCommand SaveCommand { get; }

        /// <summary>
        /// Datenargument.
        /// </summary>
        object DataSource { set; get; }

        /// <summary>
        /// Mitarbeiterargument
        /// </summary>
        int? MitarbeiterId { set; get; }

        /// <summary>
        /// Datumargument
        /// </summary>
        DateTime? Datum { set; get; }

        /// <summary>
        /// Holds the total-hours error as text rather than as a flag.
        /// </summary>
        string GesamtstundenFehler { set; get; }

        /// <summary>
        /// Target hours are a float, so fractional hours can be stored.
        /// </summary>
        float SollStunden { set; get; }

        bool IsAusgewertet { set; get; }
        /// <summary>
        /// Read-only, so callers can read the day master values but cannot replace the object.
        /// </summary>
        TagestammWerte TagestammWerte { get; }
    }
}
