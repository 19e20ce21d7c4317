using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.DAL
{
	/// <summary>
	/// One article on a favourites list (a GBArtikelstammArtikelLabel row); invoice module and GUID
	/// come from the joined article.
	/// </summary>
	public class ArtikelstammLabel : DataRowItem, IArtikelstammLabel
	{
		public ArtikelstammLabel(DataRow row) : base(row)
		{
		}

		public int Id => GetValue<int>("ID");

		public int ArtikelstammId
		{
			get => GetValue<int>("#Artikelstamm");
			set => SetValue("#Artikelstamm", value);
		}

		public int? ArtikelLabel
		{
			get => GetValue<int?>("#ArtikelLabel");
			set => SetValue("#ArtikelLabel", value);
		}

		public int RechnungsmodulId => GetValue<int>("#Rechnungsmodul");

		public string Guid => Row["GUID"] is System.Guid guid ? guid.ToString() : GetValue<string>("GUID");
	}
}
