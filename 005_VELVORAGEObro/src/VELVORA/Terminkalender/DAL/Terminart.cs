/*
 * Holds one appointment type: ID, short and full name, color, flags such as private, blocked,
 * hidden and no-conflict, a type that starts as Normal, and optional activity and status IDs;
 * ToString builds its list text.
 */
namespace VELVORA.Terminkalender.DAL
{
	using System;
	using System.Drawing;
	using VELVORA.Terminkalender.Contracts;
	using MultiLang;
	using TerminartTyp = VELVORA.GEObüro.Data.Terminart.TerminartTyp;

    [Serializable]
	public class Terminart : ITerminart
	{
		/// <summary>
		/// New instances default to the normal type.
		/// </summary>
		public Terminart() : base()
		{
			Typ = TerminartTyp.Normal;
		}

		public Terminart(int id,
			string kurzname, string name,
			Color color)
			   : this()
		{
			ID = id;
			Kurzname = kurzname;
			Name = name;
			Color = color;
		}

		public int ID { get; set; }
		public string Kurzname { get; set; }
		public string Name { get; set; }
		public Color Color { get; set; }

		public bool Privat { get; set; }
		public bool Gesperrt { get; set; }
		public bool Versteckt { get; set; }
		public bool KeinKonflikt { get; set; }

		public TerminartTyp Typ { get; set; }

		public int? Tätigkeitsart { get; set; }
		public int? StatusId { get; set; }

		public override string ToString()
		{
			// Kurzname and Name are joined by a tab only when a Kurzname exists. Private types get
			// the localized suffix from ml.ml_string appended.
			string text = string.IsNullOrEmpty(Kurzname) ? 
				Name : string.Format("{0}\t{1}", Kurzname, Name);

			if (Privat)
				text += ml.ml_string(481, " (Privat)");

			return text;
		}

		/// <summary>
		/// Placeholder for an undefined type, with ID -1, an empty Kurzname and a white color.
		/// </summary>
		public static readonly Terminart Empty = new Terminart(-1, "",
            ml.ml_string(480, "nicht definiert"), Color.White);

	}
}
