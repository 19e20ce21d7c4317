using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    /// <summary>
    /// One row per migration step that has run, keyed by the step's Guid.
    /// </summary>
    [Table("GBMigration")]
    public partial class GBMigration
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public Guid Guid { get; set; }

        [Required]
        [StringLength(100)]
        public string Name { get; set; }
    }
}
