/*
 * Maps one remark on an order. It must reference an order and a Bemerkungsart, while the editing
 * user is optional. Datum is stored as smalldatetime, so any seconds are dropped on save.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBBemerkung")]
    public class GBBemerkung
    {
        public int ID { get; set; }
        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }
        [Column("#Bemerkungsart")]
        public int C_Bemerkungsart { get; set; }
        [Column( TypeName = "smalldatetime" )]
        public System.DateTime Datum { get; set; }
        /// <summary>
        /// This key is nullable, so a remark can be saved without a user, and its GBBenutzer
        /// navigation then stays null.
        /// </summary>
        [Column("#Benutzer#Bearbeiter")]
        public Nullable<int> C_Benutzer_Bearbeiter { get; set; }
        public string Bemerkung { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }
        public virtual GBBemerkungsart GBBemerkungsart { get; set; }
        public virtual GBBenutzer GBBenutzer { get; set; }
    }
}
