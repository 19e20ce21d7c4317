using VELVORA.Core.Contracts;
using System.Threading;

namespace VELVORA.Core.BL
{
	public class BaseDataRowViewModel
	{
		public BaseDataRowViewModel() {}

		/// <summary>
		/// These are static, so every view model instance shares these flags.
		/// </summary>
		public static bool SystemStarted = true;
		public static bool SystemFinished = false;

		// Wird gesetzt, wenn jetzt durch den Bediener keine neue Aktion gestartet werden darf (zB Lock)
		public static bool UserActionBlocked = false;
	}
}
