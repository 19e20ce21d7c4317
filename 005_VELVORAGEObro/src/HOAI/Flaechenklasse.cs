/*
 * Holds an immutable triple of name, float points-per-hectare limit and integer billing-unit
 * count; the constructor sets all three and they are only read afterwards.
 */
namespace VELVORA.GEObüro.HOAI
{
    public class Flächenklasse
    {
        public Flächenklasse(string name, float punkteProHektar, int verrechnungsEinheiten)
        {
            this.Name = name;
            this.PunkteProHektarGrenze = punkteProHektar;
            this.VerrechnungsEinheiten = verrechnungsEinheiten;
        }

        public string Name { get; private set; }
        public float PunkteProHektarGrenze { get; private set; }
        public int VerrechnungsEinheiten { get; private set; }

    }
}
