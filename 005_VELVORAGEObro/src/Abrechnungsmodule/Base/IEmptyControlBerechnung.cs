namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Marks a calculation that opens no editing control of its own when it is added.
	/// </summary>
	public interface IEmptyControlBerechnung
	{
	}
}
