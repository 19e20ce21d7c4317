namespace VELVORA.Terminkalender.Contracts
{
	/// <summary>
	/// How an appointment is shown: its title, the lines below it and the title of the compact
	/// views, each a pattern with placeholders such as %s (subject) or %b (begin).
	/// </summary>
	public interface IAppointmentDisplayDefinition
	{
		string Titel { get; set; }
		string[] Text { get; set; }
		string KompaktTitel { get; set; }
	}
}
