namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// The address filter of the chosen address list: a Where condition on the address id column
	/// that keeps the addresses of the list ("1=1" when no address list is chosen).
	/// </summary>
	public interface IAdressFilter
	{
		/// <summary>
		/// adressIdName names the address id column, e.g. "GBAdresse.ID".
		/// </summary>
		string GetAdressFilterForAdressliste(string adressIdName);
	}
}
