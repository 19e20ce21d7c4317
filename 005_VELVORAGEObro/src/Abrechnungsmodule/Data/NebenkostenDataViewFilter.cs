using System.Linq;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	/// <summary>
	/// Row filter of the additional costs: besides the date range, the VAT and booking kind of
	/// the line item and its cost types, in the column terms that NebenkostenBerechnung uses.
	/// </summary>
	public class NebenkostenDataViewFilter : RechnungsdatenDataViewFilter
	{
		/// <summary>
		/// Null lets rows of both VAT kinds through; Keine too.
		/// </summary>
		public Umsatzsteuer? Umsatzsteuer { get; set; }

		/// <summary>
		/// Null lets revenue and outlay rows through.
		/// </summary>
		public Buchungsart? Buchungsart { get; set; }

		/// <summary>
		/// Null or empty lets every cost type through.
		/// </summary>
		public int[] NebenkostenartIds { get; set; }

		public override string GetWhere()
		{
			ConditionBuilder builder = new ConditionBuilder(null);
			builder.AddBedingung(base.GetWhere());
			if (this.Umsatzsteuer.HasValue && this.Umsatzsteuer.Value != Base.Umsatzsteuer.Keine)
				builder.AddBedingung(string.Format("_UstSatz = {0}", (int)this.Umsatzsteuer.Value));
			if (this.Buchungsart == Base.Buchungsart.Erlös || this.Buchungsart == Base.Buchungsart.Auslagen)
				builder.AddBedingung(string.Format("_Erlöse = {0}", this.Buchungsart == Base.Buchungsart.Erlös ? "1" : "0"));
			if (this.NebenkostenArtFilterAktiv && this.NebenkostenartIds != null && this.NebenkostenartIds.Length > 0)
				builder.AddBedingung(string.Format("[#Nebenkostenart] IN ({0})", string.Join(",", this.NebenkostenartIds.Select(id => id.ToString()))));
			return builder.ToConditionWithAND();
		}
	}
}
