/*
 * Grid policy for the Grenztermine main rows. Datum, AuftragId, Ort and Öbvi are editable by name.
 * BearbeiterId, VorgangsartId and Ladungen follow rules of their own, and deleting and adding
 * follow the injected Vorlagen rights.
 */
using Autofac.Features.AttributeFilters;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using System;
using System.Linq;

namespace VELVORA.GEObüro.VorOrtTermin.Policies
{
    public class GrenzterminePolicy : IPolicy
    {
        private readonly IGBZugriffsrecht grenztermineRechte;
        private readonly GrenztermineViewModel grenztermineViewModel;
        private string[] editierbareSpaltenNamen = [ nameof(IGrenztermineItem.Datum), nameof(IGrenztermineItem.AuftragId), nameof(IGrenztermineItem.Ort), nameof(IGrenztermineItem.Öbvi)];

        public GrenzterminePolicy(GrenztermineViewModel grenztermineViewModel, [KeyFilter(Zugriffsrechte.Vorlagen)] IGBZugriffsrecht grenztermineRechte)
        { //Vorlagenrechte weil Ladung eine Vorlage ist
            this.grenztermineViewModel = grenztermineViewModel;
            this.grenztermineRechte = grenztermineRechte;
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            var editierbar = editierbareSpaltenNamen.Contains(name);
            var termin = value as IGrenztermineItem;
            switch (name)
            {
                case nameof(IGrenztermineItem.BearbeiterId):
                    // On an existing row, BearbeiterId is editable only while Datum is later than
                    // DateTime.Today, meaning midnight at the start of today. With a null value it
                    // is editable only on a new row.
                    if (value != null && !isNewRow) editierbar = termin.Datum > DateTime.Today; else editierbar = isNewRow;
                    break;
                case nameof(IGrenztermineItem.VorgangsartId):
                    // On existing rows VorgangsartId keeps the false from the list lookup, because
                    // it is not in that list.
                    if (isNewRow) { editierbar = true; }
                    break;
                case "Ladungen":
                    // Ladungen is editable exactly when OpenLadungenCommand can run for this row.
                    editierbar = grenztermineViewModel.OpenLadungenCommand.CanExecute(termin);
                    break;

                default: break;
            }
            return editierbar;
        }

        public bool IsDeletable(object value)
        {
            return grenztermineRechte.Löschen.Erlaubt;
        }

        public bool AllowAdd()
        {
            return grenztermineRechte.Speichern.Erlaubt;
        }
    }
}
