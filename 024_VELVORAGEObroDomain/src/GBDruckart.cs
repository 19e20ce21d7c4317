/*
 * Maps one row of the GBDruckart table for Entity Framework, holding a required name, a free
 * configuration text and optional keys to one computer and one user. Documents and print list rows
 * that reference it are gathered in its two collections.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBDruckart")]
    public class GBDruckart
    {
        /// <summary>
        /// Starts both collections empty, so rows can be added to a new instance before it is saved
        /// without a null check.
        /// </summary>
        public GBDruckart()
        {
            this.GBDokument = new HashSet<GBDokument>();
            this.GBDruckliste = new HashSet<GBDruckliste>();
        }
    
        public int ID { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(50)]
        public string Name { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Computer")]
        public Nullable<int> C_Computer { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Benutzer")]
        public Nullable<int> C_Benutzer { get; set; }

        /// <summary>
        /// Stored in a SQL Server text column, so the configuration has no length limit here.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(TypeName = "text")]
        public string Konfig { get; set; }
    
        public virtual GBBenutzer GBBenutzer { get; set; }
        public virtual GBComputer GBComputer { get; set; }
        public virtual ICollection<GBDokument> GBDokument { get; set; }
        public virtual ICollection<GBDruckliste> GBDruckliste { get; set; }
    }
}
