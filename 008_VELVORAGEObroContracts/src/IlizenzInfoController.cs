/*
 * Licence controller with commands to show info, download and import a licence file. It also
 * exposes the machine id, module and user licence lists, an update event and a settable exit
 * callback.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Contracts
{
    public interface ILizenzInfoController
    {
        event Action LizenAktualisiert;

        Action OnApplicationExit { get; set; }
       
        DefaultCommand ShowLizenzInfo { get; }
        DefaultCommand LizenzDownloadCommand { get; }
        DefaultCommand FileImportCommand { get; }

        string RechnerId { get; }
        IList<ILizenzInfoItem> Module { get; }
        IList<ILizenzInfoItem> Nutzer { get; }
    }
}
