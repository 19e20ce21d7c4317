/*
 * An executable symbol used in RTF processing; Exec performs its action.
 */
using VELVORA.Core;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.RTF.Symbols
{
	public interface Statement
	{
		void Exec();
	}
}
