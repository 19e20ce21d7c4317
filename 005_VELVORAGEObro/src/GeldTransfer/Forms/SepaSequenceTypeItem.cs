/*
 * Wraps a sequence type for display, pairing the converter's text with the enum name.
 */
using VELVORA.GEObüro.GeldTransfer.Data;
using System.ComponentModel;

namespace VELVORA.GEObüro.GeldTransfer.Forms
{
	class SepaSequenceTypeItem
	{
		public string KurzName { get; private set; }
		public string Name { get; private set; }

		/// <summary>
		/// Yields text such as "Name (KurzName)" using the two values set in the constructor.
		/// </summary>
		public string DisplayName => string.Format("{0} ({1})", Name, KurzName);

		public SepaSequenceTypeItem(SepaSequenceType sepaSequenceType)
		{
			KurzName = sepaSequenceType.ToString();
			Name =TypeDescriptor.GetConverter(sepaSequenceType).ConvertToString(sepaSequenceType);
		}
	}
}
