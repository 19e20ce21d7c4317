/*
 * Keeps the AuswertenBis date editor's range, the StandVom text and the group caption in step with
 * the view model. AusgewertetBisActive changes run their command, StandVomDate changes reset the
 * range, and every property change or settings restore refreshes the caption with the
 * AusgewertetBis date when active, else StandVomDate.
 */
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Personalmonatsliste.Forms;
using VELVORA.GEObüro.Personalmonatsliste.ViewModel;
using System;

namespace VELVORA.GEObüro.Personalmonatsliste.Behaviors
{
	public class PersonalmonatslisteStandVomAusgewertetBisBehavior
	{
		private readonly PersonalmonatslisteViewModel viewModel;
		private readonly PersonalmonatslisteControl control;
		private readonly SettingsControlManager settingsControlManager;

		public PersonalmonatslisteStandVomAusgewertetBisBehavior(PersonalmonatslisteViewModel viewModel, PersonalmonatslisteControl control, SettingsControlManager settingsControlManager)
		{
			this.control = control;
			this.viewModel = viewModel;
			this.settingsControlManager = settingsControlManager;
			// Runs once before events are attached, so the range and text are set from the start.
			OnStandVomChanged();
			InitEvents();
		}

		private void InitEvents()
		{
			viewModel.PropertyChanged += (_, e) =>
			{
				OnViewModelPropertyChanged(e.PropertyName);
				SetGroupText();
			};

			settingsControlManager.QueryItems += _ =>
			{
				// Detaching before attaching keeps exactly one subscription however often
				// QueryItems fires.
				settingsControlManager.SettingsController.Restored -= SetGroupTextOnSettingsRestored;
				settingsControlManager.SettingsController.Restored += SetGroupTextOnSettingsRestored;
			};
		}

		private void SetGroupTextOnSettingsRestored(object? sender, EventArgs e)
			=> SetGroupText();

		private void OnViewModelPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case nameof(viewModel.AusgewertetBisActive):
					OnAusgewertetBisActiveChanged();
					return;

				case nameof(viewModel.StandVomDate):
					OnStandVomChanged();
					return;
			}
		}

		private void SetGroupText()
		{
			DateTime date = viewModel.AusgewertetBisActive ? viewModel.AusgewertetBisDate.Value : viewModel.StandVomDate;
			control.SetGroupText(date);
		}

		private void OnAusgewertetBisActiveChanged()
			=> viewModel.AusgewertetBisActiveChangedCommand.Execute();

		private void OnStandVomChanged()
		{
			// The range runs from the day after StandVom to the end of that day's year; if
			// StandVom is the last day of a year, the whole following year is allowed.
			DateTime standVomDate = viewModel.StandVomDate.AddDays(1);
			control.DateAuswertenBis.Properties.MinValue = standVomDate;
			control.DateAuswertenBis.Properties.MaxValue = new DateTime(standVomDate.Year, 12, 31);

			control.SetStandVomText(viewModel.StandVomDate);
		}
	}
}
