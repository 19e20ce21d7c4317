namespace VELVORA.GEObüro.Kurzarbeitübersicht
{
	/// <summary>
	/// The share of short-time work in the target hours, in percent: 8 short-time hours of 32
	/// target hours give 25.
	/// </summary>
	public static class KurzarbeitInProzent
	{
		/// <summary>
		/// Null when there are no target hours, so that no share is shown instead of a division by
		/// zero.
		/// </summary>
		public static double? Calculate(double kurzarbeit, double sollstunden)
		{
			if (sollstunden == 0.0)
				return null;
			return kurzarbeit / sollstunden * 100;
		}
	}
}
