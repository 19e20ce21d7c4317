/*
 * Maps a GBRechnungstext row: free text tied through the non-nullable C_Auftrag column to one
 * GBAuftrag, which can be reached through the virtual navigation.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBRechnungstext")]
    public class GBRechnungstext
    {
        public GBRechnungstext()
        {
        }

        public int ID { get; set; }

        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }

        public string Text { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }
    }
}
