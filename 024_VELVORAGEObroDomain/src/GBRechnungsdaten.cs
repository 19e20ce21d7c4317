/*
 * Maps one Rechnungsdaten row for an Auftrag, holding a Format text, an XML Konfig and flags, and
 * referenced by GBAngebot, GBKostatWeb, GBRechnung and GBRechnungsdatenArtikelstamm rows through
 * collections the constructor starts empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBRechnungsdaten")]
    public class GBRechnungsdaten
    {
        public GBRechnungsdaten()
        {
            this.GBAngebot = new HashSet<GBAngebot>();
            this.GBKostatWeb = new HashSet<GBKostatWeb>();
            this.GBRechnung = new HashSet<GBRechnung>();
            this.GBRechnungsdatenArtikelstamm = new HashSet<GBRechnungsdatenArtikelstamm>();
        }

        public int ID { get; set; }

        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }

        public int Ansatznr { get; set; }

        [StringLength(40)]
        public string Ansatzname { get; set; }

        public string Format { get; set; }

        /// <summary>
        /// smalldatetime keeps only minutes, so seconds in geändert_am are rounded away on save.
        /// </summary>
        [Column(TypeName = "smalldatetime")]
        public DateTime? geändert_am { get; set; }

        /// <summary>
        /// Nullable bool, so gesperrt has three states: true, false and unset.
        /// </summary>
        public bool? gesperrt { get; set; }

        /// <summary>
        /// The xml column type makes SQL Server reject text that is not well-formed XML when
        /// saving.
        /// </summary>
        [Column(TypeName = "xml")]
        public string Konfig { get; set; }

        public bool IsVorlage { get; set; }
        public virtual ICollection<GBAngebot> GBAngebot { get; set; }
        public virtual GBAuftrag GBAuftrag { get; set; }
        public virtual ICollection<GBKostatWeb> GBKostatWeb { get; set; }
        public virtual ICollection<GBRechnung> GBRechnung { get; set; }
        public virtual ICollection<GBRechnungsdatenArtikelstamm> GBRechnungsdatenArtikelstamm { get; set; }
    }
}
