/*
 * Maps a remark category with a required short name of up to four characters and a full name. It
 * also has an optional Farbe value and a gesperrt flag that defaults to false. Its collection
 * lists the GBBemerkung rows that use the category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBBemerkungsart")]
    public class GBBemerkungsart
    {
        public GBBemerkungsart()
        {
            this.GBBemerkung = new HashSet<GBBemerkung>();
        }
    
        public int ID { get; set; }
        [Required]
        [StringLength(4)]
        public string Kurzname { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        public Nullable<int> Farbe { get; set; }
        public bool gesperrt { get; set; }

        public virtual ICollection<GBBemerkung> GBBemerkung { get; set; }
    }
}
