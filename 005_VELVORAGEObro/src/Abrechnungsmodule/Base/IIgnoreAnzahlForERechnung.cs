namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Marks a calculation whose quantity is not written to an e-invoice line (the line carries the amount alone).
	/// </summary>
	public interface IIgnoreAnzahlForERechnung
	{
	}
}
