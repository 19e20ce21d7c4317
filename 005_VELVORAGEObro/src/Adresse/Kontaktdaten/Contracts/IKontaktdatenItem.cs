/*
 * Internal data row with change notification. It has a read-only ID, an optional Adresse link
 * mapped to the #Adresse column, an integer Typ, Name, Wert and _Wert, and an optional Sortierung.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Adresse.Kontaktdaten.Contracts
{
	internal interface IKontaktdatenItem : IDataRow, INotifyPropertyChanged
	{
		#region Properties
		int ID { get; }

		[Column("#Adresse")]
		int? Adresse { get; set; }

		int Typ { get; set; }
		string Wert { get; set; }
		string _Wert { get; set; }
		string Name { get; set; }
		int? Sortierung { get; set; }
		#endregion Properties
	}
}
