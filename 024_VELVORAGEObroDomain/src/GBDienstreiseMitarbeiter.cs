/*
 * Maps one employee's part in a GBDienstreise: the employee, start and end places, a driver flag,
 * breaks, expenses, and the employee's own start, end and kilometre values. Both places point to
 * GBBeginnEndeOrt, which is why there are two navigations of that type.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBDienstreiseMitarbeiter")]
    public class GBDienstreiseMitarbeiter
    {
        public int ID { get; set; }

        [Column("#Dienstreise")]
        public int C_Dienstreise { get; set; }

        [Column("#Mitarbeiter")]
        public int C_Mitarbeiter { get; set; }

        /// <summary>
        /// Both place columns are non-nullable, so every row stores a start place and an end place.
        /// A '#BeginnEndeOrt#X' column becomes C_BeginnEndeOrt_X.
        /// </summary>
        [Column("#BeginnEndeOrt#BeginnOrt")]
        public int C_BeginnEndeOrt_BeginnOrt { get; set; }

        [Column("#BeginnEndeOrt#EndeOrt")]
        public int C_BeginnEndeOrt_EndeOrt { get; set; }

        public bool Fahrer { get; set; }

        /// <summary>
        /// Unterbrechung is a double while Beginn and Ende are floats, so arithmetic that mixes
        /// them is done in double.
        /// </summary>
        public double? Unterbrechung { get; set; }

        [Column(TypeName = "money")]
        public decimal? Auslagen { get; set; }

        [Column("#Auslagenart")]
        public int? C_Auslagenart { get; set; }

        /// <summary>
        /// These times are nullable, unlike Beginn on GBDienstreise, so an employee row can leave
        /// them unset.
        /// </summary>
        public float? Beginn { get; set; }

        public float? Ende { get; set; }

        public int? km_privat { get; set; }

        [StringLength(1024)]
        public string Bemerkung { get; set; }

        public int? km_unbefestigte_Straßen { get; set; }

        public virtual GBAuslagenart GBAuslagenart { get; set; }
        public virtual GBBeginnEndeOrt GBBeginnEndeOrt { get; set; }
        public virtual GBBeginnEndeOrt GBBeginnEndeOrt1 { get; set; }
        public virtual GBDienstreise GBDienstreise { get; set; }
        public virtual GBMitarbeiter GBMitarbeiter { get; set; }
    }
}
