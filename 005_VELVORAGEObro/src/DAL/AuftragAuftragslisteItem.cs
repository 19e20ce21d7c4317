using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
    /// <summary>
    /// Link row between an order list and an order; both keys can be changed, and each raises a
    /// change notification.
    /// </summary>
    public class AuftragAuftragslisteItem : DataRowItem, IAuftragAuftragslisteItem
    {
        public AuftragAuftragslisteItem(DataRow row) : base(row)
        {
        }

        public int AuftragslisteId
        {
            get => GetValue<int>("#Auftragsliste");
            set
            {
                if (AuftragslisteId == value)
                    return;
                SetValue("#Auftragsliste", value);
                OnPropertyChanged(nameof(AuftragslisteId));
            }
        }

        public int AuftragId
        {
            get => GetValue<int>("#Auftrag");
            set
            {
                if (AuftragId == value)
                    return;
                SetValue("#Auftrag", value);
                OnPropertyChanged(nameof(AuftragId));
            }
        }
    }
}
