/*
 * Presents a DataRow as an ISchriftverkehrsItem. The #Adresse foreign key is read-only. Further
 * string and nullable integer columns are editable through setters that skip unchanged values and
 * then notify under the property name.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;

namespace VELVORA.GEObüro.DAL
{
	public class SchriftverkehrsItem : DataRowItem, ISchriftverkehrsItem
	{
		/// <summary>
		/// The Column attribute records the real column name #Adresse, which differs from the
		/// property name AdresseId.
		/// </summary>
		[Column("#Adresse")]
		public int AdresseId
		{
			get { return GetValue<int>("#Adresse"); }
		}

		public string Adresstyp
		{
			get { return GetValue<string>("Adresstyp"); }
			set
			{
				if (string.Equals(Adresstyp, value))
					return;
				SetValue("Adresstyp", value);
				OnPropertyChanged("Adresstyp");
			}
		}

		public string Adresstypen
		{
			get { return GetValue<string>("Adresstypen"); }
			set
			{
				if (string.Equals(Adresstypen, value))
					return;
				SetValue("Adresstypen", value);
				OnPropertyChanged("Adresstypen");
			}
		}

		public string Info
		{
			get { return GetValue<string>("Info"); }
			set
			{
				if (string.Equals(Info, value))
					return;
				SetValue("Info", value);
				OnPropertyChanged("Info");
			}
		}

		public string Infos
		{
			get { return GetValue<string>("Infos"); }
			set
			{
				if (string.Equals(Infos, value))
					return;
				SetValue("Infos", value);
				OnPropertyChanged("Infos");
			}
		}

		public string Vorlage
		{
			get { return GetValue<string>("Vorlage"); }
			set
			{
				if (string.Equals(Vorlage, value))
					return;
				SetValue("Vorlage", value);
				OnPropertyChanged("Vorlage");
			}
		}

		public int? BenutzerBearbeiterId
		{
			get { return GetValue<int?>("BenutzerBearbeiterId"); }
			set
			{
				// Nullable.Equals treats two nulls as equal, so assigning null to a column that is
				// already null does nothing.
				if (Nullable.Equals(BenutzerBearbeiterId, value))
					return;
				SetValue("BenutzerBearbeiterId", value);
				OnPropertyChanged("BenutzerBearbeiterId");
			}
		}

		/// <summary>
		/// Clears Vorlage and BenutzerBearbeiterId through their setters. Each one raises its own
		/// change notification only if it held a value.
		/// </summary>
		public void Reset()
		{
			Vorlage = null;
			BenutzerBearbeiterId = null;
		}

		public SchriftverkehrsItem(DataRow row) : base(row) { }
	}
}
