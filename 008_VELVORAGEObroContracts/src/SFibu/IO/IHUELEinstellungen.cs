/*
 * Combines a settable flag, four settable HUEL enum choices, and three read-only values: an int, a
 * string and a sequence of IAnrede entries.
 */
using System.Collections.Generic ;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
	public interface IHUELEinstellungen
	{
		bool FeldLängeDynamisch { get ; set ; }

		HUEL_Kostenart Kostenart { get ; set ; }

		HUEL_Kassentext3 Kassentext3 { get ; set ; }

		HUEL_Kassentext2 Kassentext2 { get ; set ; }

		HUEL_Kassentext1 Kassentext1 { get ; set ; }

		int Mandantennummer { get ; }

		string Kassenzeichencode { get ; }

		IEnumerable<IAnrede> AnredenDef { get ; }
	}
}
