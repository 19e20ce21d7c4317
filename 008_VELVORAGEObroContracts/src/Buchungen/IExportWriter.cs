/*
 * Writer that takes bookings one Write call at a time, each with a DataTable and a swap flag.
 */
using System.Data;

namespace VELVORA.GEObüro.Contracts.Buchungen
{
	public interface IExportWriter
	{
        void InitRechnungsBuchungen();

        void Write(IBuchung buchung, DataTable table, bool withSwap);
		void WriteEnde();
		void Close();
	}
}
