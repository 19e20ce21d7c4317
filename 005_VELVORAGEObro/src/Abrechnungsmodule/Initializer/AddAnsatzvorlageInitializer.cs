/*
 * Wires a popup edit to an AddAnsatzvorlageControl. Opening the popup refreshes the control's data
 * and restores its cached settings, closing it saves the settings, and cancelling in the control
 * closes the popup. When templates are chosen, the popup closes and each template is turned into
 * calculations by the AddAnsatzvorlage callback. Only those results that implement
 * IControlBerechnung are handed to OpenContinuous.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Models;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

public class AddAnsatzvorlageInitializer
{
    public AddAnsatzvorlageInitializer(PopupContainerEdit popupContainerEdit, IGenericItemDataTableRepository<Ansatzvorlage> repository, AddAnsatzvorlageControl ansatzvorlageControl,
        Func<Ansatzvorlage, IEnumerable<AbrechnungsartBerechnung>> AddAnsatzvorlage,
        Action<IEnumerable<AbrechnungsartBerechnung>> OpenContinuous)
    {
        popupContainerEdit.Closed += (_, __) => ansatzvorlageControl.SaveSettings();
        // Both QueryPopUp handlers run in the order they are attached, so the data is refreshed
        // before the cached settings are restored onto it.
        popupContainerEdit.QueryPopUp += (_, __) => ansatzvorlageControl.RefreshData();
        popupContainerEdit.QueryPopUp += (_, __) => ansatzvorlageControl.RestoreSettingsFromCache();
        // The repository is handed over here, at construction, before the popup can first open.
        ansatzvorlageControl.Init(repository);
        ansatzvorlageControl.Cancelling += (_, __) => popupContainerEdit.ClosePopup();
        ansatzvorlageControl.AddingAnsatzvorlagen += (object sender, EventArgs<IEnumerable<Ansatzvorlage>> e) =>
        {
            popupContainerEdit.ClosePopup();
            List<AbrechnungsartBerechnung> berechnungen = new List<AbrechnungsartBerechnung>();
            foreach (var v in e.Value)
            {
                IEnumerable<AbrechnungsartBerechnung> newBerechnungen = AddAnsatzvorlage(v);
                berechnungen.AddRange(newBerechnungen);
            }
            // The filter is lazy, but the list is fully filled by now. An empty selection still
            // reaches OpenContinuous, as an empty sequence.
            var controlBerechnung = berechnungen.Where(o => o is IControlBerechnung);
            OpenContinuous(controlBerechnung);
        };
    }
}
