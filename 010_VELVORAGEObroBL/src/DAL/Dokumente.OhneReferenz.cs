using System.Linq;

using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL
{
    public partial class Dokumente
    {
		/// <summary>
		/// Documents that no Vorgang refers to.
		/// </summary>
		private IQueryable<GBDokument> GetDokumenteNotInVorgängen()
		{
			return model.GBDokument.Where(dokument => !model.GBVorgang.Any(vorgang => vorgang.C_Dokument == dokument.ID));
		}

		/// <summary>
		/// Those of the given documents that are not on the print list either.
		/// </summary>
		private IQueryable<GBDokument> GetDokumenteNotInDruckliste(IQueryable<GBDokument> dokumente)
		{
			return dokumente.Where(dokument => !model.GBDruckliste.Any(druck => druck.C_Dokument == dokument.ID));
		}
    }
}
