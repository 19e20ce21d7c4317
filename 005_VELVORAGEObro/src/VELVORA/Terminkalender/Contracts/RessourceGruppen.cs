using System;

namespace VELVORA.Terminkalender.Contracts
{
	/// <summary>
	/// A group of resources that the calendar shows: an employee group (its GBMitarbeitergruppe id)
	/// or one of the fixed groups of the group choice (employees, vehicles, instruments).
	/// </summary>
	[Serializable]
	public class RessourceGruppen
	{
		public int ID { get; set; }

		public string Name { get; set; }

		public override string ToString() => Name;
	}
}
