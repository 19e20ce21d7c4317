namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	/// <summary>
	/// Marks a billing module that bills by a fee schedule; its date, date in force and state name the schedule.
	/// </summary>
	public interface IKostenordnung
	{
	}
}
