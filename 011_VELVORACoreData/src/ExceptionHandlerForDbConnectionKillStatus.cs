using System;
using System.Data.OleDb;

namespace VELVORA.Core.Data {
	/// <summary>
	/// Explicit deactivation (KILL) of a DB-Connection causes - sometimes - an
	/// error that could occur when DB-Connection already closed.
	/// => Exception will and should be swallowed.
	/// </summary>
	public class ExceptionHandlerForDbConnectionKillStatus {
		/// <summary>
		/// Runs the action and swallows only OleDb errors whose message contains " KILL"; others
		/// are rethrown.
		/// </summary>
		public static void Execute(Action action) {
			try {
				action();
			} catch (OleDbException ex) {
				if (IsConnectionKillState(ex.Message)) {
					return;
				}
				// throw ex resets the stack trace to this line.
				throw ex;
			}
		}

		private static bool IsConnectionKillState(string message) {
			return message.IndexOf(" KILL", StringComparison.OrdinalIgnoreCase) != -1;
		}
	}
}
