/*
 * Abstract error description for a DataRow; subclasses supply GetError, and the parameterless
 * constructor uses an empty message.
 */
using System.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public abstract class DataRowErrorInfo : ErrorInfo
	{
		public abstract string GetError(DataRow row);

		public DataRowErrorInfo()
			: this("")
		{ }

		public DataRowErrorInfo(string error)
			: base(error)
		{ }
	}
}
