/*
 * Grid view model for the user-settings list, exposing commands for office-standard copy and
 * delete, export of selected rows and import, each forwarded to GBBenutzereinstellungenController.
 * AlleBenutzer switches between the current user's rows and all rows. The controller's Loading
 * event applies it as the filter before each load, and changing it reloads.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.ViewModels;
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBBenutzereinstellungenViewModel : GridViewModel
{
    GBBenutzereinstellungenController controller;

    public GBBenutzereinstellungenViewModel(GBBenutzereinstellungenController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Benutzereinstellungen)] IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController)
        : base(controller: controller,
              mergeService: mergeService,
              userCommunicator: userCommunicator,
              zugriffsrecht: zugriffsrecht,
              waitController: waitController,
              firma: null)
    {
        this.controller = controller;

        BüroStandardLöschen = new DefaultCommand((o) => controller.BüroStandardLöschen(o));
        BüroStandardSpeichern = new DefaultCommand((o) => controller.BüroStandardSpeichern(o));
        ExportCommand = new DefaultCommand(o =>
        {
            // The command parameter must be the selected DataRows; a null parameter exports
            // nothing.
            controller.Export((IEnumerable<DataRow>)o);
        });

        ImportCommand = new DefaultCommand(o =>
        {
            controller.Import();
        });

        controller.Loading += (_,__) =>
        {
            // Runs at every load, so the filter follows the current AlleBenutzer value.
            controller.SetUserId(AlleBenutzer); 
        };
    }

    public bool AlleBenutzer
    {
        get => alleBenutzer;
        set
        {
            if (alleBenutzer == value)
                return;
            object e = AlleBenutzer;
            // The value is stored before the reload so the Loading handler sees the new filter.
            // The notification carrying old and new values is raised only after the reload has
            // been started.
            alleBenutzer = value;
            OnAlleBenutzerChanged();
            object n = AlleBenutzer;
            OnPropertyChanged(nameof(AlleBenutzer), e, n);
        }
    }

    public DefaultCommand ExportCommand
    {
        get;
    }


    public DefaultCommand BüroStandardLöschen
    {
        get;
    }
    public DefaultCommand BüroStandardSpeichern
    {
        get;
    }



    Action<string> closeForm;
    private bool alleBenutzer;

    public Action<string> CloseForm
    {
        get => closeForm;
        set
        {
            if (Object.Equals(closeForm, value))
                return;
            var e = CloseForm;
            closeForm = value;
            var n = CloseForm;
            OnPropertyChanged(nameof(CloseForm), e, n);
        }
    }

    /// <summary>
    /// Read-only pass-through; this class raises no change notification for it.
    /// </summary>
    public bool CloseView=>controller.CloseView;

    private void OnAlleBenutzerChanged()
    {
        // Runs the inherited LoadCommand with a null parameter.
        Command.Execute(LoadCommand, null);
    }
    public DefaultCommand ImportCommand
    {
        get;
    }
}
