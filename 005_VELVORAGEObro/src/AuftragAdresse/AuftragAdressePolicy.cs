/*
 * Grid policy for master order-address rows that wraps a default policy, whose refusal is always
 * final. When checkRefsOnDelete is set, deletion may ask the user to confirm if the address is
 * still referenced in the order. Editing never allows Bemerkungen and locks the address of
 * inherited or deleted rows. Any other column is locked only on deleted rows.
 */
using System.Data;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.AuftragAdresse.Dal;

namespace VELVORA.GEObüro.AuftragAdresse
{
    public class AuftragAdressePolicy : IPolicy
    {
        private readonly IPolicy defaultPolicy;
        private readonly IUserCommunicator userCommunicator;
        private readonly MasterAuftragAdresseRepository auftragAdresseRepository;
        private readonly DetailsGBAuftragAdresseRepository auftragAdresseDetailsRepository;
        private readonly bool checkRefsOnDelete;

        public AuftragAdressePolicy(IPolicy defaultPolicy, IUserCommunicator userCommunicator, MasterAuftragAdresseRepository auftragAdresseRepository, DetailsGBAuftragAdresseRepository auftragAdresseDetailsRepository, bool checkRefsOnDelete)
        {
            this.defaultPolicy = defaultPolicy;
            this.userCommunicator = userCommunicator;
            this.auftragAdresseRepository = auftragAdresseRepository;
            this.auftragAdresseDetailsRepository = auftragAdresseDetailsRepository;
            this.checkRefsOnDelete = checkRefsOnDelete;
        }

        public bool AllowAdd()
        {
            return defaultPolicy.AllowAdd();
        }
        
        public bool IsDeletable(object value)
        {
            // A non-DataRowView value is refused; with checkRefsOnDelete false, any row the
            // default policy allows is deleted without a prompt.
            if (!defaultPolicy.IsDeletable(value)) return false;
            var row = GetRow(value);
            return IsRowDeletable(row);
        }

        private bool IsRowDeletable(DataRowView row)
        {
            if (row is null) return false;
            var canDelete = true;
            if (checkRefsOnDelete)
            {
                int adresseId = GetAdresseId(row);
                canDelete = AskRefCount(adresseId);
            }
            return canDelete;
        }

        private bool AskRefCount(int adressId)
        {
            // Returns true without asking when the address has no references; with e.g. 3
            // references it asks the user and returns their answer, so 'no' cancels the delete.
            bool keepDelete = true;
            int refs = GetAdresseRefCount(adressId);
            if (refs > 0)
            {
                keepDelete = userCommunicator.Question("Adresse löschen", $"Die Adresse wird im Auftrag an {refs} Stellen benutzt.\nZuordnung wirklich löschen?");
            }
            return keepDelete;
        }

        private int GetAdresseId(DataRowView row)
        {
            // A missing or non-int value, such as DBNull, yields -1, which is then passed on to
            // the reference count query.
            var value = row["#Adresse"];
            if (value is int result) return result;
            return -1;
        }

        private int GetAdresseRefCount(object adressId)
        {
            return auftragAdresseRepository.GetRefCountForAdresse(adressId);
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            // The isNewRow argument only goes to the default policy; here a null row value is what
            // counts as new.
            if (!defaultPolicy.IsEditable(value, name, isNewRow)) return false;
            var row = GetRow(value);
            bool isEditable = name switch
            {
                "#Adresse" => IsAdresseEditable(row),
                "Bemerkungen" => false,
                _ => !IsRowInvalid(row)
            };
            return isEditable;
        }
        
        private DataRowView GetRow(object value)
        {
            return value as DataRowView;
        }

        private bool IsNewRow(DataRowView row) => row is null;
        /// <summary>
        /// With a null row the lifted comparison is false, so new rows count as valid.
        /// </summary>
        private bool IsRowInvalid(DataRowView row) => row?.Row.RowState == DataRowState.Deleted;

        private bool IsAdresseEditable(DataRowView row)
        {
            // Example: a new (null) row is editable and a deleted row is not; an existing row
            // whose GeerbteAdresstypen holds a string is treated as inherited and locked, while
            // DBNull there keeps it editable.
            if (IsNewRow(row)) return true;
            if (IsRowInvalid(row)) return false;
            return !IsGeerbteArdesse(row);
        }
        
        private bool IsGeerbteArdesse(DataRowView row)
        {
            return row["GeerbteAdresstypen"] is string;
        }
    }
}
