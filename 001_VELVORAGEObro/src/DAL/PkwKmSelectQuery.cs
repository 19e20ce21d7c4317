/*
 * Supplies an ISelectQuery whose SQL text comes from GBPkwKm.SelectGBPkwKm for the firm in the
 * given IFirmaSelection.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.Queries;
using System.Collections.Generic;

namespace VELVORA.GEObüro.DAL
{
	public class PkwKmSelectQuery : ISelectQuery
	{
		private readonly IFirmaSelection firma;

		public PkwKmSelectQuery(IFirmaSelection firma)
		{
			this.firma = firma;
		}

		public IEnumerable<object> Parameters
		{
			get { return null; }
		}

		public string Select
		{
			get
			{
				// FirmaId is read on each access, so a later change of the firm selection shows in
				// the next Select text.
				return GBPkwKm.SelectGBPkwKm(firma.FirmaId);
			}
		}

		public string TableSelect
		{
			get { return null; }
		}
	}
}
