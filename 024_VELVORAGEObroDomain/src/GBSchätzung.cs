/*
 * Maps an estimate row that ties a GBAuftrag to a GBMitarbeitergruppe, with an hourly rate in
 * money, a duration, a remark and an Aussen flag. Both reference columns are non-nullable.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// This class has no [Table] attribute, unlike the others around it, so its table name comes
    /// from the context's naming conventions.
    /// </summary>
    public class GBSchätzung
    {
        public GBSchätzung()
        {
        }

        public int ID { get; set; }

        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }

        [Column("#Mitarbeitergruppe")]
        public int C_Mitarbeitergruppe { get; set; }

        /// <summary>
        /// Stundensatz and Dauer are stored separately. No product of rate and duration is computed
        /// or stored in this class.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal Stundensatz { get; set; }

        public double Dauer { get; set; }

        public string Bemerkung { get; set; }

        public bool Aussen { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }

        public virtual GBMitarbeitergruppe GBMitarbeitergruppe { get; set; }
    }
}
