/*
 * Registers the given executor as IExecutor in the control's auto grid column container.
 * Components that container resolves then receive this executor; the constructor does nothing
 * else.
 */
using Autofac;
using VELVORA.GEObüro.AuftragAdresse;
using VELVORA.GEObüro.Auftragsboard.Forms;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.AuftragAdresse
{
	public class AuftragAdresseAutoGridColumnManager
	{
		public AuftragAdresseAutoGridColumnManager(IExecutor adresseExecutor, AuftragAdresseControl auftragAdresseControl)
		{
			auftragAdresseControl.AutoGridColumnManager.ContainerBuilder.RegisterInstance(adresseExecutor).As<IExecutor>();
		}
	}
}
