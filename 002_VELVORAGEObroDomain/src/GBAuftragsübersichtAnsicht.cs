using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    /// <summary>
    /// Diese Klasse enthält die Struktur der gespeicherten Ansicht für die Auftragsübersicht.
    /// </summary>
    public class GBAuftragsübersichtAnsicht
    {
        /// <summary>
        /// No Table attribute is present, so the table name comes from the naming convention. The
        /// stored view structure mentioned in the summary is not mapped here.
        /// </summary>
        public int ID { get; set; }

        [StringLength(80)]
        public string Name { get; set; }
    }
}
