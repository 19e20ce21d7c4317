/*
 * Extends a row-backed Tagestamm item with the per-employee values a trupp entry needs.
 * AbrechnenAlsMitarbeitergruppeId and PrivatKfz live in plain fields, while MitarbeiterId (column
 * "#Mitarbeiter") and Datum are read from and written to the underlying DataRow. Every setter
 * returns early when the value is unchanged, so a notification is raised only on a real change.
 */
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.DAL.Tagestamm.Models;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.DAL.TruppEingeben.Models
{
	public class TruppEingebenTagestammNodeItem : TagestammNodeItem, ITruppEingebenTagestammNodeItem
	{
		public TruppEingebenTagestammNodeItem(System.Data.DataRow row) : base(row)
		{
		}

		/// <summary>
		/// Kept in a field rather than in the DataRow, so changing it leaves the row's columns
		/// untouched.
		/// </summary>
		private int? abrechnenAlsMitarbeitergruppeId;
		public int? AbrechnenAlsMitarbeitergruppeId
		{
			get { return abrechnenAlsMitarbeitergruppeId; }
			set
			{
				if (Equals(abrechnenAlsMitarbeitergruppeId, value))
					return;

				abrechnenAlsMitarbeitergruppeId = value;
				OnPropertyChanged(nameof(AbrechnenAlsMitarbeitergruppeId));
			}
		}

		private bool privatKfz;
		public bool PrivatKfz
		{
			get { return privatKfz; }
			set
			{
				if (privatKfz == value)
					return;

				privatKfz = value;
				OnPropertyChanged(nameof(PrivatKfz));
			}
		}

		[Column("#Mitarbeiter")]
		public int? MitarbeiterId
		{
			// Read as int?, matching the nullable value the setter writes.
			get { return GetValue<int?>("#Mitarbeiter"); }
			set
			{
				// Compares against the value currently read from the row, so writing the same id
				// skips both SetValue and the notification.
				if (Equals(MitarbeiterId, value))
					return;

				SetValue("#Mitarbeiter", value);
				OnPropertyChanged(nameof(MitarbeiterId));
			}
		}

		public DateTime? Datum
		{
			get { return GetValue<DateTime?>("Datum"); }
			set
			{
				if (Equals(Datum, value))
					return;

				SetValue("Datum", value);
				OnPropertyChanged(nameof(Datum));
			}
		}
	}
}
