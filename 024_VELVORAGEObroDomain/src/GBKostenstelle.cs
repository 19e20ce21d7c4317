/*
 * Maps a GBKostenstelle row with number, short name, name, description and gesperrt flag, and
 * exposes the GBBuchung, GBEingangsrechnung and GBRechnung rows that refer to it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBKostenstelle")]
    public partial class GBKostenstelle
    {
        #region Constructor
        public GBKostenstelle()
        {
            this.GBBuchung = new HashSet<GBBuchung>();
            this.GBEingangsrechnung = new HashSet<GBEingangsrechnung>();
            this.GBRechnung = new HashSet<GBRechnung>();
        }
        #endregion


        #region Properties
        public int ID { get; set; }
        public int Nummer { get; set; }
        /// <summary>
        /// All three texts are optional. Only their lengths of 5, 50 and 200 characters are
        /// checked.
        /// </summary>
        [StringLength(5)]
        public string Kurzname { get; set; }
        [StringLength(50)]
        public string Name { get; set; }
        [StringLength(200)]
        public string Beschreibung { get; set; }
        public bool gesperrt { get; set; }

        public virtual ICollection<GBBuchung> GBBuchung { get; set; }
        public virtual ICollection<GBEingangsrechnung> GBEingangsrechnung { get; set; }
        public virtual ICollection<GBRechnung> GBRechnung { get; set; }
        #endregion


    }


}
