/*
 * Maps, for each Kreis key, the Land and Bezirk keys above it, with no navigations and no other
 * columns.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    public class GBGemarkungsKreisLinks
    {
        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsLand")]
        public Nullable<int> C_GemarkungsLand { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsBezirk")]
        public Nullable<int> C_GemarkungsBezirk { get; set; }

        /// <summary>
        /// The Kreis key alone identifies a row, so Entity Framework tracks at most one entry per
        /// Kreis; the database does not generate this key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsKreis")]
        [DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        public int C_GemarkungsKreis { get; set; }
    }
}
