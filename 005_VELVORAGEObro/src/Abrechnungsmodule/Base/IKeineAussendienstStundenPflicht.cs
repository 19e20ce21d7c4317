namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Marks a KoStat calculation that may be transferred without field hours.
	/// </summary>
	public interface IKeineAussendienstStundenPflicht
	{
	}
}
