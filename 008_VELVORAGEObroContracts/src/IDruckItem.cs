/*
 * Observable print-list row describing one queued document, with its order, address, document and
 * file references, print host and user, timestamps and status. The references are read-only.
 * Message, name, info id, host, print date, both status members and print user can be set.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Contracts
{    
    public interface IDruckItem : IDataRow, INotifyPropertyChanged
    {
        string Meldung { get; set; }        
        int? AuftragId { get; }
        int? AdressId { get; }        
        string Datei { get; }
        string DokumentTyp { get; }
        int DokumentId { get; }
        int? DokumentInfoId { get; set; }
        string Name { get; set; }                
        DateTime? Datum { get; }
        string Auftrag { get; }
        string Adresse { get; }       
        bool? SofortLöschen { get; }
        string Host { get; set; }
        DateTime? DruckDatum { get; set; }
        /// <summary>
        /// The new modifier hides an inherited Id member, so which Id a caller gets depends on the
        /// static type of its reference.
        /// </summary>
        new int Id { get; }
        string DokumentName { get; }
        /// <summary>
        /// A nullable bool kept alongside the DruckStatus enum; the two are set independently.
        /// </summary>
        bool? Status { get; set; }

        /// <summary>
        /// "Zurückgestellt", "Fehler", "Bereit", "Erledigt" 
        /// </summary>
        DruckStatus DruckStatus { get; set; }
        int? DruckBenutzerId { get; set; }
    }
}
