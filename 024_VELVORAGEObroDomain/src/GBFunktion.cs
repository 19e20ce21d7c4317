/*
 * Maps the GBFunktion table: names of up to 50 characters that GBAdresse rows can point at.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBFunktion")]
    public class GBFunktion
    {
        public GBFunktion()
        {
            this.GBAdresse = new HashSet<GBAdresse>();
        }
    
        public int ID { get; set; }
        /// <summary>
        /// Not marked Required, so a null name is accepted.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(50)]
        public string Name { get; set; }
    
        public virtual ICollection<GBAdresse> GBAdresse { get; set; }
    }
}
