/*
 * Keeps a property grid showing an XRechnung configuration wrapper for the row the binding manager
 * currently points at. The constructor subscribes to CurrentChanged, binds the grid's
 * SelectedObject to Konfiguration and then builds the first wrapper. From then on the grid follows
 * the current row and is refreshed through PropertyChanged.
 */
using DevExpress.XtraVerticalGrid;
using VELVORA.Core.Forms.XtraGrid;
using VELVORA.GEObüro.Auftrag.Models;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Auftrag.Initializer
{
	class BindAuftragXRechnungKonfiguration : INotifyPropertyChanged
	{
		private readonly BindingManagerBase bindingManager;
		private AuftragXRechnungKonfiguration? konfiguration;

		public event PropertyChangedEventHandler? PropertyChanged;

		public BindAuftragXRechnungKonfiguration(PropertyGridControl propertyGridControl, BindingManagerBase bindingManager)
		{
			this.bindingManager = bindingManager;
			new PropertyGridControlDeactiviereSort(propertyGridControl);

			bindingManager.CurrentChanged += this.Bm_CurrentChanged;
			propertyGridControl.DataBindings.Add("SelectedObject", this, "Konfiguration");
			SetAddresseXRechnungKonfiguration();
		}

		public AuftragXRechnungKonfiguration? Konfiguration
		{
			get => konfiguration;
			private set
			{
				// Returning early on an equal value raises no PropertyChanged, so the grid is not
				// rebound when nothing changed.
				if (object.Equals(konfiguration, value))
					return;

				konfiguration = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(Konfiguration)));
			}
		}

		private void Bm_CurrentChanged(object? sender, EventArgs e)
		{
			SetAddresseXRechnungKonfiguration();
		}

		private void SetAddresseXRechnungKonfiguration()
		{
			// With no rows Konfiguration keeps its last value. The current item must be a
			// DataRowView, and a new wrapper is created only when its row differs from the one
			// already wrapped.
			if (bindingManager.Count > 0)
			{
				DataRow row = ((DataRowView)bindingManager.Current).Row;
				if (row != Konfiguration?.Row)
					Konfiguration = new AuftragXRechnungKonfiguration(row);
			}
		}

		protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
		{
			PropertyChanged?.Invoke(this, eventArgs);
		}
	}
}
