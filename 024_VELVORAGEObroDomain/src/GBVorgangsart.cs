/*
 * Maps the GBVorgangsart table. Each row has a required Kurzname and Name, several flags and an
 * optional follow-up link to another GBVorgangsart. It also holds collections of the GBDokument,
 * GBTätigkeitsart, GBVorgang and GBAuftragsart rows that refer to it.
 */
namespace VELVORA.GEObüro.Domain
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("GBVorgangsart")]
    public class GBVorgangsart
    {
        /// <summary>
        /// Sets every collection, including the self-referencing GBVorgangsart1, to an empty
        /// HashSet, so a new instance starts with empty rather than null collections.
        /// </summary>
        public GBVorgangsart()
        {
            this.GBDokument = new HashSet<GBDokument>();
            this.GBTätigkeitsart = new HashSet<GBTätigkeitsart>();
            this.GBVorgang = new HashSet<GBVorgang>();
            this.GBVorgangsart1 = new HashSet<GBVorgangsart>();
            this.GBAuftragsart = new HashSet<GBAuftragsart>();
        }
    
        public int ID { get; set; }
        [Required]
        [StringLength(4)]
        public string Kurzname { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        public Nullable<int> Frist { get; set; }
        public bool Dokumentablage { get; set; }
        /// <summary>
        /// Nullable id of another GBVorgangsart row. The type also carries GBVorgangsart1 and
        /// GBVorgangsart2 navigations to its own kind.
        /// </summary>
        [Column("#Vorgangsart#Folgevorgang")]
        public Nullable<int> C_Vorgangsart_Folgevorgang { get; set; }
        public Nullable<int> Farbe { get; set; }
        /// <summary>
        /// Stored in a SQL Server text column, with no length bound set here, unlike the names
        /// limited by StringLength.
        /// </summary>
        [Column("_kalender", TypeName = "text")]
        public string C_kalender { get; set; }
        public bool gesperrt { get; set; }
        public bool VorOrtTermin { get; set; }
        public bool planbar { get; set; }
        public bool AuftragEditierbar { get; set; }
        public bool AdresseEditierbar { get; set; }
    
        public virtual ICollection<GBDokument> GBDokument { get; set; }
        public virtual ICollection<GBTätigkeitsart> GBTätigkeitsart { get; set; }
        public virtual ICollection<GBVorgang> GBVorgang { get; set; }
        public virtual ICollection<GBVorgangsart> GBVorgangsart1 { get; set; }
        public virtual GBVorgangsart GBVorgangsart2 { get; set; }
        public virtual ICollection<GBAuftragsart> GBAuftragsart { get; set; }
    }
}
