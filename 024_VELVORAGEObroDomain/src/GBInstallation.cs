/*
 * Maps a GBInstallation row of three optional texts, Kapitel, iniVar and Wert, each up to 1024
 * characters, keyed by ID through Entity Framework's naming convention.
 */
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBInstallation")]
    public partial class GBInstallation
    {
        public int ID { get; set; }
        [StringLength(1024)]
        public string Kapitel { get; set; }
        [StringLength(1024)]
        public string iniVar { get; set; }
        [StringLength(1024)]
        public string Wert { get; set; }
    }
}
