namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Marks a calculation whose rows are made at run time; it gets a temporary article ID before it is saved.
	/// </summary>
	public interface IDynamicBerechnung
	{
	}
}
