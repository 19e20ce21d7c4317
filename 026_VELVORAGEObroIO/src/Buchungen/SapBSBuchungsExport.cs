/*
 * Wraps another booking export for SAP BS output. Bis, Datum, Kennung and Parameter pass straight
 * through to the wrapped export. Each of its booking sources is replaced by a
 * SapBSRechnungsBuchungen carrying isCo, so selecting and processing are unchanged and only the
 * later resetting of the buchen flag is limited to one group of orders.
 */
using System.Collections.Generic;

using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Buchungen;


namespace VELVORA.GEObüro.IO.Buchungen
{
	public class SapBSBuchungsExport : IBuchungsExport
	{
		private readonly IBuchungsExport buchungsExport;


		public SapBSBuchungsExport(IBuchungsExport buchungsExport, IDbConnector connector, bool isCo)
		{
			this.buchungsExport = buchungsExport;
			var rechnungsBuchungen = new List<IRechnungsBuchungen>();
			// The wrapped sources are read once here; a later change to the wrapped export's array
			// does not reach this one.
			foreach (var rechnungsBuchung in buchungsExport.RechnungsBuchungen)
			{
				rechnungsBuchungen.Add(new SapBSRechnungsBuchungen(rechnungsBuchung, connector, isCo));
			}

			RechnungsBuchungen = rechnungsBuchungen.ToArray();
		}


		public System.DateTime Bis
		{
			get { return buchungsExport.Bis; }
		}

		public System.DateTime Datum
		{
			get { return buchungsExport.Datum; }
		}

		public string Kennung
		{
			get { return buchungsExport.Kennung; }
		}

		public IBuchungsExportParameter Parameter
		{
			get { return buchungsExport.Parameter; }
		}

		public IRechnungsBuchungen[] RechnungsBuchungen { get; private set; }
	}
}
