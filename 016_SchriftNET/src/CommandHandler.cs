using System.Runtime.InteropServices;

namespace SchriftNET
{
	/// <summary>
	/// Schnittstelle für ActiveX-EXE-Command-Handler zum RTF-Parser SCHRIFT.EXE
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("D9635572-A74D-43bf-BE0B-1158495F6111")]
	[ProgId("SchriftNET.CommandHandler")]
	public abstract class CommandHandler
	{
		/// <summary>
		/// Implementations receive each command with its parameter text and return the result text
		/// the parser uses in its place.
		/// </summary>
		public abstract string Process(string command,string parameter);
	}
}
