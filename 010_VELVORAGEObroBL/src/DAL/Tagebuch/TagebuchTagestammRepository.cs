/*
 * Binds the generic Tagestamm base repository to the TagestammNodeItem row type and its
 * ITagestammNodeItem interface. It passes all five dependencies unchanged to the base constructor
 * and adds no behaviour of its own.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.DAL.Tagestamm;
using VELVORA.GEObüro.DAL.Tagestamm.Models;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.DAL.Tagebuch
{
	public class TagebuchTagestammRepository : BaseTageStammRepository<TagestammNodeItem, ITagestammNodeItem>
	{
		public TagebuchTagestammRepository(IDbConnector connector, TagestammQuery query, MitarbeiterRepository mitarbeiterRepository, IGEObüroEinstellungen einstellungen, Core.Contracts.Controller.IWaitController waitController) : base(connector, query, mitarbeiterRepository, einstellungen, waitController)
		{ }
	}
}
