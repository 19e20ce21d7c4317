using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	/// <summary>
	/// Row filter of the diary hours: besides the date range, inside or outside work, and in
	/// crew (Trupp) mode only the crew masters and the rows that belong to no crew.
	/// </summary>
	public class StundenDataViewFilter : RechnungsdatenDataViewFilter
	{
		public bool Trupp { get; set; }

		public bool Innen { get; set; }

		public bool Aussen { get; set; }

		public override string GetWhere()
		{
			ConditionBuilder builder = new ConditionBuilder(null);
			builder.AddBedingung(base.GetWhere());
			// With both kinds, or with neither, the place of work does not limit the rows.
			if (this.Innen != this.Aussen)
				builder.AddBedingung(this.Aussen ? "aussen = true" : "aussen = false");
			if (this.Trupp)
				builder.AddBedingung("(_Master IS NULL OR _Master = ID)");
			return builder.ToConditionWithAND();
		}
	}
}
