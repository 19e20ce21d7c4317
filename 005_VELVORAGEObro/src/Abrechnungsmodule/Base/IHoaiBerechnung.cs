namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Marks a calculation of a HOAI fee module; discounts on revenue leave it out.
	/// </summary>
	public interface IHoaiBerechnung
	{
	}
}
