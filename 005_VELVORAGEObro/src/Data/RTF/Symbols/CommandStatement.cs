using System.Data.OleDb;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data.RTF.Symbols {
	/// <summary>
	/// Statement, welches aus einem Command besteht
	/// </summary>
	public class CommandStatement : Statement {

		/// <summary>
		/// Das OleDB Command
		/// </summary>
		protected OleDbCommand cmd;

		/// <summary>
		/// Command ausführen
		/// </summary>
		protected bool execute;

		/// <summary>
		/// Erzeugt ein neues Statement
		/// </summary>
		/// <param name="cmd">OleDB Command</param>
		/// <param name="execute">Command ausführen</param>
		public CommandStatement(OleDbCommand cmd, bool execute) {
			this.cmd = cmd;
			this.execute = execute;
		}

		/// <summary>
		/// Bereitet das Command mit der globalen Connection und Transaction vor.
		/// </summary>
		public virtual void Exec() {
			// Connection and transaction are assigned on each call, not in the constructor, so the
			// command runs inside whatever global transaction is current at that moment.
			cmd.Connection = GBDB.Connection;
			cmd.Transaction = VELVORA.Core.Data.DataBase.Transaction;
		}
	}
}
