namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	/// <summary>
	/// Marks a calculation whose rows the additional costs (Nebenkosten) leave out of their base.
	/// </summary>
	public interface IIgnoreNebenkosten
	{
	}
}
