using VELVORA.Core.Contracts;

namespace VELVORA.Core.Forms
{
	/// <summary>
	/// Ein Dummy IExecutor, da der DataAccessSelectEntityForm Executor als Service benötigt.
	/// Dabei werden die üblichen Oberflächen- und OLE Applications bzw. Dokumente innerhalb der Anwendungslogik angesteuert und geöffnet.
	/// Da die Wrapper gekapselt werden, können diese auf keinen Fall in der Logik angesteuert werden. Dazu muss die IExecutor Schnittstelle
	/// verwendet werden. 
	/// </summary>
	public class EmptyExecutor : IExecutor
	{
		#region Methods

		#region IExecutor Members

		/// <summary>
		/// Never acts: double-click execution is off, no field can execute, and Execute ignores its
		/// arguments.
		/// </summary>
		public bool ExecuteOnDoubleClick
		{
			get { return false; }
		}
		public bool CanExecute(string fieldName)
		{
			return false;

		}
		public void Execute(string tableName, object id)
		{
		}

		#endregion
		#endregion
	}
}
