/*
 * Maps a GBKonto row with number, names, type and flags, plus collections of the rows that point
 * at it. GBAdresse, GBBuchung and GBRechnungsmodul each appear twice, once with a 1 suffix. Entity
 * Framework maps every collection property as its own relationship, so the two collections of one
 * type must not be treated as interchangeable.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBKonto")]
    public partial class GBKonto
    {
        #region Constructor
        public GBKonto()
        {
            // All eight collections start empty, so a new account can be filled without null
            // checks.
            this.GBAdresse = new HashSet<GBAdresse>();
            this.GBAdresse1 = new HashSet<GBAdresse>();
            this.GBAuftragsart = new HashSet<GBAuftragsart>();
            this.GBBuchung = new HashSet<GBBuchung>();
            this.GBBuchung1 = new HashSet<GBBuchung>();
            this.GBErlöskonto = new HashSet<GBErlöskonto>();
            this.GBRechnungsmodul = new HashSet<GBRechnungsmodul>();
            this.GBRechnungsmodul1 = new HashSet<GBRechnungsmodul>();
        }
        #endregion


        #region Properties
        public int ID { get; set; }
        public int Kontonummer { get; set; }
        [StringLength(8)]
        public string Kurzname { get; set; }
        /// <summary>
        /// Validation on save rejects a Name that is null, empty, whitespace-only or longer than
        /// 120 characters.
        /// </summary>
        [Required]
        [StringLength(120)]
        public string Name { get; set; }
        public int? Kontonummer_alt { get; set; }
        [Column("#Kontotyp")]
        public int? C_Kontotyp { get; set; }
        public bool gesperrt { get; set; }
        public bool BU_Schlüssel_ausgeben { get; set; }
        public bool Nicht_an_DATEV_übergeben { get; set; }        

        public virtual ICollection<GBAdresse> GBAdresse { get; set; }
        public virtual ICollection<GBAdresse> GBAdresse1 { get; set; }
        public virtual ICollection<GBAuftragsart> GBAuftragsart { get; set; }
        public virtual ICollection<GBBuchung> GBBuchung { get; set; }
        public virtual ICollection<GBBuchung> GBBuchung1 { get; set; }
        public virtual ICollection<GBErlöskonto> GBErlöskonto { get; set; }
        public virtual ICollection<GBRechnungsmodul> GBRechnungsmodul { get; set; }
        public virtual ICollection<GBRechnungsmodul> GBRechnungsmodul1 { get; set; }
        #endregion


    }


}
