/*
 * Checks by GUID whether custom fee tables are allowed, and restores the fee tables.
 */
using System;

namespace VELVORA.GEObüro.HOAI.Honorartafeln
{
	public interface IHoai
	{
		bool IsAllowedToHaveCustomHonorartafeln(Guid guid);
		void RecoverHonorartafeln();
	}
}
