/*
 * Flags, one for each kind of text extract an order can request; any combination may be set at
 * once.
 */
namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public class TextAuszug
    {
        public bool Bestandsnachweis { get; set; }
        public bool Flurstücksnachweis { get; set; }
        public bool Flurstücksnachweis_mit_Bodenschätzung { get; set; }
        public bool Flurstücks_und_Eigentumsnachweis { get; set; }
        public bool Flurstücks_und_Eigentumsnachweis_mit_Bodenschätzung { get; set; }
        public bool Grundstücksnachweis { get; set; }
    }
}
