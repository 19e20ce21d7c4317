namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Marks a line computed from a fee schedule (Kostenordnung): it is read-only in the grid and gets its own article sum.
	/// </summary>
	public interface IKostenordnungsBerechnung
	{
	}
}
