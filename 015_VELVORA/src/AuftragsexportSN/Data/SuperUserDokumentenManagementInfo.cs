using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Dokumente;

namespace VELVORA.AuftragsexportSN.Data
{
	/// <summary>
	/// GEObüro's document settings for the export, which runs without a GEObüro login: no user
	/// rights are loaded, so amounts of money are never hidden.
	/// </summary>
	public class SuperUserDokumentenManagementInfo : DokumentenManagementInfo, IDokumentenManagementInfo
	{
		bool IDokumentenManagementInfo.KeineGeldbeträge => false;
	}
}
