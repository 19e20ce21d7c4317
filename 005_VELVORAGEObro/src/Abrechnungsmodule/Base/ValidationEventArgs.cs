/*
 * Cancelable event arguments that carry a property name and a value, both fixed at construction.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class ValidationEventArgs : System.ComponentModel.CancelEventArgs
	{
		public ValidationEventArgs(string property, object value)
		{
			Property = property;
			Value = value; 
		}

		public string Property { get; private set; }

		public object Value { get; private set; }
	}
}
