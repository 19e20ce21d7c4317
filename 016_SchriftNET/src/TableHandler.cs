/*
 * Abstract COM-exposed base for table handlers, declaring operations to open a table from string
 * parameters, count and step through records, return column values by number, and close the table.
 */
using System.Runtime.InteropServices;

namespace SchriftNET
{
	/// <summary>
	/// Schnittstelle für ActiveX-EXE-Tabellen-Handler zum RTF-Parser SCHRIFT.EXE
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("F0BB9FEF-BCE0-42a6-A164-DB826C0366F2")]
	[ProgId("SchriftNET.TableHandler")]
	public abstract class TableHandler
	{
		/// <summary>
		/// Both bool results are marshalled as single-byte values.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool OpenTable(string[] Parameter);
		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool IsOpen();
		public abstract void CloseTable();
		public abstract int GetRecordCount();
		public abstract int LoadNextRecord();
		public abstract string GetSpalte(int nr,string[] Parameter);
	}
}
