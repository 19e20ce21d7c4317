/*
 * A fee table tied to an article id, with a name, a user-defined flag, its DataTable and row, a
 * calculator, a zone count, and Delete.
 */
using VELVORA.GEObüro.HOAI.Enums;
using System.Data;

namespace VELVORA.GEObüro.HOAI.Honorartafeln.Data
{
	public interface IHonorartafel
	{
		int ArtikelstammId { get; set; }

		void Delete();

		bool Benutzerdefiniert { get; set; }

		string Name { get; set; }

		DataTable Table { get; }

		DataRow Row { get; }

		HonorartafelCalculator Calculator { get; }

		int AnzahlHonorarzonen { get; }
	}
}
