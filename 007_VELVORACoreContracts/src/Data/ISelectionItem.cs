/*
 * Declares an item identified by a read-only int Id.
 */
namespace VELVORA.Core.Contracts.Data
{
	public interface ISelectionItem
	{
		int Id { get; }
	}
}
