/*
 * Holds a document's descriptive data in settable properties with no logic; Erzeugt, DruckartId
 * and InfoId are nullable, while DocId is a plain int.
 */
using System;
using VELVORA.GEObüro.Contracts.Dokumente;

namespace VELVORA.GEObüro.Dokumente
{
    public class DokumentDetails
    {
        public string Name { get; set; }
        public string Typ { get; set; }
        public DateTime? Erzeugt { get; set; }
        public string D3DocId { get; set; }
        public int? DruckartId { get; set; }
        public int DocId { get; set; }
        public int? InfoId { get; set; }
        public string Bemerkung { get; set; }
        public bool Compressed { get; set; }
        
        public bool ExistsFsDaten { get; set; }
    }
}
