namespace VELVORA.GEObüro.Data.Queries
{
  public class GBTagezeile
  {
		public static readonly string InfoColumn = "Info";

		public static readonly string AliasInfoFilter = "infoFilter";

		/// <summary>
		/// übergibt die Where bedingung auf den gerade aktuellen Alias <see cref="AliasInfoFilter"/>
		/// </summary>
		/// <param name="alias">Aliasname der Haupttabelle, oder die die Spalte #Tätigkeitsart hat</param>
		public static string GetJoinForAbzurechnendeStunden(string alias = nameof(GBTagezeile)) => $"JOIN GBTätigkeitsart {AliasInfoFilter} ON {AliasInfoFilter}.ID={alias}.#Tätigkeitsart";

		/// <summary>
		/// Same join as GetJoinForAbzurechnendeStunden, plus the condition that keeps only types
		/// whose Info column is 0.
		/// </summary>
		public static string GetFilterForAbzurechnendeStunden(string alias = nameof(GBTagezeile)) => $"JOIN GBTätigkeitsart {AliasInfoFilter} ON {AliasInfoFilter}.ID={alias}.#Tätigkeitsart AND {FilterForNoInfo(AliasInfoFilter)}";

		public static string FilterForNoInfo(string alias = "GBTätigkeitsart") => $"{alias}.{InfoColumn}=0";

	}
}
