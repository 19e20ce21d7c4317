/*
 * Maps a row keyed by the order itself. Because of DatabaseGenerated None, the caller must set
 * C__Auftrag before inserting; without it, EF6 would treat a single int key as an identity column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftragUserdaten")]
    public class GBAuftragUserdaten
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("_#Auftrag")]
        public int C__Auftrag { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }
    }
}
