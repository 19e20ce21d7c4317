using System.Collections.Generic;

namespace VELVORA.Terminkalender.Contracts
{
	/// <summary>
	/// The appointment types that the calendar offers.
	/// </summary>
	public interface ITerminarten
	{
		IEnumerable<ITerminart> GetTerminarten();
	}
}
