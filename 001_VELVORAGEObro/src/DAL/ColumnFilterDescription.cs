/*
 * Holds a filter column name and its ids as one comma-joined string, e.g. {3, 7} gives "3,7".
 * SetIds and SetId both replace any earlier value.
 */
namespace VELVORA.GEObüro.DAL
{
	public class ColumnFilterDescription
	{
		public const string AuftragsColumnName = "#Auftrag";
		public const string AdresseColumnName = "#Adresse";

		public string ColumnName { get; set; }
		public string IDs { get; private set; }

		public void SetIds(int[] ids)
		{
			IDs = string.Join(",", ids);
		}

		public void SetId(int id)
		{
			IDs = id.ToString();
		}
	}
}
