/*
 * Reports no selected firm: FirmaId always reads null, assignments are ignored, and ExistFirma
 * returns false.
 */
using VELVORA.GEObüro.Contracts.Data;
using System;

namespace VELVORA.GEObüro.DAL
{
	public class DummyFirmaSelection : IFirmaSelection
	{
		public int? FirmaId
		{
			get { return null; }
			set { }
		}

		public event EventHandler<FirmaEventArgs> FirmaIdChanged;

		public bool ExistFirma()
		{
			return false;
		}
	}
}
