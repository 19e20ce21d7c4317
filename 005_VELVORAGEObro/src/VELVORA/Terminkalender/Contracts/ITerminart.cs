using System.Drawing;
using TerminartTyp = VELVORA.GEObüro.Data.Terminart.TerminartTyp;

namespace VELVORA.Terminkalender.Contracts
{
	/// <summary>
	/// An appointment type (GBTerminart): its names, colour, flags and kind.
	/// </summary>
	public interface ITerminart
	{
		int ID { get; set; }
		string Kurzname { get; set; }
		string Name { get; set; }
		Color Color { get; set; }
		bool Privat { get; set; }
		bool Gesperrt { get; set; }
		bool Versteckt { get; set; }
		bool KeinKonflikt { get; set; }
		TerminartTyp Typ { get; set; }
		int? Tätigkeitsart { get; set; }
		int? StatusId { get; set; }
	}
}
