/*
 * Repository of IArtikelstammLabel rows that creates, removes and renames labels and looks up
 * names by int id, with a settable nullable Id.
 */
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IArtikelstammLabelRepository : IDataRowItemRepository<IArtikelstammLabel>, IRepositoryManager<IArtikelstammLabel>
    {
        int CreateNewLabel(string name);
        void RemoveLabel(int id);
        void RenameLabel(int id, string name);

        string GetLabelName(int id);

        int? Id { get; set; }
    }
}
