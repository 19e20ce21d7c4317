/*
 * Decides which rows of a Vorgang list may be added, deleted or edited by layering column-specific
 * rules on top of a generic IdSelectionsPolicy built from the view model. Deletion also requires
 * the view model's DeleteCommand to be executable. Editing rules depend on whether the row is new
 * and on its Datum, Vorgangsart, Ende and editability flags.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Vorgangs.Dal;
using System.Data;

namespace VELVORA.GEObüro.Vorgangs.Policies
{
    public class VorgangsPolicy : IPolicy
	{
		private readonly IdSelectionsPolicy defaultMultiObjectViewPolicy;
        private readonly VorgangsViewModel viewModel;

		public VorgangsPolicy(VorgangsViewModel viewModel)
		{
			// The Lazy defers reading the view model until the generic policy first needs its id
			// selections.
			defaultMultiObjectViewPolicy = new IdSelectionsPolicy(new System.Lazy<IIdSelections>(() => viewModel));

			this.viewModel = viewModel;
		}

		public bool AllowAdd()
		{
			return defaultMultiObjectViewPolicy.AllowAdd();
		}

		public bool IsDeletable(object value)
		{
			return defaultMultiObjectViewPolicy.IsDeletable(value) && viewModel.DeleteCommand.CanExecute(null);
		}

		public bool IsEditable(object value, string name, bool isNewRow)
		{
			bool result = defaultMultiObjectViewPolicy.IsEditable(value, name, isNewRow);

			// A veto from the generic policy always wins; the column rules below can only turn a
			// true into false, never widen editing.
			if (result == false)
			{
				return false;
			}

			var dataRowView = value as DataRowView;
			var item = dataRowView != null ? new VorgangsItem(dataRowView.Row) : null;
			// A row counts as new if the caller says so or the wrapped row reports IsNew; for
			// values that are not a DataRowView, item stays null and each helper applies its null
			// case.
			isNewRow |= item?.IsNew() ?? false;

			switch (name)
			{
                case "#Benutzer#Bearbeiter":
                case "EditDatum":
                    // Existing rows keep editor and edit date editable only while Datum is empty.
                    if (!isNewRow) return IsDatumNull(item);
                    else break;
                case "#Adresse":
                    // With no item, IsDatumNull is false and IsAdresseEditierbar returns true, so
                    // such a cell stays editable.
                    if (!isNewRow && !IsDatumNull(item)) return IsAdresseEditierbar(item);
                    else break;
                case "#Auftrag":
                    if (!isNewRow && !IsDatumNull(item)) return IsAuftragEditierbar(item);
                    else break;
                case "#Vorgangsart":
                    if(!isNewRow) return IsVorgangsartNull(item);
                    else break;
                case "Ende":
                    // Vorgangsart 2 through 9 qualifies: with Vorgangsart 5 and Ende null the cell
                    // becomes read-only, while Vorgangsart 1 falls through to the generic result.
                    if(!isNewRow && IsRechnungOderMahnung(item)) return !IsEndeNull(item);
                    else break;
            }

			return result;
		}

        private bool IsVorgangsartNull(VorgangsItem item) => item != null && item.Vorgangsart == 0;
        private bool IsDatumNull(VorgangsItem item) => item != null && item.Datum == null;
        private bool IsEndeNull(VorgangsItem item) => item != null && item.Ende == null;
        private bool IsRechnungOderMahnung(VorgangsItem item) => item != null && item.Vorgangsart > 1 && item.Vorgangsart < 10;
        private bool IsAdresseEditierbar(VorgangsItem item) => item == null || (item.AdresseEditierbar ?? false);
        private bool IsAuftragEditierbar(VorgangsItem item) => item == null || (item.AuftragEditierbar ?? false);
	}
}
