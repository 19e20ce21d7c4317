/*
 * Keeps an in-memory correspondence item with no DataRow behind it. Only Vorlage and
 * BenutzerBearbeiterId hold real values, in private fields, and PropertyChanged is raised when
 * either of them changes. AdresseId always returns -1, and Row and the getters of Adresstyp,
 * Adresstypen, Info and Infos always return null. Each setter first compares the new value with
 * the current one, so assigning an equal value returns without touching state.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	public class AuftragSchriftverkehrsItem : ISchriftverkehrsItem, IDataRow, INotifyPropertyChanged
	{
		#region Properties
			public  int AdresseId => -1;
			public  string Adresstyp
			{
				get
				{
					return null;
				}
				set
				{
					if (string.Equals(Adresstyp, value, StringComparison.Ordinal))
						return;
					throw new NotImplementedException();
				}
			}
			public  string Adresstypen
			{
				get
				{
					return null;
				}
				set
				{
					if (string.Equals(Adresstypen, value, StringComparison.Ordinal))
						return;
					throw new NotImplementedException();
				}
			}
			public  string Info
			{
				get
				{
					return null;
				}
				set
				{
					if (string.Equals(Info, value, StringComparison.Ordinal))
						return;
					throw new NotImplementedException();
				}
			}
			public  string Infos
			{
				get
				{
					return null;
				}
				set
				{
					if (string.Equals(Infos, value, StringComparison.Ordinal))
						return;
					throw new NotImplementedException();
				}
			}
			/// <summary>
			/// Backing field for Vorlage. The ordinal comparison in the setter counts a change in
			/// letter case as a real change, so that change is stored and notified.
			/// </summary>
			private string vorlage;
			public string Vorlage
			{
				get
				{
					return vorlage;
				}
				set
				{
					if (string.Equals(vorlage, value, StringComparison.Ordinal))
						return;
					vorlage = value;
					OnPropertyChanged(nameof(Vorlage));
				}
			}
			private int? benutzerbearbeiterId;
			public int? BenutzerBearbeiterId
			{
				get
				{
					return benutzerbearbeiterId;
				}
				set
				{
					// object.Equals on the nullable ids treats null against null as equal, so
					// clearing an already empty id raises no event.
					if (Equals(benutzerbearbeiterId, value))
						return;
					benutzerbearbeiterId = value;
					OnPropertyChanged(nameof(BenutzerBearbeiterId));
				}
			}

		#endregion

		#region Fields

		#endregion

		#region public functions
		public System.Data.DataRow Row => null;

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		public void ExceptionHandler(Exception ex, string memberName = null) { }

		public void Reset() { }
		#endregion

		/// <summary>
		/// Called only after a backing field has changed. With no subscribers, the null-conditional
		/// invoke does nothing.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
    }
}
