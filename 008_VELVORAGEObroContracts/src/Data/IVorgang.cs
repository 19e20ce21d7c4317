/*
 * Describes a Vorgang whose references, dates, flags and remark are all settable. It also offers
 * operations to save it and to set its Vorgangsart from a short name.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System;
    using VELVORA.Core.Contracts.Data;

    public interface IVorgang
    {
        bool CheckEnde { get; set; }

        bool VorOrtTermin { get; set; }

        bool DokumentablageAktiv { get; set; }

        int BenutzerId { get; set; }

        int DokumentId { get; set; }

        int AdresseId { get; set; }

        int AuftragId { get; set; }

        /// <summary>
        /// Returns an int result; the contract does not fix its meaning.
        /// </summary>
        int Save();

        /// <summary>
        /// Sets the type by short name as an alternative to assigning VorgangsartId directly.
        /// </summary>
        void SetVorgangsart(string kurzname);

        int VorgangsartId { get; set; }

        string Bemerkung { get; set; }

        DateTime Datum { get; set; }
    
        /// <summary>
        /// A separate setter path beside the Datum property, taking a full DateTime value.
        /// </summary>
        void SetDatumMitZeit(DateTime value);

        DateTime Ende { get; set; }

        DateTime Geplant { get; set; }

        bool HasBeenClosedExternally { get; set; }

        long Korrespondenznr { get; set; }

        int VorgangÜbergeordnet { get; set; }
    }
}
