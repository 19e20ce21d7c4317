/*
 * Gives the Terminliste a multi-object view model keyed on "#Auftrag". It exposes a command that
 * opens the appointment row passed to it.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using System;

namespace VELVORA.GEObüro.Auftrag.Terminliste
{
	public class TerminlisteViewModel : MultiObjektViewModel
	{
		private DefaultCommand openAppointmentCommand;

		public TerminlisteViewModel(
			TerminlisteController controller,
			Lazy<IUserCommunicator> userCommunicator,
			[KeyFilter(Zugriffsrechte.Auftrag_Termin)]
			IGBZugriffsrecht zugriffsrecht)
			: base(controller, userCommunicator, zugriffsrecht, "#Auftrag")
		{
			// The command is enabled only for a non-null parameter, such as a focused row.
			OpenAppointmentCommand = new DefaultCommand(o => controller.OpenAppointment(o), o => o != null);
		}

		public DefaultCommand OpenAppointmentCommand
		{
			get => openAppointmentCommand;
			set
			{
				// Assigning an equal command returns early, so no change notification is raised.
				if (Equals(openAppointmentCommand, value))
				{
					return;
				}

				object oldValue = OpenAppointmentCommand;
				openAppointmentCommand = value;
				object newValue = OpenAppointmentCommand;

				OnPropertyChanged(nameof(OpenAppointmentCommand), oldValue, newValue);
			}
		}
	}
}
