/*
 * Decides, cell by cell, whether a grid of dialog-rights rows may be edited. Each column name maps
 * to the row's matching editable flag, and rows can never be added or deleted.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.DAL.Rechtegruppe.Models;

namespace VELVORA.GEObüro.Rechtegruppe.Policies
{
    public class DialogrechtePolicy : IPolicy
    {
        #region IPolicy Members

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            // Anything that is not a DialogRechtItem becomes null and so is read-only; isNewRow is
            // not consulted.
            return IsEditable(value as DialogRechtItem, name);
        }

        bool IsEditable(DialogRechtItem dialogrechtItem, string columnName)
        {
            if (dialogrechtItem == null)
                return false;
            switch (columnName)
            {
                case "Aufrufen":
                    return dialogrechtItem.AufrufenEditable;
                case "Neu":
                    return dialogrechtItem.NeuEditable;
                case "Speichern":
                    return dialogrechtItem.SpeichernEditable;
                case "Löschen":
                    return dialogrechtItem.LöschenEditable;
                case "Vorschau":
                    return dialogrechtItem.VorschauEditable;
                case "Erzeugen":
                    return dialogrechtItem.ErzeugenEditable;
                case "Verschmelzen":
                    return dialogrechtItem.VerschmelzenEditable;
                // Any column not listed stays read-only, since matching is exact and
                // case-sensitive.
                default:
                    return false;
            }
        }

        public bool IsDeletable(object value)
        {
            return false;
        }

        public bool AllowAdd()
        {
            return false;
        }

        #endregion
    }
}
