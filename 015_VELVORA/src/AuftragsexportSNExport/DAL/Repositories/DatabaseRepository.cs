namespace VELVORA.AuftragsexportSNExport.DAL.Repositories
{
	/// <summary>
	/// Registered by MainModule as a single instance; none of the export's jobs asks for it, so it
	/// has no members.
	/// </summary>
	public class DatabaseRepository
	{
	}
}
