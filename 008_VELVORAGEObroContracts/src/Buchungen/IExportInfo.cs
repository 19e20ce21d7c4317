/*
 * Target file of an export: its FileName and Encoding, with Open and Clear.
 */
using System.Text;

namespace VELVORA.GEObüro.Contracts.Buchungen
{
	public interface IExportInfo
	{
		Encoding Encoding { get; }
		string FileName { get; }
		void Open();
        void Clear();
	}
}
