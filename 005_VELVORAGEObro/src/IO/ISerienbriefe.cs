/*
 * Creates serial letters for one order id.
 */
using System;

namespace VELVORA.GEObüro.IO
{
	public interface ISerienbriefe
	{
		void Create(Int32 auftragsId);
	}
}
