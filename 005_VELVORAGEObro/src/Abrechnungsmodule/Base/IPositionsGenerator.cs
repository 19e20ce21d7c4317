/*
 * Maps arrays of GEOgraf objects (Zerlegung, Gebäudeaufnahme, Grenzfeststellung, Umlegung,
 * LanggestreckteAnlage) to AbrechnungsartBerechnung arrays. The contract does not tie the output
 * length to the input length.
 */
using VELVORA.GEOgraf;
using VELVORA.GEOgraf.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public interface IPositionsGenerator
	{
		AbrechnungsartBerechnung[] CreateZerlegungen(Zerlegung[] zerlegungen);
		AbrechnungsartBerechnung[] CreateGebäudevermessungen(Gebäudeaufnahme[] gebäudeaufnahmen);
		AbrechnungsartBerechnung[] CreateGrenzfeststellungen(Grenzfeststellung[] grenzfeststellungen);
		AbrechnungsartBerechnung[] CreateUmlegung(Umlegung[] umlegungen);
		AbrechnungsartBerechnung[] CreateLanggestreckteAnlagen(LanggestreckteAnlage[] langgestreckteAnlage);
	}
}
