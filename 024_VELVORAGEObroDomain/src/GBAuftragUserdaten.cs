/*
 * Maps optional extra data for an order, at most one row per GBAuftrag, keyed by that order's ID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftragUserdaten")]
    public class GBAuftragUserdaten
    {
        /// <summary>
        /// The database does not generate this key. It must be set to the owning order's ID before
        /// insert; otherwise it stays at its default of 0.
        /// </summary>
        [Key]
        [Column("_#Auftrag")]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public int C__Auftrag { get; set; }
        [StringLength(50)]
        public string Text { get; set; }
        /// <summary>
        /// This text column has no StringLength limit, unlike Text, which is capped at 50
        /// characters.
        /// </summary>
        [Column(TypeName = "text")]
        public string mehr_Text { get; set; }
        [Column( TypeName = "smalldatetime" )]
        public Nullable<System.DateTime> wichtiges_Datum { get; set; }
        public Nullable<bool> Ja_oder_Nein { get; set; }
    
        public virtual GBAuftrag GBAuftrag { get; set; }
    }
}
