/*
 * Maps a GBErlöskonto row keyed by a Guid, with a required name, an int Buchungsart, an optional
 * link to GBKonto and a hide flag. GBArtikelstamm rows that refer to it are collected in
 * GBArtikelstamm.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    public class GBErlöskonto
    {
        public GBErlöskonto()
        {
            this.GBArtikelstamm = new HashSet<GBArtikelstamm>();
        }
    
        /// <summary>
        /// The key must be declared explicitly because the property is named GUID rather than ID,
        /// which Entity Framework's key convention would not pick up.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public System.Guid GUID { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(50)]
        public string Name { get; set; }
        public int Buchungsart { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Konto")]
        public Nullable<int> C_Konto { get; set; }
        public bool Ausblenden { get; set; }
    
        public virtual ICollection<GBArtikelstamm> GBArtikelstamm { get; set; }
        public virtual GBKonto GBKonto { get; set; }
    }
}
