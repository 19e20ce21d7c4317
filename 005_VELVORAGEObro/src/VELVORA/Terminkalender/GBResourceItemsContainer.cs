namespace VELVORA.Terminkalender
{
	/// <summary>
	/// The resources of the calendar's storage.
	/// </summary>
	public class GBResourceItemsContainer
	{
		/// <summary>
		/// A resource of the calendar.
		/// </summary>
		public class TerminResourceItem
		{
			/// <summary>
			/// The kinds of resources, in the order of the resource list's "Typ" column.
			/// </summary>
			public enum ResourceTypen
			{
				Mitarbeiter = 0,
				Fahrzeug = 1,
				GEOGERAT = 2,
				Sonstige = 3,
			}
		}
	}
}
