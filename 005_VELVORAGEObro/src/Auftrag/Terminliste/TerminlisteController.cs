/*
 * Binds the Terminliste repository to a data-row controller and opens a single appointment through
 * an injected callback.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using System;
using System.Data;

namespace VELVORA.GEObüro.Auftrag.Terminliste
{
	public class TerminlisteController : DataRowItemController<int[]>
	{
		private readonly Action<int> openAppointment;

		public TerminlisteController(
			[KeyFilter(ViewTypes.Terminliste)]
			IDataTableRepository repository,
			Action<int> openAppointment)
			: base(repository, new int[] { -1 })
		{
			this.openAppointment = openAppointment;
		}

		public void OpenAppointment(object o)
		{
			// Expects a DataRow whose "ID" column holds a boxed int.
			int terminId = (int)((DataRow)o)["ID"];

			openAppointment(terminId);
		}
	}
}
