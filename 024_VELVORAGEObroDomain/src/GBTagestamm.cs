/*
 * Maps GBTagestamm, one row per employee and date. It holds optional money amounts, optional
 * departure and return times, and the target hours for that day.
 */
namespace VELVORA.GEObüro.Domain
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBTagestamm")]
    public class GBTagestamm
    {
        public GBTagestamm()
        {
        }

        public int ID { get; set; }

        [Column("#Mitarbeiter")]
        public int C_Mitarbeiter { get; set; }

        /// <summary>
        /// The date column type drops the time part, so 2 p.m. on a day is stored as that day
        /// alone.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime Datum { get; set; }

        /// <summary>
        /// The money amounts are nullable. Null means no value was entered, which is not the same
        /// as a stored 0.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? TGsteuerfrei { get; set; }

        [Column(TypeName = "money")]
        public decimal? TGsteuerpflichtig { get; set; }

        [Column(TypeName = "money")]
        public decimal? Zulage1 { get; set; }

        [Column(TypeName = "money")]
        public decimal? Zulage2 { get; set; }

        [Column(TypeName = "money")]
        public decimal? Zulage3 { get; set; }

        [Column(TypeName = "money")]
        public decimal? Auslagen { get; set; }

        /// <summary>
        /// Abfahrt and Rückkehr are smalldatetime values, so they are rounded to the minute.
        /// Nothing in this class requires Rückkehr to be later than Abfahrt.
        /// </summary>
        [Column(TypeName = "smalldatetime")]
        public DateTime? Abfahrt { get; set; }

        [Column(TypeName = "smalldatetime")]
        public DateTime? Rückkehr { get; set; }

        /// <summary>
        /// Sollstunden is non-nullable, so every row stores a value, and that value is 0 when it is
        /// left unset.
        /// </summary>
        public double Sollstunden { get; set; }

        public virtual GBMitarbeiter GBMitarbeiter { get; set; }
    }
}
