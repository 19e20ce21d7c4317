using System;
using System.ComponentModel;
using System.Globalization;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Events;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	/// <summary>
	/// Row filter of a billing data table (hours or additional costs): the date range of its
	/// parameter and, for one line item, the rows that are free or assigned to that item.
	/// ParameterChanged is raised whenever a filter value or a value of the parameter changes.
	/// </summary>
	public class RechnungsdatenDataViewFilter : IEventDetachable
	{
		#region Membervariablen
		private IRechnungsdatenFilterParameter parameter;
		private bool nebenkostenArtFilterAktiv = true;
		#endregion Membervariablen

		public event EventHandler ParameterChanged;

		#region Properties
		public IRechnungsdatenFilterParameter Parameter
		{
			get { return this.parameter; }
			set
			{
				if (this.parameter == value)
					return;
				if (this.parameter != null)
					this.parameter.PropertyChanged -= this.parameter_PropertyChanged;
				this.parameter = value;
				if (this.parameter != null)
					this.parameter.PropertyChanged += this.parameter_PropertyChanged;
				this.OnParameterChanged();
			}
		}

		/// <summary>
		/// Only the additional-cost filter reads it: false lets rows of every cost type through.
		/// </summary>
		public bool NebenkostenArtFilterAktiv
		{
			get { return this.nebenkostenArtFilterAktiv; }
			set
			{
				if (this.nebenkostenArtFilterAktiv == value)
					return;
				this.nebenkostenArtFilterAktiv = value;
				this.OnParameterChanged();
			}
		}
		#endregion Properties

		#region Instanzmethoden
		/// <summary>
		/// The condition in DataView syntax; an empty string lets every row through.
		/// </summary>
		public virtual string GetWhere()
		{
			ConditionBuilder builder = new ConditionBuilder(null);
			if (this.Parameter != null)
			{
				if (this.Parameter.DatumVon.HasValue)
					builder.AddBedingung("Datum >= " + ToDataViewDate(this.Parameter.DatumVon.Value.Date));
				// The end date counts as a whole day.
				if (this.Parameter.DatumBis.HasValue)
					builder.AddBedingung("Datum < " + ToDataViewDate(this.Parameter.DatumBis.Value.Date.AddDays(1)));
				if (this.Parameter.RechnungsdatenArtikelstammID.HasValue)
					builder.AddBedingung(string.Format("(Auswahl = false OR [__RechnungsdatenArtikelstamm] = {0})", this.Parameter.RechnungsdatenArtikelstammID.Value));
			}
			return builder.ToConditionWithAND();
		}

		protected static string ToDataViewDate(DateTime datum)
		{
			return "#" + datum.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "#";
		}

		protected void OnParameterChanged()
		{
			this.ParameterChanged?.Invoke(this, EventArgs.Empty);
		}

		private void parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.OnParameterChanged();
		}

		public void DetachEvents()
		{
			if (this.parameter != null)
				this.parameter.PropertyChanged -= this.parameter_PropertyChanged;
			this.ParameterChanged = null;
		}
		#endregion Instanzmethoden
	}
}
