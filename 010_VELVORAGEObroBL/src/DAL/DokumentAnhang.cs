using System;
using System.Data;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
	public class DokumentAnhang : DataRowItem, IDokumentAnhang
	{
		#region Constructors (1) 

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="DokumentAnhang"/> Klasse.
		/// </summary>
		/// <param name="row">The row.</param>
		public DokumentAnhang(DataRow row)
			: base(row)
		{
		}

		#endregion Constructors 

		#region Properties (8) 

		/// <summary>
		/// Maps the Auswahl column; setting the same value again neither writes the row nor raises
		/// PropertyChanged.
		/// </summary>
		public bool Selected
		{
			get { return GetValue<bool>("Auswahl"); }
			set
			{
				if (Selected == value) 
					return;

				SetValue("Auswahl", value);
				OnPropertyChanged("Selected");
			}
		}

		/// <summary>
		/// VorgangId comes from the row's ID column, while the document is reached through
		/// #Dokument.
		/// </summary>
		public int VorgangId
		{
			get { return GetValue<int>("ID"); }
		}

		public int VorgangsartId
		{
			get { return GetValue<int>("#Vorgangsart"); }
		}

		/// <summary>
		/// Order and address columns may be null, so these return int? rather than int.
		/// </summary>
		public int? AuftragId
		{
			get { return GetValue<int?>("#Auftrag"); }
		}

		public int? AdresseId
		{
			get { return GetValue<int?>("#Adresse"); }
		}

		public int DokumentId
		{
			get { return GetValue<int>("#Dokument"); }
		}

		/// <summary>
		/// Gets the datum.
		/// </summary>
		public DateTime Datum
		{
			get
			{
				return GetValue<DateTime>("Datum");
			}
		}

		/// <summary>
		/// Gets the bemerkung.
		/// </summary>
		public string Bemerkung
		{
			get
			{
				return GetValue<string>("Bemerkung");
			}
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		public string Name
		{
			get
			{
				return GetValue<string>("Name");
			}
		}
		#endregion Properties 
	}
}
