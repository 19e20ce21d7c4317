/*
 * Maps a GBManagementCockpit row holding a name, a Guid, plain-text Daten and XmlDaten. SQL Server
 * accepts XmlDaten only when it is well-formed XML.
 */
using System;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBManagementCockpit")]
    public partial class GBManagementCockpit
    {
        public int ID { get; set; }
        [StringLength(100)]
        public string Name { get; set; }
        [Column(TypeName = "xml")]
        public string XmlDaten { get; set; }
        public System.Guid Guid { get; set; }
        public string Daten { get; set; }
    }
}
