namespace VELVORA.Terminkalender.Contracts
{
	/// <summary>
	/// The calendar settings that the calendar and the planning board read: the default appointment
	/// types and how appointments are shown.
	/// </summary>
	public interface ITerminKalenderKonfiguration
	{
		ITerminart StandardTerminartTerminkalender { get; set; }
		ITerminart StandardTerminartEinsatzplanung { get; set; }
		ITerminart ImportTerminart { get; set; }
		IAppointmentDisplayDefinition Terminanzeige { get; set; }
		IAppointmentDisplayDefinition VirtuelleTerminanzeige { get; set; }
		IAppointmentDisplayDefinition TerminTooltipanzeige { get; set; }
		IAppointmentDisplayDefinition TerminanzeigeEinsatzPlanung { get; set; }
		IAppointmentDisplayDefinition TerminTooltipanzeigeEinsatzPlanung { get; set; }
	}
}
