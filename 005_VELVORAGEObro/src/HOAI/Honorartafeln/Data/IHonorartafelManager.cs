/*
 * Creates fee tables and adds or removes their columns; CanRemoveColumnFrom answers whether
 * RemoveColumnFrom may run.
 */
using System.Data;

namespace VELVORA.GEObüro.HOAI.Honorartafeln.Data
{
	public interface IHonorartafelManager
	{
		void AddColumnTo(DataTable honorartafel);

		bool CanRemoveColumnFrom(DataTable honorartafel);

		DataTable CreateNewHonorartafel();

		void RemoveColumnFrom(DataTable honorartafel);
	}
}
